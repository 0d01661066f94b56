/*
 * Card slot used for crafting. Awake caches the rect, the frame around the count text and a small
 * star card built under starCardTrans. Init fills the count, card art and check mark, and the
 * select button reports the stored card UID to the callback given in Init. CreateComponent builds
 * inactive instances from a prefab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_CraftCardSlot : MonoBehaviour
{
	// link member. -----------------------------------------
	public Transform starCardTrans;
	public Text cardCountText;
	public GameObject checkObj;
	// ------------------------------------------------------
	RectTransform _rectTrans = null;
	GameObject _cardFrame = null;
	UIComponent_StarCard_S _starCard = null;
	// member.-----------------------------------------------
	System.Action<long> _eventSelectCard = null;
	long _cardUID = 0;

	#region UnityBase Function.

	void Awake()
	{
		_rectTrans = GetComponent<RectTransform>();
		if( null != cardCountText )
		{
			_cardFrame = cardCountText.transform.parent.gameObject;
		}
		AttachComponent();
	}

	#endregion

	/// <summary>
	/// The count is shown with an x prefix, so 3 becomes "x3". The callback is kept until Clear,
	/// which resets only the UID and the callback, not the shown count or art.
	/// </summary>
	public void Init( long _card_uid, int _card_id, int _count, bool _is_select, System.Action<long> _func )
	{
		_cardUID = _card_uid;
		_eventSelectCard = _func;

		if( null != cardCountText )
		{
			cardCountText.text = "x" + _count;
		}

		if( null != _starCard )
		{
			Helper_UI.SetActive( _starCard, true );
			_starCard.SetNotOwnedDeck_ForGacha( _card_id );
		}

		SetActiveCheck( _is_select );
	}

	public void SetActiveCheck( bool _is_active )
	{
		if( null != checkObj )
		{
			Helper_UI.SetActive( checkObj, _is_active );
		}
	}

	public void Clear()
	{
		_cardUID = 0;
		_eventSelectCard = null;
	}

	public void SetActiveFrame( bool _is_active )
	{
		if( null != _cardFrame )
		{
			Helper_UI.SetActive( _cardFrame, _is_active );
		}
	}

	// 위치 제공.
	public Vector3 GetTopPosition()
	{
		// Moves up from the pivot position by half the rect height multiplied by 0.01: a rect 200
		// high gives y + 1.0. GetBottomPosition mirrors this downward.
		Vector3 pos = transform.position;
		pos.y += _rectTrans.rect.height * 0.5f * 0.01f;
		return pos;
	}

	public Vector3 GetBottomPosition()
	{
		Vector3 pos = transform.position;
		pos.y -= _rectTrans.rect.height * 0.5f * 0.01f;
		return pos;
	}

	#region Event_Hanlder.

	public void OnBtnClick_Select() 
	{
		if( null != _eventSelectCard )
		{
			_eventSelectCard( _cardUID );
		}
	}

	#endregion

	#region Etc.

	void AttachComponent()
	{
		_starCard = UIComponent_StarCard_S.CreateComponent( starCardTrans );
	}

	#endregion

	#region static function.

	/// <summary>
	/// The clone is parented with worldPositionStays false, so its zero local position and copied
	/// scale hold under the parent. It starts inactive, so the caller must activate it.
	/// </summary>
	public static UIComponent_RelatedWorldTour_CraftCardSlot CreateComponent( Transform parent)
	{
		GameObject origin = UIUtility.CreateComponent_OutGame( "UIComponent_RelatedWorldTour_CraftCardSlot" );

		GameObject newObject = GameObject.Instantiate(origin) as GameObject;
		newObject.transform.localScale = origin.transform.localScale;
		newObject.transform.localPosition = Vector3.zero;
		newObject.transform.SetParent(parent, false);
		newObject.SetActive(false);

		return newObject.GetComponent<UIComponent_RelatedWorldTour_CraftCardSlot>();
	}

	#endregion
}
