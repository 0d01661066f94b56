/// <summary>
/// Scroll list typed to voice purchase slots.
/// </summary>
public class UI_ScrollContent_VoiceList : ScrollContent<UIComponent_RelatedCharacter_VoicePurchaseWindow_VoiceSlot>
{
}
