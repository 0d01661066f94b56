/*
 * Pools reusable chat elements by element type, and defines the abstract element that pooled UI
 * and chat data share. Load and Unload both switch on ChatElementType, and Unload casts to the
 * concrete class that type maps to. Release returns an element to its pool. Clone asks the
 * subclass for a copy and then carries over the applied color.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using common;
using Network.Game;
using common.net.msg.game;

#region OBJECT POOL
// ChatElementType에 정의된 순서대로 ChatElement 객체를 만들어준다.
public class ChatElementPool
{
	public static SelfPoolClass<ChatElement_String> poolString = new SelfPoolClass<ChatElement_String>();
	public static SelfPoolClass<ChatElement_User> poolUser = new SelfPoolClass<ChatElement_User>();
	public static SelfPoolClass<ChatElement_Guild> poolGuild = new SelfPoolClass<ChatElement_Guild>();
	private static Dictionary<ChatElementType, SelfPoolClass<ChatElement_Guild>> poolChatElements = new Dictionary<ChatElementType, SelfPoolClass<ChatElement_Guild>>();

	public static ChatElement Load(ChatElementType _type)
	{
		switch (_type)
		{
			// Each supported type has its own pool; any other type yields null.
			case ChatElementType.String: 
				return poolString.Load();

			case ChatElementType.User:
				return poolUser.Load();

			case ChatElementType.Guild:
				return poolGuild.Load();
		}

		return null;
	}

	public static void Unload(ChatElement _data)
	{
		if (null != _data)
		{
			// The cast depends on elementType matching the element's real class.
			switch (_data.elementType)
			{
				case ChatElementType.String:
					poolString.Unload((ChatElement_String)_data);
					break;

				case ChatElementType.User:
					poolUser.Unload((ChatElement_User)_data);
					break;

				case ChatElementType.Guild:
					poolGuild.Unload((ChatElement_Guild)_data);
					break;
			}
		}
	}
}
#endregion

/// <summary>
/// The element type is fixed at construction; the color is set by ChatData.ApplyColor or copied by
/// Clone.
/// </summary>
public abstract class ChatElement
{
	public ChatElementType elementType {get;private set;}
	public Color elementColor {get;private set;}
	public abstract string GetString();
	public abstract string GetLocalizeString();
	public abstract Color GetDefaultColor();

	public bool IsGuildOpponent { get; private set;}
	public bool IsGuildEventMsg { get;private set;}

	public ChatElement(ChatElementType _element_type)
	{
		elementType = _element_type;
	}

	public void Release()
	{
		ChatElementPool.Unload(this);
	}

	protected abstract ChatElement MakeClone();
	/// <summary> element clone </summary>
	public ChatElement Clone()
	{
		ChatElement clone_element = MakeClone();
		if (null != clone_element)
		{
			// The color is copied after MakeClone, so subclasses do not have to carry it
			// themselves.
			clone_element.elementColor = this.elementColor;
		}
		return clone_element;
	}

	public void SetColor(Color _color)
	{
		elementColor = _color;
	}

	public void SetUserOpponent(bool _isOpponent)
	{
		IsGuildOpponent = _isOpponent;
	}

	public void SetUserGuildEventMsg(bool _isGuildUser)
	{
		IsGuildEventMsg = _isGuildUser;
	}
}
