/*
 * Fills an office view with its image, five character slots, a speech bubble and an ad monitor.
 * CreateComponent loads and instantiates the prefab asynchronously, then hands back an inactive
 * component through the callback. Awake links named children and creates the character and speech
 * bubble components under CharacterContainer. SetWindowData must come after that; it looks up the
 * office and, if it exists, loads its image, places and animates the characters, and adds the
 * monitor. Slot data and the set of newly changed slots come from the lobby status, and the
 * changed set is cleared once read.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using common;
using common.logic;
using common.logic.game;
using common.util;
using Network;
using common.net;
using common.net.endpoint;
using GDE_ClientDefine;
using GDS_ClientDefine;
using RenneRa.Window;

public class UIComponent_RelatedWorldTour_OfficeMap : UILinker
{
	[SerializeField] RectTransform CharacterContainer;

	protected int OfficeID;
	protected UIComponent_Character_SpeechBubble SpeechBubble = new UIComponent_Character_SpeechBubble();
	/// <summary>
	/// Fixed at five slots. SetCharacterList expects the office slot list to have the same count.
	/// </summary>
	protected UIComponent_Character[] OfficeCharacterList = new UIComponent_Character[5];

	//------------------------------------------------------------------------
	// Unity Method
	//------------------------------------------------------------------------
	void Awake()
	{
		LinkAllComponent();
		AttachComponent();
	}

	//------------------------------------------------------------------------
	// Set WindowData
	//------------------------------------------------------------------------
	public void SetWindowData(int officeID)
	{
		OfficeID = officeID;
				
		SetupComponent();
	}

	//------------------------------------------------------------------------
	// Set UI
	//------------------------------------------------------------------------
	private void SetupComponent()
	{
		// An unknown office ID leaves the view unchanged: no image, characters or monitor.
		GDS_ClientDefine.GDS_Office clOffice = GameDB.instance.FindOffice(OfficeID);
		if( clOffice != null )
		{
			Sprite clSprite = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURES_LOBBY, clOffice.Office_Img);
			Helper_Linker.SetSprite(this, "Office_Image", clSprite);

			SetCharacterList();
			SetMonitor();
		}
	}

	private void SetCharacterList()
	{
		List<int> lstSlotList = LobbyManager.Get().LobbyStatus.GetOfficeSlotList(OfficeID);
		if( lstSlotList == null )
		{
			lstSlotList = new List<int>();
		}

		Dictionary<int, bool> dicRenewalSlot = LobbyManager.Get().LobbyStatus.GetRenewalSlotList();
		if( dicRenewalSlot == null )
		{
			dicRenewalSlot = new Dictionary<int, bool>();
		}

		for (int i = 0; i < OfficeCharacterList.Length; ++i)
		{
			// Logged on every pass of the loop when the counts differ. Missing slots beyond the
			// list get no character, and extra list entries are ignored.
			if( lstSlotList.Count != OfficeCharacterList.Length )
			{
				common.log.error("SetCharacterList() ==> Not Correct Office Slot Count");
			}

			bool bExist = false;
			bool bBigEntry = false;

			// A slot ID with no character in the database leaves bExist false, so that slot is
			// animated as empty.
			GDS_ClientDefine.GDS_Character clCharacter = i < lstSlotList.Count ? GameDB.instance.FindCharacter(lstSlotList[i]) : null;
			if( clCharacter != null )
			{
				bExist = true;
				OfficeCharacterList[i].SetUIData(clCharacter.ID);
			}

			// Keys in the changed-slot set are 1-based slot numbers, so slot index 0 is looked up
			// as 1. The stored bool picks the big entry animation.
			if( dicRenewalSlot.ContainsKey(i+1) )
			{
				bBigEntry = dicRenewalSlot[i+1];
			}

			LobbyEditCharacter clEditCharacter = LobbyManager.Get().GetEditCharacter(OfficeID, i);

			Helper_UI.SetActive(OfficeCharacterList[i], true);
			// Every slot, filled or not, is positioned from the lobby's edit character for this
			// office and slot index.
			OfficeCharacterList[i].SetTransform(clEditCharacter.Position, clEditCharacter.LookDir);
			OfficeCharacterList[i].DoAnim_TeleportCharacter(bExist, bBigEntry);
		}

		//갱신된 슬롯 정보 초기화
		LobbyManager.Get().LobbyStatus.ClearRenewalSlotList();
	}
	
	private void SetMonitor()
	{
		// Only one monitor is created, even if SetWindowData is called again.
		if( GetComponentInChildren<UIComponent_RelatedWorldTour_OfficeMap_Monitor>() == null )
		{
			// Monitor
			UIComponent_RelatedWorldTour_OfficeMap_Monitor clMonitor = UIComponent_RelatedWorldTour_OfficeMap_Monitor.CreateComponent(transform);
		}
	}

	public void ShowSpeechBubble(Vector3 charPos, LookDirection charDir, string speech, float length)
	{
		SpeechBubble.ShowSpeechBubble(charPos, charDir, speech, length);
	}

	public bool IsShowSpeechBubble()
	{
		// Reports whether the bubble's object is active in the hierarchy, so hidden parents also
		// count as not shown.
		return SpeechBubble.gameObject.activeInHierarchy;
	}

	//------------------------------------------------------------------------
	// Attach Component
	//------------------------------------------------------------------------
	
	private void AttachComponent()
	{
		int iLength = OfficeCharacterList.Length;
		for( int i = 0 ; i < iLength ; ++i )
		{
			// Each character gets a reference back to this office map.
			OfficeCharacterList[i] = UIComponent_Character.CreateComponent(CharacterContainer);
			OfficeCharacterList[i].SetOffice(this);
		}

		// Chracter SpeechBubble
		SpeechBubble = UIComponent_Character_SpeechBubble.CreateComponent(CharacterContainer);
	}

	//------------------------------------------------------------------------
	// Create Component
	//------------------------------------------------------------------------
	public static IEnumerator CreateComponent(Transform parent, Action<UIComponent_RelatedWorldTour_OfficeMap> OnCreate)
	{
		GameObject _prefab = null;

		// Waits for the async load; the callback stores the loaded prefab for the steps below.
		yield return UIUtility.CreateComponent_OutGame_Async("UIComponent_RelatedWorldTour_OfficeMap", delegate(GameObject p)
		                                                     {
			_prefab = p;
		}
		                                                     );

		GameObject _gameObject = UnityEngine.Object.Instantiate(_prefab) as GameObject;
		// Waits one frame after instantiation before setting the transform and parent.
		yield return null;

		_gameObject.transform.localScale    = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		// False keeps the local scale and position set above instead of preserving world space.
		_gameObject.transform.SetParent(parent,false);
		// Returned inactive, so the caller shows it after SetWindowData.
		_gameObject.SetActive(false);
	
		OnCreate(_gameObject.GetComponent<UIComponent_RelatedWorldTour_OfficeMap>());
	}
}
