using UnityEngine;

/// <summary>
/// Fills one part of a window: linked to that part's object, it reaches the part's texts and images
/// through the object's linker.
/// </summary>
public class UIDataSetter
{
	public GameObject goTarget;

	protected UILinker CompLinker;

	public virtual void LinkToGameObject(GameObject goTarget)
	{
		this.goTarget = goTarget;
		CompLinker = goTarget.GetComponent<UILinker>();
		if (null != CompLinker)
		{
			CompLinker.LinkAllComponent();
		}
	}
}
