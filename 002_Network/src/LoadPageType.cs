/*
 * Serializable loading page styles, with None as the zero and default value.
 */
using System;

[Serializable]
public enum LoadPageType
{
	None,
	LoadPage_Normal,
	LoadPage_Fade,
	LoadPage_GameTipImg
}
