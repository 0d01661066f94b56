/*
 * Shows the win-condition banner at game end. SetWindowData stores the win rule and writes its
 * localized title. The first OpenSubWindow call starts the "VictoryTerms_Clear" clip and the
 * victory sound. From then on, Update waits for that clip to stop and then fires the callback
 * given to SetEventHandler_AnimDone once. CreateSubWindow instantiates the prefab under a parent
 * and activates it, so Awake has linked the named components before SetWindowData looks up the
 * title text.
 */
using UnityEngine;
using Singleton;
using Singleton.Data;

public class UI_SubWindow_EndGameResult_Victory : SubWindowBase
{
	public enum WinType
	{
		NONE = 0,
		WINRULE_MONOPOLY_CONCERT,
		WINRULE_MONOPOLY_RESORT,
		WINRULE_DOME_6,
	}

	Animation _Anim; //!< Subwindow 애니메이션
	bool IsAmimStart; //!< 애니메이션 기동 Flag
	UILinker _Linker;

	CallbackEmpty _OnAnimDone;
	bool IsFirstOpen = true;

	public WinType VICTORY_TYPE
	{
		get; protected set;
	}

	void Awake()
	{
		_Anim = GetComponent<Animation>();
		_Linker = GetComponent<UILinker>();
		_Linker.LinkAllComponent();
	}

	public void Update()
	{
		// The flag keeps Update from polling the clip before OpenSubWindow has started it. Once
		// set it stays true, so clearing the callback after its call is what stops it firing every
		// frame.
		if (IsAmimStart == true)
		{
			if (!AnimationUtil.IsPlayingAnimation(_Anim, "VictoryTerms_Clear"))
			{
				if (_OnAnimDone != null)
				{
					_OnAnimDone();
					_OnAnimDone = null;
				}
			}
		}
	}

	public void SetWindowData(WinType wt)
	{
		this.VICTORY_TYPE = wt;

		_Linker.GetLinked_Text("VictoryTerms_Clear_Title_Text").text = GetTitle(wt); 
	}

	string GetTitle(WinType wt)
	{
		switch (wt)
		{
		case WinType.WINRULE_DOME_6:
			return SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_DOMEFEST");
		case WinType.WINRULE_MONOPOLY_CONCERT:
			return SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_MONOPOLYTRIPLE");
		case WinType.WINRULE_MONOPOLY_RESORT:
			return SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_RESORTQUADRA");
		}

		// NONE, and any value without a case above, leaves the title text empty.
		return string.Empty;
	}

	public override void OpenSubWindow()
	{
		base.OpenSubWindow();

		if (IsFirstOpen)
		{
			AnimationUtil.PlayAnimation( _Anim, "VictoryTerms_Clear", WrapMode.Once, 1f );
			PlaySound_UI.Play( PlaySound_UI.UISoundType.INGAME_MONOPOLY_VICTORY );

			IsFirstOpen = false;
			IsAmimStart = true;
		}
	}

	public void SetEventHandler_AnimDone( CallbackEmpty OnAnimDone )
	{
		_OnAnimDone = OnAnimDone;
	}

	#region creator

	public static UI_SubWindow_EndGameResult_Victory CreateSubWindow(Transform parent)
	{
		GameObject prefab = UIUtility.CreateWindow_Ingame("UISubWindow_EndGameResult_Victory");
		GameObject go = Object.Instantiate(prefab) as GameObject;
		UI_SubWindow_EndGameResult_Victory comp = go.GetComponent<UI_SubWindow_EndGameResult_Victory>();

		go.transform.localScale = prefab.transform.localScale;
		go.transform.localPosition = Vector3.zero;
		go.transform.SetParent(parent, false); 
		go.SetActive( true );

		return comp;
	}

	#endregion
}
