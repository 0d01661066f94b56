using GDS_ClientDefine;

/// <summary>
/// UI타입 : 팝업윈도우 - 로비 - 가챠 결과
/// </summary>
public class UI_PopUpWindow_GachaResult : UI_PopUpWindow_Base
{
    private const string ANI_NAME_GACHA_RESULT = "Gacha_Result";            // 등장 애니메이션
    private const string ANI_NAME_GACHA_RESULT_LOOP = "Gacha_Result_Loop";  // 체크 기다리는 상태 애니메이션

    public UnityEngine.Transform rewardGroupTrans;  // 보상 슬롯 전체 그룹
    public UnityEngine.GameObject slotPrefab;       // 슬롯 프리팹   
    public UIComponent_PopUp_GachaBox gachaBox;         // 결과창에 있는 보석이 깨지는 애니메이션 가챠 박스

    public float slotAniDelayTime = 0.1f;           // 슬롯 등장 간격 시간

    private GDE_ShopGachaType _gachaType = default; // 현재 가차 타입

    private System.Collections.Generic.List<Client_GachaData.GachaData> _gachaDataList = new System.Collections.Generic.List<Client_GachaData.GachaData>();                     // 가챠 결과 데이터
    private System.Collections.Generic.List<UIComponent_PopUp_Gacha_ResultSlot> _rewardSlotUIList = new System.Collections.Generic.List<UIComponent_PopUp_Gacha_ResultSlot>(); // 가챠 결과 슬롯 UI

    private UnityEngine.Animation _animation = null; // 애니메이션 컴포넌트 (이름 이벤트 일러서 애니메이션을 연뒤에 코루틴 끌수 있으니 고정 캐싱    
    private System.Collections.IEnumerator _processAniSlot = null;  // 슬롯의 아이템 이벤트 처리
    private bool _isStartAni = false; // 시작  애니메이션이 끝났는지 유무     

