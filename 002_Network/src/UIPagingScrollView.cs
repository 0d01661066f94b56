using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scroll view paged one child of its content at a time.
/// </summary>
public class UIPagingScrollView : MonoBehaviour
{
	public ScrollRect scrollRect;

	public int CurrentPage { get; private set; }

	public int PageCount { get; private set; }

	/// <summary>
	/// Counts the pages again and goes back to the first.
	/// </summary>
	public void ResetContents()
	{
		Transform content = (null != scrollRect && null != scrollRect.content) ? scrollRect.content : transform;
		PageCount = content.childCount;
		CurrentPage = 0;
		if (null != scrollRect)
		{
			scrollRect.horizontalNormalizedPosition = 0f;
		}
	}
}
