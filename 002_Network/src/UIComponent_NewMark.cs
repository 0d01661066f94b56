using UnityEngine;

/// <summary>
/// The "new" mark on a lobby button; with a count it also writes the count on the owner's text.
/// </summary>
public class UIComponent_NewMark : MonoBehaviour
{
	public void Init(bool _is_new)
	{
		gameObject.SetActive(_is_new);
	}

	public void Init(UILinker _linker, int _count, string _count_text_name)
	{
		Init(0 < _count);
		Helper_Linker.SetText(_linker, _count_text_name, _count.ToString());
	}
}
