using System.Collections.Generic;

using UnityEngine;

using common.dto.web;

/// <summary>
/// UI타입 : 팝업윈도우 - 로비 - 우편함 - 획득한 아이템 리스트
/// </summary>
public class UI_PopUpWindow_MailBox_GetItemList : UI_PopUpWindow_Base
{
    /// <summary>
    /// A struct, so an entry read from a list is a copy and must be written back after changing it.
    /// </summary>
    struct MailBox_GetItemData // 메일의 리워드 정보
    {
        public GDE_RewardType type; // 리워드의 타입
        public int id;              // 고유번호
        public int count;           // 개수
        public int value;           // 등급

        public void SetData(GDE_RewardType _reward_type, int _id, int _count, int _value)
        {
            type = _reward_type;
            id = _id;
            count = _count;
            value = _value;
        }
    }

    public UI_ScrollContent_GetMailList scrollContent; // 스크롤뷰 컴포넌트
    private UILinker Linker; //오브젝트들 참조값

    private Dictionary<GDE_RewardType, List<MailBox_GetItemData>> _getItemDic    // 획득한 아이템 리워드 정보 Dic 
        = new Dictionary<GDE_RewardType, List<MailBox_GetItemData>>();
    private List<MailBox_GetItemData> _getItemList = new List<MailBox_GetItemData>(); // 획득한 아이템 리워드 정보 List

    /// <summary>
    /// 생성자 : 불리기 위해서는 부모의 생성자에 값을 넘겨줘야할수있음
    /// </summary>
    public UI_PopUpWindow_MailBox_GetItemList()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_GET_MAIL_LIST, true)
    {
    }

    protected override void InitWindow()
    {
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();
        base.InitWindow();
    }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        // NOTE : 1번만 호출됨
        if (null != scrollContent)
        {
            // Assigned, not added, so reopening does not register the handler twice.
            scrollContent.eventUpdateItem = OnScrollUpdateListItem;
        }
    }
    public override void HideWindow(bool isAnimation)
    {
        // Both collections are emptied on hide so the next Init starts from nothing.
        _getItemDic.Clear();
        _getItemList.Clear();

        if (null != scrollContent)
        {
            scrollContent.Clear();
        }

        base.HideWindow(isAnimation);
    }

    #region public

    /// <summary>
    /// 데이터 셋팅
    /// </summary>
    public void Init(MAIL _data)
    {
        _getItemDic.Clear();

        // A single mail still goes through the dictionary so it shares the merge and ordering path
        // of the list overload.
        AddItemDic((GDE_RewardType)_data.ATTACH_TYPE, _data.ATTACH_VALUE_1, _data.ATTACH_VALUE_2); // 획득한 아이템 정보 Dic에 추가

        ConvertDicToList(); // List에 변경된 데이터로 다시 리스트로 만들어 줌

        TryListUpdate();
    }

    /// <summary>
    /// 데이터 셋팅
    /// </summary>
    public void Init(List<MAIL> _response)
    {
        // Only the dictionary is cleared here; ConvertDicToList rebuilds the list from it.
        _getItemDic.Clear();

        MAIL data = null;
        for (int i = 0, max = _response.Count; i < max; ++i)
        {
            data = _response[i];
            // Null mails are skipped; an empty list leaves an empty scroll.
            if (null != data)
            {
                // Dic에 데이터 추가
                AddItemDic((GDE_RewardType)data.ATTACH_TYPE, data.ATTACH_VALUE_1, data.ATTACH_VALUE_2);
            }
        }

        ConvertDicToList();

        TryListUpdate();
    }

    #endregion
    #region private

    /// <summary>
    /// 최신 리스트로 변경
    /// </summary>
    private void TryListUpdate()
    {
        // 스크롤 설정
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_getItemList.Count, false);
        }
    }

    // ====================================================== //

    /// <summary>
    /// 스크롤 리스트 갱신시 호출되는 함수
    /// </summary>
    private void OnScrollUpdateListItem(int _index, UIComponent_PopUp_MailBox_GetItemSlot _mail_slot)
    {
        if (0 <= _index && _index < _getItemList.Count)
        {
            MailBox_GetItemData data = _getItemList[_index];
            _mail_slot.Init(data.type, data.id, data.count, data.value);
        }
    }

    // ====================================================== //

    /// <summary>
    /// 획득한 아이템 정보를 리스트로 반환
    /// </summary>
    private void ConvertDicToList()
    {
        _getItemList.Clear();

        if (0 < _getItemDic.Count)
        {
            // Items come out grouped by reward type, and within a type in first-seen order.
            foreach (var element in _getItemDic)
            {
                var list = element.Value;
                for (int i = 0, max = list.Count; i < max; ++i)
                {
                    _getItemList.Add(list[i]);
                }
            }
        }
    }

    // ====================================================== //

    /// <summary>
    /// 슬롯에 해당하는 리워드정보 만듬
    /// </summary>
    private MailBox_GetItemData CreateItemData(GDE_RewardType _type, int _id, int _count, int _value)
    {
        var result = new MailBox_GetItemData();
        result.SetData(_type, _id, _count, _value);
        return result;
    }

    /// <summary>
    /// Dic에 획득한 데이터 넣기
    /// </summary>
    private void AddItemDic(GDE_RewardType _type, int _value1, int _value2)
    {
        int id = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetItemID(_type, _value1); //_value1 =  reward.id
        // The count is resolved from both attach values, so it may differ from _value2 alone.
        int count = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetItemCount(_type, _value1, _value2); //_value1 =  reward.id , _value2 = reward.count

        List<MailBox_GetItemData> list = null;
        if (_getItemDic.TryGetValue(_type, out list))        // 해당 딕셔너리의 해당 타입 반환 
        {
            // Same item id within the same type is merged into one slot. For example two mails
            // with 100 and 50 of one item give one slot of 150.
            int index = list.FindIndex(data => { return data.id == id; });
            if (0 <= index)
            {
                MailBox_GetItemData getData = list[index];
                // The grade value of a merged slot stays the one from its first mail.
                getData.count += count;    // 개수 추가
                // Written back because getData is a copy of the struct.
                list[index] = getData;
            }
            else
            {
                list.Add(CreateItemData(_type, id, count, _value2)); // 그 타입의 List에 추가
            }
        }
        else
        {
            list = new List<MailBox_GetItemData>(); // 리스트 생성
            list.Add(CreateItemData(_type, id, count, _value2));   // 타입의 리스트에 데이터 추가
            _getItemDic.Add(_type, list);                           // 딕셔너리에 "타입 : 리스트"를 추가
        }
    }

    #endregion
}
