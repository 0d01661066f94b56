/// <summary>
/// Scroll list typed to item slots.
/// </summary>
public class UI_ScrollContent_ItemList : ScrollContent<UIComponent_ItemSlot>
{
}
