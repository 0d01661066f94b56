using System.Collections.Generic;

/// <summary>
/// A page of the craft window: on opening it shows the star dust held and what is left of this week's allowance,
/// and a slot for each thing the page can take, which reports the pick to the page.
/// </summary>
public class RelatedWorldTour_CraftPage : SubWindowBase
{
	private UILinker Linker;
	private readonly List<UIComponent_RelatedWorldTour_CraftCardSlot> _slots = new List<UIComponent_RelatedWorldTour_CraftCardSlot>();

	public override void OpenSubWindow()
	{
		base.OpenSubWindow();
		TryUpdate();
	}

	public void TryUpdate()
	{
		if (null == Linker)
		{
			Linker = GetComponent<UILinker>();
			Linker.LinkAllComponent();
		}
		ClientLobbyStatus status = LobbyManager.Get().LobbyStatus;
		Helper_Linker.SetMoney(Linker, "StarDust_Money", status.GetAccountStarDust());
		Helper_Linker.SetMoney(Linker, "WeeklyLimit_Money", status.GetWeeklyLimitDust());
		for (int i = SetSlots(); i < _slots.Count; i++)
			_slots[i].gameObject.SetActive(false);
	}

	// Fills the page's slots (SetSlot) and says how many it used.
	protected virtual int SetSlots()
	{
		return 0;
	}

	protected void SetSlot(int _index, long _uid, int _card_id, int _count, bool _picked, System.Action<long> _pick)
	{
		if (_slots.Count <= _index)
			_slots.Add(UIComponent_RelatedWorldTour_CraftCardSlot.CreateComponent(transform));
		var slot = _slots[_index];
		slot.Init(_uid, _card_id, _count, _picked, picked =>
		{
			_slots.ForEach(s => s.SetActiveCheck(s == slot));
			_pick(picked);
		});
		slot.gameObject.SetActive(true);
	}
}
