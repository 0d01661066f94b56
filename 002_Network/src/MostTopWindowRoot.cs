/*
 * Finds or builds the shared top-level UI root named __MOST_TOP and returns its UICanvas child.
 * Popups, the developer console and the network overlays all use that canvas as their parent. The
 * two Create methods spawn the overlays that a lobby or a game needs.
 */
using UnityEngine;

public class MostTopWindowRoot
{
    public static Transform CheckAndCreateMostTopWindowCanvas()
    {
        // __MOST_TOP
        GameObject goMostTopRoot = GameObject.Find("__MOST_TOP");
        if (null == goMostTopRoot) {
            goMostTopRoot = new GameObject("__MOST_TOP");
            goMostTopRoot.transform.position = Vector3.zero;
            goMostTopRoot.transform.localRotation = Quaternion.identity;
            goMostTopRoot.transform.localScale = Vector3.one;
            goMostTopRoot.layer = LayerMask.NameToLayer("UI");

            CanvasMaker.MakeRootCanvas(goMostTopRoot.transform, 100f, true);
        }
        // This is a direct-child lookup by name, so it returns null when no child is called
        // UICanvas.
        Transform transCanvas = goMostTopRoot.transform.Find("UICanvas");

        return transCanvas;
    }

    public static void CreateMostTopWindows_ForLobby()
    {
        UINetwork_WaitServerResponse.CreateInstance();
    }

    public static void CreateMostTopWindows_ForGame()
    {
        UINetwork_WaitServerResponse.CreateInstance();
        UINetwork_ReenterGame.CreateInstance();
    }
}
