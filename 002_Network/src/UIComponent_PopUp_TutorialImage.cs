/*
 * On enable, picks the tutorial sprite whose array position matches the current language enum's
 * integer value. An index outside the array leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_TutorialImage : MonoBehaviour
{
	public Image tutorialImage;
	public Sprite[] spriteArray;

	void OnEnable()
	{
		if(null != tutorialImage)
		{
			int index = (int)Singleton.Data.SingletonData<Localization>.Instance.CurrentLang;
			index = index < 0 ? 0 : index;

			if(0 <= index && index < spriteArray.Length)
			{
				tutorialImage.sprite = spriteArray[index];
			}
		}
	}
}
