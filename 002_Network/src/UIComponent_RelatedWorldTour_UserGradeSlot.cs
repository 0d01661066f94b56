/*
 * Shows one world tour grade slot with its grade icon, start cost and entry minimum. The slot is
 * locked unless the player meets the minimum and is the party organizer. SetWindowDate copies the
 * game info and refreshes the UI. SetButtonHandler supplies the callback that a click passes the
 * game info ID to. After a click the button stays non-interactable for half a second, which blocks
 * repeat clicks. CreateComponent instantiates the prefab under a parent and returns it inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using common;
using GDE_ClientDefine;
using GDS_ClientDefine;

public class UIComponent_RelatedWorldTour_UserGradeSlot : UILinker
{
	[SerializeField] UnityEngine.UI.Button SelfButton;
	protected int GameInfoID;
	protected long GameInfoReqPoly;
	protected long GameInfoStartMoney;
	protected GDE_UserGrade GameInfoGrade;
	protected long UserPoly;
	protected bool IsPartyOrganizer;	
	protected CallbackInt OnSlotSelected;
	protected Coroutine _Coroutine;
	protected IEnumerator _IEnumerator;
	
	//------------------------------------------------------------------------
	// Unity Method
	//------------------------------------------------------------------------
	void Awake()
	{
		LinkAllComponent();	
	}

	/// <summary>
	/// Stops the re-enable coroutine. If that happens inside the half second, the button stays
	/// non-interactable until SetupComponent runs again.
	/// </summary>
	public void OnDisable()
	{
		if(_Coroutine != null)
		{
			StopCoroutine(_Coroutine);	
		}
	}

	public void SetButtonHandler( CallbackInt handler )
	{
		OnSlotSelected = handler;
	}
	
	//------------------------------------------------------------------------
	// Set Data
	//------------------------------------------------------------------------
	public void SetWindowDate(GDS_ClientDefine.GDS_GameInfo gameInfo, long userPoly, bool isPartyOrganizer = true)
	{
		GameInfoID 			= gameInfo.ID;
		GameInfoGrade	 		= gameInfo.Grade;
		GameInfoReqPoly 		= gameInfo.ReqPoly;
		GameInfoStartMoney 	= gameInfo.StartMoney;
		UserPoly				= userPoly;
		IsPartyOrganizer = isPartyOrganizer;
		SetupComponent();
	}

	//------------------------------------------------------------------------
	// Set UI
	//------------------------------------------------------------------------
	private void SetupComponent()
	{
		// Restores interactability in case a click's half-second lock was cut short.
		if(SelfButton.interactable == false)
		{
			SelfButton.interactable = true;
		}	

		// Entry needs both enough poly and being the organizer. With ReqPoly 1000, a user with 999
		// is locked, and so is a non-organizer with any amount.
		bool bEntrance = (UserPoly >= GameInfoReqPoly ) && IsPartyOrganizer;
		
		Sprite clSprite = UIUtility.LoadSprite_UserGrade(GameInfoGrade);
		
		Helper_Linker.SetSprite(this, "UserGrade_Icon", clSprite);
		Helper_Linker.SetMoney(this, "StartCost_Money", GameInfoStartMoney);
		Helper_Linker.SetMoney(this, "EntryRestrictions_Money", GameInfoReqPoly);
		Helper_Linker.SetText(this, "UserGrade_Text", UIUtility.GetAccount_Grade(GameInfoGrade));

		// The black panel covers locked slots, and disabling the Button component stops its
		// clicks.
		SwitchGameObject("SlotBlackPanel", !bEntrance);		
		SelfButton.enabled = bEntrance;
	}

	//------------------------------------------------------------------------
	// Input
	//------------------------------------------------------------------------
	public void OnBtnClick_Slot()
	{
		// Without a handler, a click does nothing.
		if( OnSlotSelected != null )
		{
			OnSlotSelected(GameInfoID);	
			PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.LOBBY_START_WORLDTOUR);

			// Turned off here and back on by StartRutine after 0.5 seconds, so quick repeat clicks
			// are ignored.
			SelfButton.interactable = false;

			_IEnumerator = StartRutine();
			_Coroutine = StartCoroutine(_IEnumerator);
		}
	}

	IEnumerator StartRutine()
	{
		yield return new WaitForSeconds(0.5f);
		SelfButton.interactable = true;
	}

	//------------------------------------------------------------------------
	// static
	//------------------------------------------------------------------------
	public static UIComponent_RelatedWorldTour_UserGradeSlot CreateComponent( Transform parent )
	{
		GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_RelatedWorldTour_UserGradeSlot");
		GameObject _gameObject = Instantiate(_prefab) as GameObject;
		
		_gameObject.transform.localScale    = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		_gameObject.transform.SetParent(parent,false);
		// Returned inactive; the caller activates it after setting data.
		_gameObject.SetActive(false);
		
		return _gameObject.GetComponent<UIComponent_RelatedWorldTour_UserGradeSlot>();
	}
}
