/*
 * Builds a camera-rendered UI canvas together with its own camera. MakeRootCanvas creates the
 * canvas with scaling and raycasting components, then calls MakeUICamera to create an orthographic
 * camera as the canvas's child and assigns it as worldCamera. Last, it attaches the canvas under
 * the given parent.
 */
using UnityEngine;

public class CanvasMaker
{
    #region inner_variable
    public const string CANVASNAME = "UICanvas";
    #endregion

    #region public_method
    /// <summary>
    /// IsMostTop replaces cam_depth with 100, so this camera draws after any camera with a lower
    /// depth.
    /// </summary>
    public static GameObject MakeRootCanvas(Transform trParent, float cam_depth, bool IsMostTop = false)
    {
        GameObject goCanvas = new GameObject(CanvasMaker.CANVASNAME);
        Canvas canvas               = goCanvas.AddComponent<Canvas>();
        canvas.renderMode           = RenderMode.ScreenSpaceCamera;
        UnityEngine.UI.CanvasScaler canvas_scaler      = goCanvas.AddComponent<UnityEngine.UI.CanvasScaler>();
        canvas_scaler.uiScaleMode                      = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvas_scaler.referenceResolution              = new Vector2(CONSTANTS.SCREEN_WIDTH, CONSTANTS.SCREEN_HEIGHT);
        // matchWidthOrHeight 0 scales by width and 1 by height against the reference resolution,
        // so GameDefine.IsS8 decides which screen axis keeps the layout's proportions.
        if (GameDefine.IsS8())
        {
            canvas_scaler.matchWidthOrHeight               = 0.0f;
        }
        else
        {
            canvas_scaler.matchWidthOrHeight               = 1.0f;
        }
        UnityEngine.UI.GraphicRaycaster Raycaster             = goCanvas.AddComponent<UnityEngine.UI.GraphicRaycaster>();

        goCanvas.transform.localPosition   = Vector3.zero;
        goCanvas.layer                     = LayerMask.NameToLayer("UI");

        canvas.worldCamera = CanvasMaker.MakeUICamera(goCanvas.transform, "UICamera", IsMostTop ? 100 : cam_depth, "UI");

        goCanvas.GetComponent<RectTransform>().SetParent(trParent);


        return goCanvas;
    }

    public static Camera MakeUICamera(Transform parent, string name, float cam_depth, string Layer)
    {
        Camera cam  = null;

        GameObject goCam = new GameObject(name);
        goCam.transform.SetParent(parent, false);
        goCam.transform.localPosition  = Vector3.zero;
        goCam.layer             = LayerMask.NameToLayer(Layer);
        cam = goCam.AddComponent<Camera>();
        goCam.AddComponent<UnityEngine.FlareLayer>();
        goCam.AddComponent<UnityEngine.GUILayer>();
        // Clearing only depth keeps what lower-depth cameras have drawn, so the UI overlays the
        // scene instead of replacing it.
        cam.clearFlags          = CameraClearFlags.Depth;
        cam.orthographic        = true;
        cam.depth               = cam_depth;
        cam.nearClipPlane       = -100.0f;
        cam.farClipPlane        =   1000.0f;
        cam.renderingPath       =  RenderingPath.UsePlayerSettings;
        // The mask holds only the given layer; Unity's built-in UI layer is index 5, which gives 1
        // << 5 = 32.
        cam.cullingMask         = (1 << LayerMask.NameToLayer(Layer));

        return cam;
    }
    #endregion
}
