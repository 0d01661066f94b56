using System;
using UnityEngine;

/// <summary>
/// An on/off switch of the option page: pressing it flips it and reports the new state; setting it
/// from code reports nothing.
/// </summary>
public class UIComponent_OnOffSwitch : UILinker
{
	public Action<bool> eventOnOffSwitch;

	public bool isCurSwitch { get; private set; }

	private void Awake()
	{
		LinkAllComponent();
	}

	public void SetSwitch(bool _is_on)
	{
		isCurSwitch = _is_on;
		Helper_Linker.ToggleLinkedObject(this, "Switch", _is_on ? "On" : "Off");
	}

	public void OnBtnClick_Switch()
	{
		SetSwitch(!isCurSwitch);
		if (null != eventOnOffSwitch)
			eventOnOffSwitch(isCurSwitch);
	}
}
