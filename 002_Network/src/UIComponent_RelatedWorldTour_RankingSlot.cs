/*
 * Fills one ranking list row from a server ranking entry: rank, nickname, formatted score, country
 * flag, grade icon and rank change. The change arrows appear only outside the Friend category. The
 * row's itemID is set to the account ID.
 */
using UnityEngine.UI;
using GDE_ClientDefine;
using GDS_ClientDefine;

public class UIComponent_RelatedWorldTour_RankingSlot : ScrollListItem 
{
	public UnityEngine.GameObject upObj;
	public UnityEngine.GameObject downObj;
	public Text polyText;

	public void Init( Client_RankingData.RankingCategoryType _category_type, common.dto.ranking_user _data )
	{
		itemID = _data.account_uid;
		
		// Both arrows start hidden, so a change of 0 and the Friend category show neither.
		Helper_UI.SetActive(upObj, false);
		Helper_UI.SetActive(downObj, false);

		if (_category_type != Client_RankingData.RankingCategoryType.Friend)
		{		
			if (0 < _data.fluctuation)
			{
				Helper_UI.SetActive(upObj, true);
				Helper_Linker.SetText(this, "Ranking_Up_Num_Text", _data.fluctuation.ToString());
			}
			else if (_data.fluctuation < 0)
			{
				Helper_UI.SetActive(downObj, true);
				// Down shows the size of the drop. A change of -3 shows the down arrow with "3".
				Helper_Linker.SetText(this, "Ranking_Down_Num_Text", UnityEngine.Mathf.Abs(_data.fluctuation).ToString());
			}
		}

		// A rank of 0 or less shows "-" instead of a localized rank.
		string slotIndex = 0 < _data.rank ? Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_RANKING_RANK", _data.rank.ToString()) : "-";
		Helper_Linker.SetText(this, "Ranking_Num_Text", slotIndex);
		Helper_Linker.SetText(this, "Ranking_Name_Text", _data.nickname);

		if( null != polyText )
		{
			polyText.text = UIUtility.Util_MakeMoneyString_Simple(_data.score);
		}
	// Country
		GDS_ClientDefine.GDS_Country CountryInfo 	= common.util.singleton<common.GameDB>.instance.FindCountry((int)_data.mcc);
		if( CountryInfo != null )
		{   
			Helper_UI.SetActive((MaskableGraphic)Helper_Linker.GetImage(this, "National_Flag_Image"), true);			
			Helper_Linker.SetSprite(this, "National_Flag_Image", ResourceMgr.Instance.Load<UnityEngine.Sprite>(ResourceMgr.ResType.UI_ATLAS_FLAGS, CountryInfo.FlagImage));
		} else {
			Helper_UI.SetActive((MaskableGraphic)Helper_Linker.GetImage(this, "National_Flag_Image"), false);
		}
	
		// User Grade
		GDS_ClientDefine.GDS_UserGrade GradeInfo = common.util.singleton<common.GameDB>.instance.FindUserGrase(_data.poly);
		if( GradeInfo != null )
		{   
			Helper_Linker.SetSprite(this, "Grade_Image", UIUtility.LoadSprite_UserGrade(GradeInfo.UserGrade));
		}
	}
}
