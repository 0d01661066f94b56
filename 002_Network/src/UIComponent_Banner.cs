/*
 * Cycles a banner image every few seconds through banners loaded once in Awake, and opens the
 * current banner's URL when clicked. Awake keeps the image's starting sprite as a fallback. It
 * then builds runtimeInfos from the "EventBannerList" resource, skipping inactive entries, entries
 * without image name or URL, and entries whose sprite fails to load. Enabling restarts the rolling
 * coroutine from index 0; disabling stops it. Out-of-range indexes give no URL and the fallback
 * sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_Banner : MonoBehaviour
{
	public UnityEngine.UI.Image     imgBanner;

	/// <summary>
	/// Sprite the image had before any banner was set; returned by GetBannerSprite for indexes with
	/// no entry.
	/// </summary>
	private Sprite      defSprite;
	private bool        initialized   = false;
	private IEnumerator _rollingProcess;

	public int               changeSecond = 3;
	private List<RuntimeBannerInfo> runtimeInfos = new List<RuntimeBannerInfo>();

	/// <summary>
	/// Starts at -1 so the first DoNextImage step moves it to 0.
	/// </summary>
	private int _curBannerIndex         = -1;
	/// <summary>
	/// Fixed delay between banner changes used by IEnumRollingBanner.
	/// </summary>
	private float _bannerRollingSeconds = 3.0f;

	void Awake()
	{
		if (null != imgBanner)
		{
			defSprite = imgBanner.sprite;
		}
		
		InitializeRuntimeInfos();
	}
	
	void OnDestroy()
	{
		initialized = false;
	}
	
	void OnEnable()
	{		
		_curBannerIndex = -1;
		// The null check keeps a second coroutine from starting. OnDisable clears the field so the
		// next enable starts a fresh one.
		if (_rollingProcess == null)
		{
			_rollingProcess = IEnumRollingBanner();
			StartCoroutine(_rollingProcess);
		}
	}
	
	void OnDisable()
	{
		if (_rollingProcess != null)
		{
			StopCoroutine(_rollingProcess);
			_rollingProcess = null;
		}
	}

	public void OnBtnClick_Banner()
	{
		Debug.Log("OnBtnClick_Banner()");
		ShowURL(_curBannerIndex);
	}
	
	IEnumerator IEnumRollingBanner()
	{
		WaitForSeconds delay = new WaitForSeconds(_bannerRollingSeconds);
		while (true)
		{
			// Runs before the first wait, so banner 0 is shown as soon as the coroutine starts.
			DoNextImage();
			yield return delay;
		}
	}
	
	public void DoNextImage() 
	{
		_curBannerIndex++;
		int runtimeInfoCount = runtimeInfos.Count;
		// Wraps to the first banner. With 3 banners, index 2 goes to 0.
		if(_curBannerIndex >= runtimeInfoCount)
		{
			_curBannerIndex = 0;
		}

		// With no banners the image keeps whatever sprite it had.
		if( runtimeInfoCount > 0 )
		{
			SetImage(_curBannerIndex);
		}
	}
	
	public void SetImage(int _index)
	{
		Helper_UI.SetSprite(imgBanner, GetBannerSprite(_index));
	}
	
	public void ShowURL(int _index)
	{
		string url = GetBannerURL(_index);
		
		if( string.IsNullOrEmpty(url) )
			return;
		
		Application.OpenURL(url);
	}
	
	private string GetBannerURL(int _index)
	{
		RuntimeBannerInfo runtimeInfo = GetInfo(_index);
		if( null != runtimeInfo )
		{
			// Entries reach runtimeInfos only with a non-empty URL, so a valid index always yields
			// one.
			return runtimeInfo.bannerInfo.url;
		}
		
		return string.Empty;
	}
	
	private Sprite GetBannerSprite(int _index)
	{
		RuntimeBannerInfo runtimeInfo = GetInfo(_index);
		if( null != runtimeInfo )
		{
			return runtimeInfo.sprite;
		}
		
		return defSprite;
	}
	
	RuntimeBannerInfo GetInfo(int _index)
	{
		if( null == runtimeInfos )
			return null;
		
		if (_index < 0)
		{
			return null;
		}
		
		if (_index >= runtimeInfos.Count)
		{
			return null;
		}
		
		return runtimeInfos[_index];
	}
	
	private void InitializeRuntimeInfos()
	{
		runtimeInfos.Clear();
		
		UIComponent_BannerList bannerList = Singleton.Data.SingletonData<ResourceMgr>.Instance.LoadComponent<UIComponent_BannerList>(ResourceMgr.ResType.BANNER_IMAGES, "EventBannerList");
		if (null == bannerList)
		{
			return;
		}
		
		List<BannerInfo> lstBannerInfos = bannerList.bannerInfos;
		if (null == lstBannerInfos)
		{
			return;
		}
		
		int bannerInfoCount = lstBannerInfos.Count;
		for (int i = 0; i < bannerInfoCount; i++)
		{
			BannerInfo info = lstBannerInfos[i];
			if (false == info.activated)
			{
				continue;
			}
			
			if (string.IsNullOrEmpty(info.imageName))
			{
				continue;
			}
			
			if (string.IsNullOrEmpty(info.url))
			{
				continue;
			}
			
			Sprite sp = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.BANNER_IMAGES, info.imageName);
			if (null == sp)
			{
				continue;
			}
			
			runtimeInfos.Add(new RuntimeBannerInfo(info, sp));
		}
	}
	
	
	private class RuntimeBannerInfo
	{
		public RuntimeBannerInfo(BannerInfo _info, Sprite _sp)
		{
			bannerInfo = _info;
			sprite = _sp;
		}
		
		public BannerInfo bannerInfo { get; private set; }
		public Sprite sprite { get; private set; }
	}
	
}

[System.Serializable]
public class BannerInfo
{
	public bool activated;
	public string imageName;
	public string url;
}
