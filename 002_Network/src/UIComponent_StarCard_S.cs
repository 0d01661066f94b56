/*
 * Renders a small star card that holds two alternative layouts, a normal card and a black card,
 * each filled in by its own nested data setter. Each public entry point gets a card record and a
 * grade from a different source: the lobby status, the game database, or a server record for
 * another user's deck. Each then passes them to SetupComponent, which shows one layout and hides
 * the other based on the card type. The chosen setter looks the card up again by ID and loads its
 * texts and sprites.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Singleton.Data;

public class UIComponent_StarCard_S : MonoBehaviour
{
	/// <summary>
	/// The owned and not-owned entry points set one of these two fields and zero the other before
	/// the lobby lookups, which receive both.
	/// </summary>
	protected int StarCardID;
	protected Int64 StarCardUID;

	private UIDataSetter_NormalCard DS_NormalCard = new UIDataSetter_NormalCard();
	private UIDataSetter_BlackCard  DS_BlackCard  = new UIDataSetter_BlackCard();

	/// <summary>
	/// Binds each setter to its child object by name; the Set methods below depend on this link, so
	/// they should run only after Awake.
	/// </summary>
	void Awake()
	{
		DS_NormalCard.LinkToGameObject(this.transform.FindChild("NormalCard").gameObject);
		DS_BlackCard.LinkToGameObject( this.transform.FindChild("BlackCard").gameObject);
	}

	// 소유 덱
	public void SetOwnedDeck(long starcardUID)
	{
		StarCardID = 0;
		StarCardUID = starcardUID;

		GDS_ClientDefine.GDS_StarCard starcardScript = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetDBStarCard(StarCardUID, StarCardID);
		GDE_StarCardGrade starcardGrade              = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetStarCardGrade(StarCardUID);

		if( null != starcardScript )
		{
			SetupComponent(starcardScript, starcardGrade, false);
		}
	}

	// 소유하지 않은 덱
	public void SetNotOwnedDeck(int starcardID)
	{
		StarCardUID = 0;
		StarCardID  = starcardID;

		GDS_ClientDefine.GDS_StarCard starcardScript = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetDBStarCard(StarCardUID, StarCardID);
		GDE_StarCardGrade starcardGrade              = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetStarCardGrade(StarCardUID);

		if( null != starcardScript )
		{
			SetupComponent(starcardScript, starcardGrade, false);
		}
	}

	// 소유하지 않은 덱 (가챠 결과창에서만 사용됨)
	public void SetNotOwnedDeck_ForGacha(int starcardID)
	{
		StarCardUID = 0;
		StarCardID  = starcardID;

		GDS_ClientDefine.GDS_StarCard starcardScript = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetDBStarCard(StarCardUID, StarCardID);
		GDE_StarCardGrade starcardGrade              = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetStarCardGrade(StarCardUID);

		if( null != starcardScript )
		{
			// This is the only call that passes true, which makes the normal layout use the plain
			// frame with no frame effect.
			SetupComponent(starcardScript, starcardGrade, true);
		}
	}

	// 소유하지 않은 덱 (픽쳐만들기 툴에서만 사용)
	public void SetNotOwnedDeck_ForPictureTool(int starcardID, GDE_StarCardGrade starcardGrade)
	{
		StarCardUID   = 0;
		StarCardID    = starcardID;

		// The picture tool reads the card straight from the game database and takes the grade from
		// its caller instead of the lobby status.
		GDS_ClientDefine.GDS_StarCard starcardScript = common.util.singleton<common.GameDB>.instance.FindStarCard(StarCardID);

		if( null != starcardScript )
		{
			SetupComponent(starcardScript, starcardGrade, false);
		}
	}

	// 다른 유저 덱정보 보기 용도
	public void SetOtherOwnedDeck(common.dto.web.STARCARD starcard)
	{
		if( null == starcard )
		{
			Debug.LogError("UIComponent_StarCard_S::SetOtherOwnedDeck() STARCARD is null.");
			return;
		}

		StarCardID = starcard.STARCARD_ID;

		GDS_ClientDefine.GDS_StarCard starcardScript = common.util.singleton<common.GameDB>.instance.FindStarCard(StarCardID);
		GDE_StarCardGrade starcardGrade              = (GDE_StarCardGrade)starcard.GRADE;

		// A card ID unknown to the game database yields null here, which SetupComponent logs and
		// ignores.
		SetupComponent(starcardScript, starcardGrade, false);
	}

	// 최종적으로 단 하나의 함수만 호출됨
	private void SetupComponent(GDS_ClientDefine.GDS_StarCard starcardScript, GDE_StarCardGrade starcardGrade, bool isForGacha)
	{
		if( null == starcardScript )
		{
			Debug.LogError("UIComponent_StarCard_S::SetupComponent() GDS_StarCard is null.");
			return;
		}

		// Black cards use the black layout and every other card type uses the normal one; the
		// gacha flag reaches only the normal layout.
		if (starcardScript.CardType == GDE_StarCardType.StarCardType_Black)
		{
			Helper_UI.SetActive(DS_BlackCard.goTarget,  true);
			Helper_UI.SetActive(DS_NormalCard.goTarget, false);

			DS_BlackCard.SetData(starcardScript.ID, starcardGrade);
		}
		else
		{
			Helper_UI.SetActive(DS_BlackCard.goTarget,  false);
			Helper_UI.SetActive(DS_NormalCard.goTarget, true);

			DS_NormalCard.SetData(starcardScript.ID, starcardGrade, isForGacha);
		}
	}

	/// <summary>
	/// Passing false to SetParent keeps the copied scale and zero local position relative to the
	/// new parent. The instance is returned inactive, so the caller must activate it.
	/// </summary>
	public static UIComponent_StarCard_S CreateComponent(Transform parent)
	{
		GameObject resObj = UIUtility.CreateComponent_OutGame("UIComponent_StarCard_S");
		GameObject inst   = GameObject.Instantiate(resObj) as GameObject;

		inst.transform.localScale    = resObj.transform.localScale;
		inst.transform.localPosition = Vector3.zero;
		inst.transform.SetParent(parent, false);

		inst.SetActive(false);
		
		return inst.GetComponent<UIComponent_StarCard_S>();
	}

	private class UIDataSetter_NormalCard : UIDataSetter
	{
		public void SetData(long starcardID, GDE_StarCardGrade starcardGrade, bool isForGacha)
		{
			// The ID arrives as a long and is narrowed to int for the lookup; an unknown ID leaves
			// the layout untouched.
			GDS_ClientDefine.GDS_StarCard starcardScript = common.util.singleton<common.GameDB>.instance.FindStarCard((int)starcardID);

			if( null != starcardScript )
			{
				string name        = UIUtility.GetStarCard_Name_LK(starcardScript.Name);
				Sprite picPath     = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_DECK_PIC, starcardScript.ImgName + "_S");

				Helper_Linker.SetText( CompLinker, "Name_Text",    name);
				Helper_Linker.SetSprite(CompLinker, "Picture_Image", picPath);

				// Gacha results get a fixed frame with the effect hidden. Otherwise the frame
				// depends on card type and grade, and the effect is shown and switched by the
				// grade tag.
				if (isForGacha)
				{
					Sprite frame = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_DECK, "StarCardFrame_None");
					Helper_Linker.SetSprite(CompLinker, "Frame_Image", frame);
					Helper_Linker.SetActiveLinkedGO(CompLinker, "FrameEffect", false);
				}
				else
				{
					string  frameEffectTag = GetFrameEffectTag(starcardGrade);
					Sprite  frame          = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_DECK, UIUtility.GetStarCard_SmallFrame_SP(starcardScript.CardType, starcardGrade));
					Helper_Linker.SetSprite(CompLinker, "Frame_Image", frame);
					Helper_Linker.SetActiveLinkedGO( CompLinker, "FrameEffect", true);
					Helper_Linker.ToggleLinkedObject(CompLinker, "FrameEffect", frameEffectTag);
				}
			}
		}

		/// <summary>
		/// Maps grades in pairs to a tag: 1_B and 2_S give C, 3_B and 4_S give B, and 5_B and 6_S
		/// give A. 7_S alone gives S, and any other value gives an empty string.
		/// </summary>
		private string GetFrameEffectTag(GDE_StarCardGrade starcardGrade)
		{
			switch(starcardGrade)
			{
				case GDE_StarCardGrade.StarCardGrade_1_B: case GDE_StarCardGrade.StarCardGrade_2_S: return "C";
				case GDE_StarCardGrade.StarCardGrade_3_B: case GDE_StarCardGrade.StarCardGrade_4_S: return "B";
				case GDE_StarCardGrade.StarCardGrade_5_B: case GDE_StarCardGrade.StarCardGrade_6_S: return "A";
				case GDE_StarCardGrade.StarCardGrade_7_S: return "S";
				default:                                                                            return string.Empty;
			}
		}
	}

	/// <summary>
	/// Needs both the card and its UI skill record; if either lookup fails it returns before
	/// touching anything, so the previous contents stay.
	/// </summary>
	private class UIDataSetter_BlackCard : UIDataSetter
	{
		public void SetData(int starcardID, GDE_StarCardGrade starcardGrade)
		{
			GDS_ClientDefine.GDS_StarCard starcardScript      = common.util.singleton<common.GameDB>.instance.FindStarCard(starcardID);

			if( null == starcardScript )
			{
				return;
			}

			GDS_ClientDefine.GDS_StarCardSkill starcardSkill  =  common.util.singleton<common.GameDB>.instance.FindStarCardSkill_UIMain(starcardScript.SkillID);

			if( null == starcardSkill )
			{
				return;
			}
			
			string name        = UIUtility.GetStarCard_Name_LK( starcardScript.Name);
			string title       = UIUtility.GetStarCard_Title_LK(starcardScript.Title);
			string framePath   = UIUtility.GetStarCard_SmallFrame_SP(starcardScript.CardType, starcardGrade);
			
			Helper_Linker.SetText(CompLinker, "Name_Text",  name);
			Helper_Linker.SetText(CompLinker, "Title_Text", title);
			
			Sprite frame = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_DECK,     framePath);
			Sprite pic   = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_DECK_PIC, starcardScript.ImgName + "_S");
			
			Helper_Linker.SetSprite(CompLinker, "Frame_Image",   frame);
			Helper_Linker.SetSprite(CompLinker, "Picture_Image", pic);
			
			SetStarMark(starcardGrade);
		}

		/// <summary>
		/// Walks each integer value from StarCardGrade_2_S to StarCardGrade_7_S inclusive. It shows
		/// the object named Star_0 followed by that value minus one when the value is at most the
		/// given grade, so more stars appear as the grade rises; a grade below StarCardGrade_2_S
		/// hides all of them.
		/// </summary>
		public void SetStarMark(GDE_StarCardGrade grade)
		{
			for(GDE_StarCardGrade i = GDE_StarCardGrade.StarCardGrade_2_S; i <= GDE_StarCardGrade.StarCardGrade_7_S; ++i) {
				//                                                                                                                          2, 3, 4, 5, 6, 7
				Helper_Linker.SetActiveLinkedGO(CompLinker, string.Format("Star_0{0}", (int)i - 1), (int)i <= (int)grade);
			}
		}
	}
}
