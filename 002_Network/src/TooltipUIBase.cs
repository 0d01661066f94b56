using UnityEngine;
using DefineTooltip;

/// <summary>
/// The tooltip view shared by every tooltip target: it takes data of its own kind only, fills
/// itself from it and lays itself out before it shows.
/// </summary>
public abstract class TooltipUIBase : MonoBehaviour
{
	public Margin tooltipMargin;

	private TooltipType ViewType;

	protected TooltipUIBase(TooltipType _type)
	{
		ViewType = _type;
	}

	public RectTransform rectTransform
	{
		get { return transform as RectTransform; }
	}

	public bool isActive
	{
		get { return gameObject.activeSelf; }
	}

	private void Awake()
	{
		Initialize();
	}

	protected abstract void Initialize();

	protected abstract void Clear();

	protected abstract void SetData(TooltipDataBase _data);

	protected abstract void Align();

	/// <summary>
	/// Data of another kind is refused, and the view keeps what it showed.
	/// </summary>
	public bool InitData(TooltipDataBase _data)
	{
		if (null == _data || _data.tooltipType != ViewType)
		{
			return false;
		}

		Clear();
		SetData(_data);
		Align();
		return true;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		transform.SetAsLastSibling();
	}

	public void Hide()
	{
		Clear();
		gameObject.SetActive(false);
	}
}
