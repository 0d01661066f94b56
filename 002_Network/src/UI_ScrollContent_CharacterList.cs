/// <summary>
/// Character-slot scroll list built on ScrollContent&lt;T&gt;, adding no members.
/// </summary>
public class UI_ScrollContent_CharacterList : ScrollContent<UIComponent_CharacterSlot>
{
}
