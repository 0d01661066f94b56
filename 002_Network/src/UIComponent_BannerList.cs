/*
 * Holds the serialized banner entries that UIComponent_Banner loads as a resource.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIComponent_BannerList : MonoBehaviour 
{
	public int    rollingSecond = 3; 
	
	[SerializeField] public List<BannerInfo> bannerInfos = new List<BannerInfo>();
}
