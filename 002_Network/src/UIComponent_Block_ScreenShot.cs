using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A picture of one square of the board, taken from the map as it looks now.
/// </summary>
public class UIComponent_Block_ScreenShot : MonoBehaviour
{
	public RawImage Picture;

	public int BlockID { get; private set; }

	public static UIComponent_Block_ScreenShot CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_Block_ScreenShot"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_Block_ScreenShot>();
	}

	public void SetBlock(int BlockID)
	{
		this.BlockID = BlockID;
		AbstractGlobalInstance<GameMapManager>.Get().AddBlockID(BlockID, OnPicture);
	}

	void OnPicture(Texture texture)
	{
		if (Picture != null)
			Picture.texture = texture;
	}
}
