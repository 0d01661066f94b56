/*
 * Keeps a table of in-game windows keyed by WindowID. RegistAllInGameWindows fills it from the
 * factory and parents each window under the holder object. The show and hide calls then look
 * windows up in that table, so registration must happen first.
 */
using RenneRa.Window;
using System.Collections.Generic;
using UnityEngine;
public class DisplayWindowInGame
{
    private Dictionary<WindowID, WindowInGame> AllInGameWindows = new Dictionary <RenneRa.Window.WindowID, WindowInGame>();
    private GameObject Holder;
    private WindowInGameFactory Factory;

    public DisplayWindowInGame(WindowInGameFactory Factory, GameObject Holder)
    {
        this.Factory = Factory;
        this.Holder = Holder;
    }
    
    /// <summary>
    /// The indexer throws KeyNotFoundException for an ID that was never registered.
    /// </summary>
    public void ShowWindow(WindowID WndID, bool isAnimation)
    {
        AllInGameWindows[WndID].ShowWindow(isAnimation);
    }

    public void HideWindow(WindowID WndID, bool isAnimation)
    {
        AllInGameWindows[WndID].HideWindow(isAnimation);
    }

    public void HideAllWindows()
    {
        foreach (KeyValuePair<WindowID, WindowInGame> Wnd in AllInGameWindows)
        {
            Wnd.Value.HideWindow(false);
        }
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate ID, so a second call on the same instance fails at its
    /// first window. A factory window that is not a WindowInGame makes the cast throw.
    /// </summary>
    public void RegistAllInGameWindows()
    {
        List<WindowID> allWndIDs = new List<WindowID>();
        Factory.GetAllRegistedWindowID_Ingame(ref allWndIDs);

        for (int iCnt = 0; iCnt < allWndIDs.Count; iCnt++)
        {              
            WindowID windowID = allWndIDs[iCnt];
            WindowInGame window = (WindowInGame)Factory.GetWindow(windowID);
            AttachToHolder(window);
            AllInGameWindows.Add(windowID, window);
        }
    }

    private void AttachToHolder(WindowBase windowBase)
    {
        RectTransform rectTransform = windowBase.gameObject.GetComponent<RectTransform>();
        rectTransform.SetParent(Holder.transform);
    }
}
