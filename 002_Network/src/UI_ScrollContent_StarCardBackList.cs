/// <summary>
/// Scroll list typed to card back slots.
/// </summary>
public class UI_ScrollContent_StarCardBackList : ScrollContent<UIComponent_PopUp_StarCardBackSlot>
{
}
