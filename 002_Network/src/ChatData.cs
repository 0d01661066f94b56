/*
 * Keeps one chat message as a pooled, ordered list of elements tagged with a chat type. Instances
 * come from ChatDataPool through Make or Clone and go back through Release. Each element is
 * colored according to the message's chat type when it is added. The type must be set before any
 * element is added, because the color is chosen from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Network.Game;
using common.net.msg.game;
using static common.net.msg.game.c2cm;

public class ChatData
{
	/// <summary> 마지막 chattext msg </summary>
	public Text chatText = null;
	/// <summary> height of chat element </summary>
	public float TotalHeight = 0;
	/// <summary> chat element </summary>
	public List<ChatElement> elementList = new List<ChatElement>();
	/// <summary> chat type </summary>
	public chat_data_type.id chatType { get; private set; }

	/// <summary> Initialize </summary>
	public static ChatData Make(chat_data_type.id _chat_type)
	{
		// Make may return null if the pool yields nothing, so callers check the result before
		// adding elements.
		ChatData chat_data = ChatDataPool.Load();
		if (null != chat_data)
		{
			chat_data.Init(_chat_type);
		}

		return chat_data;
	}
	private void Init(chat_data_type.id _type)
	{
		chatType = _type;
	}

	/// <summary>
	/// Every element is returned to its own pool before this object goes back to ChatDataPool; the
	/// type is reset to NULL afterwards.
	/// </summary>
	public void Release()
	{
		ClearElement();
		ChatDataPool.Unload(this);

		chatType = chat_data_type.id.NULL;
	}

	#region Element
	public void AddElement_User(long _serial_id, string _nick_name)
	{
		ChatElement_User element = ChatElement_User.MakeElement(_serial_id, _nick_name, true);
		PushElement(element);
	}

	public void AddElement_String(string _msg)
	{
		ChatElement_String element = ChatElement_String.MakeElement(_msg);
		PushElement(element);
	}

	public void ClearElement()
	{
		if (null != elementList)
		{
			// Releasing an element does not remove it from the list, so iterating by index and
			// clearing once at the end is enough.
			for (int i = 0, size = elementList.Count; i < size; ++i)
			{
				elementList[i].Release();
			}

			elementList.Clear();
		}
	}
	#endregion

	public ChatData Clone()
	{
		// Cloning copies the type directly rather than through Init. It clones each element in
		// order, and ChatElement.Clone keeps the color already applied, so ApplyColor is not run
		// again.
		ChatData chat_data = ChatDataPool.Load();
		if (null != chat_data)
		{
			chat_data.chatType = this.chatType;
			for (int i = 0, size = this.elementList.Count; i < size; ++i)
			{
				ChatElement element = this.elementList[i].Clone();
				chat_data.elementList.Add(element);
			}
		}

		return chat_data;
	}

	private void PushElement(ChatElement _element)
	{
		if (null != _element)
		{
			// The color is applied before the element is stored, so every listed element already
			// carries its final color.
			this.ApplyColor(_element);
			this.elementList.Add(_element);
			return;
		}

		if (Debug.isDebugBuild)
		{
			Debug.LogError("invalid chatElement");
		}
	}

	private void ApplyColor(ChatElement _element)
	{
		// In GUILD messages the user element gets the guild-user color and every other element
		// gets the plain guild color. SYSTEM and NOTICE use one fixed color each. Any other type
		// falls back to the element's own default color.
		switch (this.chatType)
		{
			case chat_data_type.id.GUILD:
			{
				Color color = Color.clear;
				switch (_element.elementType)
				{
					case ChatElementType.User:
						color = DefChatColor.DEF_COLOR_GUILD_USER;
						break;

					default:
						color = DefChatColor.DEF_COLOR_GUILD;
						break;
				}

				_element.SetColor(color);
			}
			break;

			case chat_data_type.id.SYSTEM:
			{
				_element.SetColor(DefChatColor.DEF_COLOR_SYSTEM);
			}
			break;

			case chat_data_type.id.NOTICE:
			{
				_element.SetColor(DefChatColor.DEF_COLOR_NOTICE);
			}
			break;

			default:
			{
				_element.SetColor(_element.GetDefaultColor());
			}
			break;
		}
	}
}