    /// <summary>
    /// 생성자 : 불리기 위해서는 부모의 생성자에 값을 넘겨줘야할수있음
    /// </summary>
    public UI_PopUpWindow_GachaResult()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_GACHA_RESULT, true)
    {
    }
    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        // If the gacha window is open behind this one, its list and effects are hidden so they do
        // not show through the result popup.
        var gachaUI = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_GACHA) as UI_PopUpWindow_Gacha;
        if (null != gachaUI
            && gachaUI.IsShown)
        {
            gachaUI.HideGachaList();
            gachaUI.HideEffectList();
        }
    }
    public override void HideWindow(bool isAnimation)
    {
        ClearData();    // 데이터 및 UI 정리
        Stop_AniSlot(); // 코루틴 끔

        // The cached Animation is stopped and dropped here; SetData fetches it again on the next
        // open.
        AnimationUtil.StopAnimation(_animation);
        _animation = null;
        _isStartAni = false;

        // The gacha window is closed together with this one, so closing the result returns to the
        // lobby rather than to the draw list.
        AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_GACHA, true);
        base.HideWindow(isAnimation);
    }

    #region public

    /// <summary>
    /// 데이터 셋팅
    /// </summary>
    public void SetData(GDE_ShopGachaType _gacha_type, System.Collections.Generic.List<Client_GachaData.GachaData> _list)
    {
        ClearData();            // 데이터 및 UI 정리

        _gachaType = _gacha_type;

        if (null == _animation)
        {
            _animation = GetComponent<UnityEngine.Animation>();
        }

        // Throws if _list is null; an empty list leaves no data, so the slot coroutine later shows
        // nothing.
        int count = _list.Count;

        for (int i = 0; i < count; ++i)
        {
            AddData(_list[i]);
        }

        // Slots are only ever added, never destroyed, so the pool keeps the largest count seen;
        // extra slots stay hidden because the coroutine only activates as many as there is data.
        AttachComponent(); // 슬롯 정리
        HideSlotList();  // 슬롯 숨기기
    }

    private void AddData(Client_GachaData.GachaData _data)
    {
        // Each entry is copied into a fresh GachaData, so ClearData can clear these copies without
        // touching the caller's list.
        Client_GachaData.GachaData data = new Client_GachaData.GachaData();
        // A type outside these cases still adds an empty GachaData, keeping the slot index aligned
        // with the caller's order.
        switch (_data.gachaType)
        {
            case Client_GachaData.GachaType.Gold:
                data.SetData_Gold(_data.prevGold, _data.curGold);
                break;
            case Client_GachaData.GachaType.Dia:
                data.SetData_Dia(_data.prevDia, _data.curDia);
                break;
            case Client_GachaData.GachaType.StarCard:
                data.SetData_Starcard(_data.starcardID, _data.starcardCount);
                break;
            case Client_GachaData.GachaType.Character:
                data.SetData_Charcter(_data.prevGold, _data.curGold, _data.characterID);
                break;
            case Client_GachaData.GachaType.Dice:
                data.SetData_Dice(_data.prevGold, _data.curGold, _data.diceID);
                break;
            case Client_GachaData.GachaType.Item:
                data.SetData_Item(_data.itemID);
                break;
        }
        
        // 순서는 유지 해줌
        _gachaDataList.Add(data);
    }

    /// <summary>
    /// 초기화 : 보상 정보 연동
    /// </summary>
    public void Init()
    {
        if (null != gachaBox)
        {
            gachaBox.Init(_gachaType);
        }

        // 애니메이션 처음으로
        // '중첩 애니메이션'은 자신을 끊고 진행 시키고 , '순차적 애니메이션'은 모든 애니메이션이 끝난 뒤에 처음부터 실행 (끊어야 딜레이가 적용되지 않음)
        AnimationUtil.ResetAni(_animation, ANI_NAME_GACHA_RESULT);
        AnimationUtil.PlayAnimation(_animation, ANI_NAME_GACHA_RESULT, UnityEngine.WrapMode.Once, 1f);

        // From here Update polls each frame until the intro clip stops, then moves on to the loop
        // and the slots.
        _isStartAni = true;
    }

    #endregion
    #region private

    // ====================================================== //

    /// <summary>
    /// 데이터 초기화
    /// </summary>
    private void ClearData()
    {
        for (int i = 0, max = _rewardSlotUIList.Count; i < max; ++i)
        {
            // Slots are cleared but kept in the pool for reuse by the next draw.
            _rewardSlotUIList[i].Clear();
        }

        for (int i = 0, max = _gachaDataList.Count; i < max; ++i)
        {
            _gachaDataList[i].Clear();
        }

        _gachaDataList.Clear();
    }

    /// <summary>
    /// 결과 슬롯 숨기기
    /// </summary>
    private void HideSlotList()
    {
        for (int i = 0, max = _rewardSlotUIList.Count; i < max; ++i)
        {
            Helper_UI.SetActive(_rewardSlotUIList[i], false);
        }
    }

    // ====================================================== //

    // 기존에 다음 애니메이션 재생은 각 프리팹이 했는데, 데이터 순서대로 하지 못해서 윈도우에서 처리
    private void Update()
    {
        // _isStartAni is set only by Init and dropped by StartNextAni, so this runs once per
        // opening.
        if (_isStartAni
            && AnimationUtil.IsPlayingAnimation(_animation, ANI_NAME_GACHA_RESULT) == false) // 시작 애니메이션 끝!! 후 
        {
            StartNextAni();
        }
    }

    /// <summary>
    /// 등장 애니메이션 시작
    /// </summary>
    private void StartNextAni()
    {
        AnimationUtil.ResetAni(_animation, ANI_NAME_GACHA_RESULT_LOOP);
        AnimationUtil.PlayAnimation(_animation,
                ANI_NAME_GACHA_RESULT_LOOP, UnityEngine.WrapMode.Loop,
                1f);

        // Cleared before the slots start so Update does not call this again and a second click
        // closes the window instead.
        _isStartAni = false;

        Start_AniSlot();
    }

    /// <summary>
    /// 아이템 등장 & 애니메이션 시작
    /// </summary>
    private void Start_AniSlot()
    {
        // StartCoroutine fails on an inactive object, and the null check keeps a second call from
        // running two slot sequences at once.
        if (true == gameObject.activeInHierarchy
            && null == _processAniSlot)
        {
            _processAniSlot = OnProcess_AniSlot();
            StartCoroutine(_processAniSlot);
        }
    }

    /// <summary>
    /// 아이템 등장 & 애니메이션 모두 정지
    /// </summary>
    private void Stop_AniSlot()
    {
        if (null != _processAniSlot)
        {
            StopCoroutine(_processAniSlot);
            _processAniSlot = null;
        }
    }

    /// <summary>
    /// 아이템 등장 & 애니메이션 시작- 코루틴 처리
    /// </summary>
    private System.Collections.IEnumerator OnProcess_AniSlot()
    {
        // One WaitForSeconds is reused for every slot; slotAniDelayTime is read once, so changes
        // during the sequence do not apply. With 10 results and 0.1 s the last slot appears about
        // 0.9 s after the first.
        var delay = new UnityEngine.WaitForSeconds(slotAniDelayTime);
        int count = _gachaDataList.Count;
        for (int i = 0; i < count; ++i)
        {
            // Guards against a missing slot when the prefab could not be created and a null was
            // pooled.
            if (i < _rewardSlotUIList.Count)
            {
                _rewardSlotUIList[i].Init(_gachaDataList[i]);   // 등장(활성화 및 애니메이션 재생)
                yield return delay;
            }
        }
        // Clears the handle at the end so Start_AniSlot can run a new sequence next time.
        Stop_AniSlot();
    }

    // ====================================================== //

    /// <summary>
    /// 이 창이 갖고 있는 모든 버튼 무시하고, 이 버튼을 클릭 했을때 호출 됨
    /// </summary>
    public void OnBtnClick_NextAni()
    {
        // 빠르게가 아닌 다음 애니메이션 재생

        if (_isStartAni)
        {
            // 슬롯 등장 및 등장 후 애니메이션 시작             
            StartNextAni();
        }
        else
        {
            // 창종료
            HideWindow(true);
        }
    }


    // ====================================================== //

    #region ====================!!!!!!!!!!!!!! GacahUI 와 공통되는 처리 - 개발시 같이 보자

    /// <summary>
    /// 슬롯 UI 관리
    /// </summary>
    private void AttachComponent()
    {
        int needCount = _gachaDataList.Count;
        int poolCount = _rewardSlotUIList.Count;
        if (poolCount < needCount)
        {
            for (int i = 0, max = (needCount - poolCount); i < max; ++i)
            {
                _rewardSlotUIList.Add(CreateComponent_ResultSlot(rewardGroupTrans));
            }
        }
    }

    /// <summary>
    /// 슬롯 UI 생성
    /// </summary>
    public UIComponent_PopUp_Gacha_ResultSlot CreateComponent_ResultSlot(UnityEngine.Transform parent)
    {
        if (null != slotPrefab)
        {
            var newObj = UnityEngine.Object.Instantiate(slotPrefab);
            // Scale is taken from the prefab and SetParent keeps local values, so the slot sits at
            // the parent's origin at prefab size.
            newObj.transform.localScale = slotPrefab.transform.localScale;
            newObj.transform.localPosition = UnityEngine.Vector3.zero;
            newObj.transform.SetParent(parent, false);

            // Returns null if the prefab lacks the slot component.
            return newObj.GetComponent<UIComponent_PopUp_Gacha_ResultSlot>();
        }

        // Without a prefab a null is pooled; the coroutine would then fail on that index.
        return null;
    }

    #endregion

    #endregion

}
