using UnityEngine;

using Singleton.Data;

/// <summary>
/// Base of the in-game information windows: a message shown over the board that goes away by
/// itself after a while, or when touched.
/// </summary>
public class UI_Window_Information : WindowInGame
{
	public float ShowTime = 2.0f;

	protected UILinker Linker;
	float HideAt;

	public UI_Window_Information(RenneRa.Window.WindowID WndID) : base(WndID, false)
	{
	}

	protected override void InitWindow()
	{
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();
		base.InitWindow();
	}

	public override void ShowWindow(bool isAnimation)
	{
		HideAt = Time.time + ShowTime;
		AbstractGlobalInstance<GameUI>.Get().InformationUI_ShowWindow();
		base.ShowWindow(isAnimation);
	}

	public override void HideWindow(bool isAnimation)
	{
		base.HideWindow(isAnimation);
		AbstractGlobalInstance<GameUI>.Get().InformationUI_HideWindow();
	}

	protected virtual void Update()
	{
		if (IsShown && ShowTime > 0f && Time.time >= HideAt)
			AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
	}

	public void OnBtnClick_Close()
	{
		AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
	}

	protected static string LK(string key, params string[] args)
	{
		return SingletonData<Localization>.Instance.GetLocalizeStr(key, args);
	}
}
