using UnityEngine;
using Client_GachaData;

/// <summary>
/// One opened gacha result. It opens with the kind's open clip (pressing then shows the result at
/// once) and settles into the kind's loop clip, after which a press moves to the next result.
/// </summary>
public class UIComponent_PopUp_Gacha : SubWindowBase
{
	private const string ANI_OPEN = "Gacha_{0}_Open";
	private const string ANI_LOOP = "Gacha_{0}_Loop";

	private UILinker Linker;
	private Animation Anim;
	private GachaData Data;

	public bool isStartAni { get; private set; }

	public void Init(GachaData _data, Animation _animation)
	{
		if (null == Linker)
		{
			Linker = GetComponent<UILinker>();
			Linker.LinkAllComponent();
		}
		Data = _data;
		Anim = _animation;
		isStartAni = true;

		Helper_Linker.ToggleLinkedObject(Linker, "Result", _data.gachaType.ToString());
		SetResultText(false);
		AnimationUtil.PlayAnimation(Anim, string.Format(ANI_OPEN, _data.gachaType), WrapMode.Once);
	}

	public bool IsPlayingAni(int _layer)
	{
		return null != Data && AnimationUtil.IsPlayingAnimation(Anim, string.Format(ANI_OPEN, Data.gachaType));
	}

	public void StartAniText()
	{
		SetResultText(true);
	}

	public void Loop_Animation()
	{
		isStartAni = false;
		if (null != Data)
			AnimationUtil.PlayAnimation(Anim, string.Format(ANI_LOOP, Data.gachaType), WrapMode.Loop);
	}

	/// <summary>
	/// Money results count from the amount before the gacha to the one after it.
	/// </summary>
	private void SetResultText(bool _is_done)
	{
		switch (Data.gachaType)
		{
		case GachaType.Gold:
		case GachaType.Character:
		case GachaType.Dice:
			Helper_Linker.SetMoney(Linker, "Gold_Money", _is_done ? Data.curGold : Data.prevGold);
			break;
		case GachaType.Dia:
			Helper_Linker.SetMoney(Linker, "Dia_Money", _is_done ? Data.curDia : Data.prevDia);
			break;
		case GachaType.StarCard:
			Helper_Linker.SetText(Linker, "Count_Text", "x" + Data.starcardCount);
			break;
		}
	}
}
