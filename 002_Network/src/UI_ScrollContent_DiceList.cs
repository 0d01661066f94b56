/// <summary>
/// Scroll list typed to dice slots.
/// </summary>
public class UI_ScrollContent_DiceList : ScrollContent<UIComponent_DiceSlot>
{
}
