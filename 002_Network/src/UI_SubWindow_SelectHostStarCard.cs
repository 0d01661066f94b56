/*
 * Lets the player swipe through their star cards before hosting and shows the chosen card's
 * discount and admission ability points. Each open readies the selector with the local player's
 * cards and OnSwipeComplete as its swipe callback. It then draws the current card's values, which
 * are redrawn after every swipe. Next and Cancel run their handlers once, and callers read or
 * preset the selected card through the selector.
 */
using UnityEngine;
using UnityEngine.UI;
using common.logic.game;
using common.util;

public class UI_SubWindow_SelectHostStarCard : SubWindowBase
{
	protected UILinker Linker;

	[SerializeField] private Image HostDiscountGage;
	[SerializeField] private Image AdmissionIncreaseGage;
	protected CallbackEmpty OnBtnClickHandler_Next;		//!< BtnNext 핸들러 
	protected CallbackEmpty OnBtnClickHandler_Cancel;	//!< BtnCancel 핸들러
	protected UIComponent_StarCard_SwipeSelector Selector;

	void Awake()
	{
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();

		Selector = transform.FindChild("StarCardSelector").GetComponent<UIComponent_StarCard_SwipeSelector>();
	}

	public override void OpenSubWindow()
	{
		// The option data is drawn before base.OpenSubWindow, for the card the selector starts on.
		Selector.ReadyAllCards(AbstractGlobalInstance<GamePlayerManager>.Get().GetMe(), 0, OnSwipeComplete);
		SetStarCardOptionData();
		base.OpenSubWindow();
	}

	public long GetCurrentSelectedCardID()
	{
		return this.Selector.GetCurrentSelectedStarCardID();
	}

	public void SetCurrentSelectedCardID(long starcardUID)
	{
		this.Selector.SetCurrentSelectedStarCardID(starcardUID);
	}

	public void SetButtonHandler(CallbackEmpty Handler_Cancel, CallbackEmpty Handler_Next)
	{
		OnBtnClickHandler_Next = Handler_Next;
		OnBtnClickHandler_Cancel = Handler_Cancel;
	}

	void SetStarCardOptionData()
	{
		// Any failed lookup returns early: no local player, no card with this id, or no database
		// entry. The texts and gauges then keep the previous card's values.
		long uid = Selector.GetCurrentSelectedStarCardID();
		GamePlayer me = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe();

		if (null == me)
		{
			return;
		}

		var starcard = me.GetStarCard(uid);
		if (null == starcard)
		{
			return;
		}

		GDS_ClientDefine.GDS_StarCard card = singleton<common.GameDB>.instance.FindStarCard(starcard.id_db);
		if (null == card)
		{
			return;
		}

		// Both gauges fill relative to this one constant. Example: a maximum of 10 and a discount
		// point of 4.4 fill the discount gauge to 0.44 and show "4". The text rounds to a whole
		// number while the gauge uses the raw value.
		float MaxPoint = singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_StarCard");
		float Disc_Point = UIUtility.GetStarCard_OptionPoint(GDE_StarCardOption.RECV_CONCERT_DISCOUNT, starcard.grade, card.AbilityID);
		float Adm_Point = UIUtility.GetStarCard_OptionPoint(GDE_StarCardOption.ADMISSION_R, starcard.grade, card.AbilityID);


		Helper_Linker.SetText(Linker, "ConcertDiscount_Value_Text", Mathf.RoundToInt(Disc_Point).ToString());
		Helper_Linker.SetText(Linker, "TicketIncrease_Value_Text", Mathf.RoundToInt(Adm_Point).ToString());
		HostDiscountGage.fillAmount = Disc_Point / MaxPoint;
		AdmissionIncreaseGage.fillAmount = ((Adm_Point / MaxPoint));
	}

	void OnSwipeComplete()
	{
		SetStarCardOptionData();
	}

	public void OnBtnClick_Next()
	{
		if (null != OnBtnClickHandler_Next)
		{
			OnBtnClickHandler_Next();
			OnBtnClickHandler_Next = null;
		}
	}

	public void OnBtnClick_Cancle()
	{
		if (null != OnBtnClickHandler_Cancel)
		{
			OnBtnClickHandler_Cancel();
			OnBtnClickHandler_Cancel = null;
		}
	}

	#region creator

	public static UI_SubWindow_SelectHostStarCard CreateSubWindow(Transform parent)
	{
		GameObject prefab = UIUtility.CreateWindow_Ingame("UISubWindow_SelectHostStarCard");
		GameObject go = Object.Instantiate(prefab) as GameObject;
		UI_SubWindow_SelectHostStarCard comp = go.GetComponent<UI_SubWindow_SelectHostStarCard>();

		go.transform.localScale = prefab.transform.localScale;
		go.transform.localPosition = Vector3.zero;
		go.transform.SetParent(parent, false);
		go.SetActive(true);

		return comp;
	}

	#endregion
}
