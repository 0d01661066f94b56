using UnityEngine;

/// <summary>
/// The marker over the square a move will end on.
/// </summary>
public class BlockCursor : MonoBehaviour
{
	public BlockBase Target { get; private set; }

	/// <summary>
	/// Starts inactive, and only ShowBlockCursor places and shows it. If the prefab path is
	/// missing, Resources.Load gives null and Instantiate throws.
	/// </summary>
	public static BlockCursor CreateBlockCursor(Transform parent)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>("Map/BlockCursor"));
		go.transform.SetParent(parent, false);
		go.SetActive(false);
		return go.GetComponent<BlockCursor>();
	}

	public void ShowBlockCursor(BlockBase block)
	{
		Target = block;
		transform.position = block.GetAttachPos(BlockBase.AttachPos.EFFECT).position;
		gameObject.SetActive(true);
	}

	public void HideBlockCursor()
	{
		Target = null;
		gameObject.SetActive(false);
	}
}
