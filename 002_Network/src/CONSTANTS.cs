/*
 * Shared constants: scene object names, a 720 by 1280 portrait reference resolution, default font
 * names and text colors.
 */
using UnityEngine;


public class CONSTANTS
{
    public const string APP_OBJECT_NAME = "Application";

    public const string GLOBAL_MANAGERS = "GLOBALMANAGERS";

    /// <summary>
    /// This lies far outside the 720 by 1280 reference area.
    /// </summary>
    public static readonly Vector3 UI_HIDE_POS = new Vector3(10000f, 10000f, 0f);

    public const float SCREEN_WIDTH = 720f;
    public const float SCREEN_HEIGHT = 1280f;

    public const string DEFAULT_FONT = "NotoSansKR-Medium";
    public const string DEFAULT_FONT_BOLD = "NotoSansKR-Bold";

    /// <summary>
    /// A three-component Color gets an alpha of 1, so every color here is fully opaque.
    /// </summary>
    public static Color NORMAL_TEXT_COLOR = new Color(0.9f, 0.9f, 0.9f);
    public static Color TIP_TEXT_COLOR = new Color(1.0f, 0.6f, 0.5f);
    public static Color ASSET_TEXT_COLOR = new Color(0.5f, 1f, 0.6f);
    public static Color LINE_COLOR = new Color(1, 1, 1);
    public static Color ERROR_COLOR = new Color(1f, 0f, 0f);
}
