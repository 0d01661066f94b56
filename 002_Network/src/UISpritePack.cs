/*
 * Looks up sprites by name through a dictionary built lazily from the sprites list on the first
 * GetSprite call; once built, later changes to the list are not picked up.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISpritePack : MonoBehaviour
{
	public List<Sprite> sprites;

	Dictionary<string, Sprite> spriteMap;

	void Awake()
	{

	}

	void Init()
	{
		if (sprites != null && sprites.Count > 0)
		{
			spriteMap = new Dictionary<string, Sprite>();
			for (int i = 0; i < sprites.Count; ++i)
			{
				// Null entries are skipped; two sprites with the same name make Add throw.
				if (sprites[i] != null)
					spriteMap.Add(sprites[i].name, sprites[i]);
			}
		}
	}

	public Sprite GetSprite(string spriteName)
	{
		if (string.IsNullOrEmpty(spriteName))
			return null;

		if (spriteMap == null)
			Init();

		Sprite sprite = null;
		if (spriteMap != null && spriteMap.Count > 0)
			spriteMap.TryGetValue(spriteName, out sprite);

		if (null == sprite)
		{
			common.log.debug("UISpritePack:GetSprite - not in spritePack(" + this.name + ") spriteName : " + spriteName);
		}

		return sprite;
	}

	public Sprite GetSpriteByIndex(int index)
	{
		// Only the upper bound is checked, so a negative index throws.
		return (sprites != null && sprites.Count > index) ? sprites[index] : null;
	}

	public int GetTotalNum()
	{
		return (sprites != null) ? sprites.Count : 0;
	}
}
