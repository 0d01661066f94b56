using RenneRa.Window;

/// <summary>
/// The mail box: the mails received, each with its gift and the time left to take it.
/// </summary>
public class UI_Window_RelatedWorldTour_MailBox : UI_Window_RelatedWorldTour
{
	public UI_ScrollContent_MailBoxList scrollContent = null;

	public UI_Window_RelatedWorldTour_MailBox() : base(WindowID.RELATED_WORLDTOUR_MAIL_BOX) {}

	public override void ShowWindow(bool isAnimation)
	{
		base.ShowWindow(isAnimation);
		if (null != scrollContent)
		{
			scrollContent.eventUpdateItem = OnScrollUpdateListItem;
			scrollContent.eventClearItem = OnScrollClearListItem;
		}
		TryListUpdate();
	}

	public override void HideWindow(bool isAnimation)
	{
		if (null != scrollContent)
			scrollContent.Clear();
		base.HideWindow(isAnimation);
	}

	public void TryListUpdate()
	{
		if (null != scrollContent)
			scrollContent.TryListUpdate(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetMailCount(), true);
	}

	/// <summary>
	/// Takes every mail but the boxes at once; with only boxes (or none) nothing is sent.
	/// </summary>
	public void OnBtnClick_AllReceive()
	{
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsMailAllReceive())
			Network.Web.Client.HttpProtocolManager.GetInstance().Request(new common.net.msg.web.request.mail_all_receive(), OnSuccess_AllReceive, null, true);
	}

	private void OnSuccess_AllReceive(common.net.msg.web.response.header response)
	{
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.DoMail_AllReceiveReward(response as common.net.msg.web.response.mail_all_receive);
	}

	private void OnScrollUpdateListItem(int _index, UIComponent_RelatedWorldTour_MailBoxSlot _slot)
	{
		common.dto.web.MAIL mail = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindMailData(_index);
		if (null != mail)
			_slot.Init(mail);
	}

	private void OnScrollClearListItem(int _index, UIComponent_RelatedWorldTour_MailBoxSlot _slot)
	{
		if (null != _slot)
			_slot.Clear();
	}
}
