/// <summary>
/// The account page of the options; its buttons live on the page's prefab.
/// </summary>
public class UIComponent_PopUp_Option_Account : SubWindowBase
{
}
