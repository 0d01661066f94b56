/*
 * Lets the player pick a character for one deploy slot of an office. Each time it is shown, it
 * resets the selection, rebuilds CharacterDataList with owned characters sorted for OfficeID
 * followed by not-owned ones, and redraws the scroll from that list. Clicking a row stores its
 * index and redraws. The select button writes that row's CharacterID into deploy slot Index, tells
 * the office edit window to refresh, then closes. SetWindowData supplies Index and OfficeID but
 * only redraws rows, so the sort uses whatever OfficeID was set when the list was last built;
 * hiding resets both to 0.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using common.dto.web;
using common.dto.group.character;

using RenneRa;
using RenneRa.Window;
using GDS_ClientDefine;

public class UI_Window_RelatedWorldTour_CharacterDeploy : UI_Window_RelatedWorldTour {

	// Constructor.
	public UI_Window_RelatedWorldTour_CharacterDeploy() : base(WindowID.RELATED_WORLDTOUR_CHARACTER_DEPLOY) {}

	#region { @Instance UI }...
		
	/// <summary>
	/// Set in the inspector; its update and clear callbacks are reassigned on every show.
	/// </summary>
	[SerializeField] private UI_ScrollContent_CharacterDeployList	ScrollContent;

	#endregion
	#region { @Instance Member }...
	// Private.
	protected	int			Index		= 0;
	/// <summary>
	/// Used both to sort owned characters and as an argument to every slot.
	/// </summary>
	protected	int			OfficeID	= 0;
	/// <summary>
	/// -1 means no row is chosen; the select button and GetCurSelectCharData both check for it.
	/// </summary>
	protected int			CurrentSelectIndex = -1;
	/// <summary>
	/// Row i of the scroll shows entry i of this list.
	/// </summary>
	protected List<CharacterSlotData> CharacterDataList = new List<CharacterSlotData>();
	#endregion

	#region { virtual Functions : Init & Save and Update }...
	
	//--------------------------------------------------------------------------------
	// [virtual] 초기화.
	protected override void InitWindow() {
		//--------------------
		// Super : InitWindow.
		base.InitWindow();
	}
	// [virtual] 스크린에 노출됨.
	public override void ShowWindow(bool isAnimation) {
		//--------------------
		// Super : ShowWindow.
		base.ShowWindow(isAnimation);
		//--------------------
		// [Scroll] 캐릭터 리스트 갱신.
		if (null != ScrollContent) {
			ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
			ScrollContent.eventClearItem = OnScrollClearListItem;
		}
		// 작업.
		CurrentSelectIndex	= -1;
		// 캐릭터 보유정보 (Data Set).
		InitCharacterData();
		// 강제 갱신 요청.
		TryListUpdate(true, true);
	}
	// [virtual] 스크린에 보이지 않도록 처리.
	public override void HideWindow(bool isAnimation) {
		//--------------------
		// [Scroll] 캐릭터 리스트 갱신.
		if (null != ScrollContent) {
			// The scroll is cleared first, then local data; Clear also sets OfficeID and Index
			// back to 0, so they must be given again before the next use.
			ScrollContent.Clear();
		}
		Clear();
		//--------------------
		// Super : HideWindow.
		base.HideWindow(isAnimation);
	}
	// [virtual] 서버로 부터 데이터 받음.
	public override void ReceiveServerData() {
		// 만약 보이는 상태이면 새로이 데이터를 설정 텍스트를 재 출력.
		if (IsShown) {
			// While hidden, server data is ignored and the base handler is not called either.
			CurrentSelectIndex	= -1;
			// 캐릭터 보유정보 (Data Set).
			InitCharacterData();
			// 강제 갱신 요청.
			TryListUpdate(true, true);
			// Super : ReceiveServerData.
			base.ReceiveServerData();	
		}
	}

	// 리스트 갱신 처리.
	private void TryListUpdate(bool isChanged, bool isSelect = false){
		// [Scroll].
		if (null != ScrollContent) {
			// Row count is the list size; for example, 4 owned plus 6 not owned gives 10 rows.
			ScrollContent.TryListUpdate(CharacterDataList.Count, isChanged);

			if (isSelect) {
				// Right after a reset this passes -1.
				ScrollContent.SelectedItem(CurrentSelectIndex);
			}
		}
	}
	#endregion
	#region { public Functions : Data set }...

	// 추가 정보 받기(출석관련).
	public void SetWindowData(int officeID, int index) {
		// 로컬로 이전.
		Index			= index;
		// Only the rows are redrawn here; CharacterDataList keeps the order it was built with.
		OfficeID		= officeID;
		// [Scroll].
		TryListUpdate(true, true);
	}
	// 캐릭터 보유 정보 (Data Set).
	private void InitCharacterData(){
		// 리스트 초기화.
		CharacterDataList.Clear();
		// 캐릭터 정보 (Data Set).
		List<CHARACTER> ownedCharacterList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedCharacterList();
		// Sorting is done in place through ref, using the current OfficeID.
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOwnedDeployCharacterList(ref ownedCharacterList, OfficeID);
		for (int i = 0; i < ownedCharacterList.Count; i++) {
			// Owned entries are added first, so they come before every not-owned entry.
			AddCharacterData(ownedCharacterList[i]);
		}
		// 미보유 캐릭터 세팅.
		List<GDS_Character> notOwnedCharacterList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetNotOwnedCharacterList();
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortNotOwnedCharacterList(ref notOwnedCharacterList);
		for (int i = 0; i < notOwnedCharacterList.Count;i++ ) {
			AddCharacterData( notOwnedCharacterList[i] );
		}
	}
	/// <summary>
	/// An owned character gets a new entry only when no entry has its CHARACTER_ID; the empty-list
	/// branch gives the same result as a failed lookup.
	/// </summary>
	private void AddCharacterData( CHARACTER character){
		if (CharacterDataList.Count > 0) {
			int index = CharacterDataList.FindIndex(data => data.CharacterID == character.CHARACTER_ID);
			if (index >= 0) {
				CharacterDataList[index].SetData(character);
			}
			else {
				CharacterDataList.Add( new CharacterSlotData( character, null));
			}
		}
		else {
			CharacterDataList.Add( new CharacterSlotData( character, null));
		}
	}
	/// <summary>
	/// Not-owned entries carry a null CHARACTER and UID 0.
	/// </summary>
	private void AddCharacterData( GDS_Character character) {
		if (CharacterDataList.Count > 0) {
			int index = CharacterDataList.FindIndex(data => data.CharacterID == character.ID);
			if (index >= 0) {
				CharacterDataList[index].SetData(character);
			}
			else {
				CharacterDataList.Add( new CharacterSlotData( null, character));
			}
		}
		else {
			CharacterDataList.Add( new CharacterSlotData( null, character));
		}
	}
	private void Clear(){
		for (int i = 0; i < CharacterDataList.Count; i++) {
			CharacterDataList[i].Clear();
		}
		// After this the list is empty, and selection, office and slot index are reset.
		CharacterDataList.Clear();
		CurrentSelectIndex = -1;
		OfficeID = 0;
		Index = 0;
	}
	/// <summary>
	/// Returns the owned CHARACTER for the current row, or null when nothing is selected, the index
	/// is out of range, or the row is not owned.
	/// </summary>
	private CHARACTER GetCurSelectCharData(){
		if (null != CharacterDataList) {
			if (0 <= CurrentSelectIndex && CurrentSelectIndex < CharacterDataList.Count) {
				if (CharacterDataList[CurrentSelectIndex].IsOwned) {
					return CharacterDataList[CurrentSelectIndex].Data;
				}
			}
		}
		return null;
	}
	#endregion
	#region { private Functions : [Scroll] CharacterDeployList }...

	//--------------------------------------------------------------------------------
	// [Scroll] 리스트 업데이트.
	private void OnScrollUpdateListItem(int index, UIComponent_RelatedWorldTour_CharacterDeploySlot charDeploySlot) {
		// Rows outside the list are left as they are.
		if (0 <= index && index < CharacterDataList.Count) {
			var charData = CharacterDataList[index];
			// -1 matches no row, so after a reset nothing is drawn as selected.
			bool isSelected = (0 <= CurrentSelectIndex && CurrentSelectIndex == index) ? true : false;
			// The deploy check uses the unique id; not-owned rows pass 0.
			bool isAlreadyDeploy = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOfficeDeployCharID(charData.CharacterUID);
			// OnEventHandler_SlotClick is given to each slot so a click comes back with the row
			// index.
			charDeploySlot.Init(index, charData.CharacterUID, charData.CharacterID, OfficeID, charData.IsOwned, isSelected, isAlreadyDeploy, OnEventHandler_SlotClick);
		}
	}		
	// [Scroll] 리스트 초기화.
	private void OnScrollClearListItem(int index, UIComponent_RelatedWorldTour_CharacterDeploySlot charDeploySlot) {
		if (null != charDeploySlot) {
			charDeploySlot.Clear();
		}
	}

	// UniqueID & ID 를 동시에 가지고 있기 위해 이벤트 데이터를 따로 옮겨 씀.
	protected struct CharacterSlotData {
		/// <summary>
		/// True exactly when Data is not null.
		/// </summary>
		public bool IsOwned;
		public CHARACTER Data;
		public int CharacterID;
		public long CharacterUID;

		/// <summary>
		/// Owned entries take ID and UID from data; otherwise the ID comes from script and UID is
		/// 0, so script must not be null when data is null.
		/// </summary>
		public CharacterSlotData(CHARACTER data, GDS_Character script) {
			Data = data;
			IsOwned = (null == data) ? false : true;
			CharacterID = IsOwned ? data.CHARACTER_ID : script.ID;
			CharacterUID = IsOwned ? data.CHARACTER_UID : 0;
		}

		/// <summary>
		/// A null data only marks the entry as not owned; fields are replaced only for an owned
		/// data whose CHARACTER_ID differs from the stored one.
		/// </summary>
		public void SetData(CHARACTER data) {
			IsOwned = (null == data) ? false : true;
			if (IsOwned && CharacterID != data.CHARACTER_ID) {
				Data = data;
				CharacterID = Data.CHARACTER_ID;
				CharacterUID = Data.CHARACTER_UID;
			}
		}

		/// <summary>
		/// Resets the entry to a not-owned one only when script.ID differs from the stored ID; an
		/// equal ID changes nothing.
		/// </summary>
		public void SetData(GDS_Character script) {
			if (CharacterID != script.ID) {
				CharacterID = script.ID;
				Data = null;
				IsOwned = false;
				CharacterUID = 0;
			}
		}

		// 제거.
		public void Clear() {
			// Returns every field to its empty state.
			Data = null;
			IsOwned = false;
			CharacterID = 0;
			CharacterUID = 0;
		}
	}
	#endregion
	#region { private Functions : 이벤트 & 버튼 }...

	//--------------------------------------------------------------------------------
	// [이벤트] 캐릭터 슬롯 클릭.
	private void OnEventHandler_SlotClick(int index) {
		// Clicking the selected row again does nothing; otherwise rows are redrawn without calling
		// SelectedItem.
		if (CurrentSelectIndex != index) {
			CurrentSelectIndex = index;
			TryListUpdate(true);
		}
	}
    #endregion
    #region { public Functions : Event Btn }...

    //--------------------------------------------------------------------------------
    // [Button - Event] 창 닫기 버튼.
    public void OnBtnClick_Close() {
		// Closing this way clears the list and selection, so nothing is deployed.
		HideWindow(true);
	}

	//--------------------------------------------------------------------------------
	// [Button - Event] 선택 버튼.
	public void OnBtnClick_Select() {
		// 캐릭터를 선택했는지 체크(은닉).
		if(-1 < CurrentSelectIndex) {
			// 캐릭터 ID (로컬에 기록).
			int characterID	= CharacterDataList[CurrentSelectIndex].CharacterID;
			// 배치 캐릭터 갱신.
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalOfficeDeployCharID(Index, characterID);
			// 창 갱신 처리.
			AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT);
		}
		// 창 닫기.
		HideWindow(true);
	}
    #endregion
}
