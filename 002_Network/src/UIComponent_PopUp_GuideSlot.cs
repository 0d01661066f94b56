/*
 * Shows one guide page in a scroll list. A RANDOM_CARD guide shows only a card image, and any
 * other guide shows an image plus a localized description. The image name gets "_EN" appended
 * unless the current language is Korean.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_GuideSlot : ScrollListItem
{
	const string GUIDE_PATH_EN = "_EN";
	
	public Image randomCardImage;
	public Image guidImage;
	public Text	 descText;

	public void Init(GDS_ClientDefine.GDS_Guide _guide)
	{
		if(_guide == null) { return; }

		bool is_card = (GDEGuideTypeKeys.GuideType__RANDOM_CARD == _guide.GuideType);

		// Switches between the two layouts before filling either of them.
		SetActive(is_card);

		if(is_card)
		{
			if(null != randomCardImage)
			{
				randomCardImage.sprite = LoadSprite_Guide(_guide.IMG_Path);
			}
		}
		else
		{
			if(null != guidImage)
			{
				guidImage.sprite = LoadSprite_Guide(_guide.IMG_Path);
			}

			if(null != descText)
			{
				descText.text = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_guide.Localizestr);
			}
		}
	}

	void SetActive(bool _is_card)
	{
		if(null != guidImage)
		{
			// Toggles the parent container of guidImage rather than the image itself.
			Helper_UI.SetActive(guidImage.transform.parent, !_is_card);
		}
			
		Helper_UI.SetActive(randomCardImage, _is_card);
	}

	Sprite LoadSprite_Guide(string _img_path)
	{
		// For any non-Korean language, a path P is loaded as P + "_EN" from the guide atlas.
		string img_path = (Language.KOREAN == Singleton.Data.SingletonData<Localization>.Instance.CurrentLang) ? _img_path : _img_path + GUIDE_PATH_EN;
		return Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_GUIDE, img_path);
	}
}
