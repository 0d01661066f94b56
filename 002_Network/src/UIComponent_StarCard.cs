using UnityEngine;

/// <summary>
/// A star card's face in the game's windows: a player's card by its instance, or a card the
/// player does not own yet (a reward) by its data id and grade.
/// </summary>
public class UIComponent_StarCard : MonoBehaviour
{
	/// <summary>
	/// This is the fallback width when the rect has no positive width, for example before layout
	/// has run.
	/// </summary>
	public const float CARD_WIDTH = 220f;

	protected UILinker Linker;
	/// <summary>
	/// The value is 0 for a card shown by data ID only.
	/// </summary>
	long StarCardInstID;

	public int StarCardID { get; private set; }
	public GDE_StarCardGrade Grade { get; private set; }

	public CanvasGroup SelfCG
	{
		// GetComponent runs on every read and gives null when there is no CanvasGroup.
		get { return GetComponent<CanvasGroup>(); }
	}

	public static UIComponent_StarCard CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_StarCard"));
		go.transform.SetParent(parent, false);
		UIComponent_StarCard card = go.GetComponent<UIComponent_StarCard>();
		card.Linker = go.GetComponent<UILinker>();
		card.Linker.LinkAllComponent();
		return card;
	}

	public void SetOwnedStarCard(long UserID, long StarCardInstID)
	{
		// The instance ID is stored even if the player or card is not found. In that case,
		// StarCardID and Grade keep their old values.
		this.StarCardInstID = StarCardInstID;
		GamePlayer owner = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(UserID);
		common.dto.game.star_card card = (owner == null) ? null : owner.GetStarCard(StarCardInstID);
		if (card != null)
			SetCard(card.id_db, card.grade);
	}

	public void SetNotOwnedStarCard_ForReward(int StarCardID, GDE_StarCardGrade grade)
	{
		StarCardInstID = 0;
		SetCard(StarCardID, grade);
	}

	void SetCard(int id, GDE_StarCardGrade grade)
	{
		StarCardID = id;
		Grade = grade;
		GDS_ClientDefine.GDS_StarCard db = common.util.singleton<common.GameDB>.instance.FindStarCard(id);
		// Without a data row or Linker, the ID and grade are still recorded, but the face is not
		// redrawn.
		if (db == null || Linker == null)
			return;
		Linker.SetText("Name_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(db.Name));
		Linker.SetSprite("Card_Img", Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD, db.ImgName));
	}

	public long GetStarCardInstID()
	{
		return StarCardInstID;
	}

	public float GetCardWidth()
	{
		RectTransform rt = transform as RectTransform;
		return (rt != null && rt.rect.width > 0f) ? rt.rect.width : CARD_WIDTH;
	}
}
