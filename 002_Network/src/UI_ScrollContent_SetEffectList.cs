/// <summary>
/// Scroll list typed to set effect slots.
/// </summary>
public class UI_ScrollContent_SetEffectList : ScrollContent<UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot>
{
}
