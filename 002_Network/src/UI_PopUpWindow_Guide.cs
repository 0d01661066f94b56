using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI타입 : 팝업윈도우 - 로비 - 게임 가이드
/// </summary>
public class UI_PopUpWindow_Guide : UI_PopUpWindow_Base
{    
    public UI_ScrollContent_GuideList scrollContent; // 스크롤
    public UIComponent_ToggleGroup toggleGroup;       // 토글 그룹

    private GDE_GuideType _selectGuideType = default; // 현재 선택된 Tab의 GuideType
    private Dictionary<GDE_GuideType, List<GDS_ClientDefine.GDS_Guide>> _guideDataDic = new Dictionary<GDE_GuideType, List<GDS_ClientDefine.GDS_Guide>>(); // 타입별 리스트 추가

    /// <summary>
    /// 생성자 : 불리기 위해서는 부모의 생성자에 값을 넘겨줘야할수있음
    /// </summary>
    public UI_PopUpWindow_Guide()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_GUIDE, true)
    {
    }
    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        // NOTE : 1번만 호출됨
        if (null != toggleGroup)
        {
            // These are assignments, not +=, so repeated opens replace the handlers rather than
            // stacking them.
            toggleGroup.eventClickToggle = OnClickToggle;
        }
        if (null != scrollContent)
        {
            scrollContent.eventUpdateItem = OnScrollUpdateListItem;
            scrollContent.eventClearItem = OnScrollClearListItem;
        }

        // Handlers must be set before Init, since SetToggleOn fires OnClickToggle and the list
        // update calls the scroll events.
        Init();
    }
    public override void HideWindow(bool isAnimation)
    {
        if (null != toggleGroup)
        {
            toggleGroup.Clear();
        }
        if (null != scrollContent)
        {
            scrollContent.Clear();
        }

        ClearData();
     
        base.HideWindow(isAnimation);
    }

    #region private

    /// <summary>
    /// 초기화
    /// </summary>
    private void Init()
    {
        SetData();
        
        if (null != toggleGroup)
        {
            // Tab 0 is selected on every open; the click callback sets _selectGuideType from this
            // index.
            toggleGroup.SetToggleOn(0); // 이 함수를 통해서 toggle.OnClickToggle 콜백 호출됨
        }
        // Runs again even if the toggle callback already refreshed the list, so the list is filled
        // when the callback does not fire.
        TryListUpdate();
    }
    private void TryListUpdate()
    {
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(GetGuideListCount(_selectGuideType), true);

            // 컨텐츠 최상단으로 이동
            scrollContent.SelectedItem(0);
        }
    }
    #region 콜백 함수
    private void OnClickToggle(int _index, UnityEngine.UI.Toggle _toggle)
    {
        // 1. '변경 한' 토글 체크
        if (toggleGroup.IsSameToggle(_index, _toggle)) // 이 스크롤에 대해 '변경 한' 토글인지 체크
        {
            // The tab index is cast straight to GDE_GuideType, so toggle order must match the enum
            // order.
            _selectGuideType = (GDE_GuideType)(_index);


            // 2. 변경 '요청' 
            TryListUpdate();
        }        
    }

    /// <summary>
    /// 스크롤 리스트 갱신시 호출되는 함수
    /// </summary>
    private void OnScrollUpdateListItem(int _index, UIComponent_PopUp_GuideSlot _slot)
    {
        GDS_ClientDefine.GDS_Guide data = GetGuideData(_selectGuideType, _index);
        if (null != data)
        {
            _slot.Init(data);
        }      
    }
    /// <summary>
    /// 스크롤 리스트 Hide 처리 시 호출 되는 함수
    /// </summary>
    private void OnScrollClearListItem(int _index, UIComponent_PopUp_GuideSlot _slot)
    {
        if (null != _slot)
        {
            _slot.Clear();
        }
    }
    #endregion

    #region Data

    /// <summary>
    /// 데이터 셋팅
    /// </summary>
    private void SetData()
    {
        // Reset to Gameplay before the toggle callback sets the type from tab 0.
        _selectGuideType = GDE_GuideType.Gameplay; // 기본 설정 값
        _guideDataDic.Clear();

        // NOTE : Key, Data를 통해 가이드 데이터 셋팅
        foreach (var element in common.util.singleton<common.GameDB>.instance.DB_Guide.DataList)
        {
            AddGuideData(element.Value);
        }
    }

    /// <summary>
    /// 가이드 정보 추가
    /// </summary>
    private void AddGuideData(GDS_ClientDefine.GDS_Guide _guide)
    {
        if(null == _guide)
        {
            return;
        }

        List<GDS_ClientDefine.GDS_Guide> guideList = null;
        if (_guideDataDic.TryGetValue(_guide.GuideType, out guideList))        // 해당 딕셔너리의 해당 타입 반환 
        {
            // Entries with an ID already in that type's list are skipped, so duplicates keep the
            // first one read.
            int index = guideList.FindIndex(data => { return data.ID == _guide.ID; });
            if(index < 0)
            {
                guideList.Add(_guide); // 그 타입의 List에 추가
            }
        }
        else
        {
            guideList = new List<GDS_ClientDefine.GDS_Guide>(); // 리스트 생성
            guideList.Add(_guide);                              // 타입의 리스트에 데이터 추가
            _guideDataDic.Add(_guide.GuideType, guideList);     // 딕셔너리에 "타입 : 리스트"를 추가
        }
    }

    private GDS_ClientDefine.GDS_Guide GetGuideData(GDE_GuideType _type, int _index)
    {       
        List<GDS_ClientDefine.GDS_Guide> guideList = GetGuideList(_type);
        if (null != guideList
            && (0 <= _index && _index < guideList.Count))
        {
            return guideList[_index];
        }

        // Out-of-range or missing type gives null, and the slot is then left unset.
        return null;
    }
    private List<GDS_ClientDefine.GDS_Guide> GetGuideList(GDE_GuideType _type)
    {
        List<GDS_ClientDefine.GDS_Guide> guide = null;
        if (_guideDataDic.TryGetValue(_type, out guide))            // Key로 Dictionary에서 List찾기
        {
            return guide;
        }
        return null;
    }
    private int GetGuideListCount(GDE_GuideType _type)
    {
        List<GDS_ClientDefine.GDS_Guide> listGuide = GetGuideList(_type);
        if (null != listGuide)
        {
            return listGuide.Count;
        }

        // A type with no guides gives an empty list rather than an error.
        return 0;
    }

    #endregion

    /// <summary>
    /// 데이터 초기화
    /// </summary>
    private void ClearData()
    {
        foreach(var element in _guideDataDic)
        {
            // Lists are cleared before the dictionary so no stale entries survive in a list still
            // referenced elsewhere.
            element.Value.Clear();
        }

        _guideDataDic.Clear();
    }
    #endregion
}
