using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using common.net.msg.game;
using Singleton.Component;

#region Elements
public class ChatElement_String : ChatElement
{
	public string message { get; private set; }

	public ChatElement_String() : base(ChatElementType.String) { }

	public static ChatElement_String MakeElement(string _msg)
	{
		// Every property is set on each load, so nothing from an earlier use of a pooled element
		// survives.
		ChatElement_String element = ChatElementPool.poolString.Load();
		element.message = _msg ?? string.Empty;
		return element;
	}

	public override string GetString() { return message; }
	public override string GetLocalizeString() { return message; }
	public override Color GetDefaultColor() { return DefChatColor.DEF_COLOR_NORMAL; }
	protected override ChatElement MakeClone() { return MakeElement(message); }
}

public class ChatElement_User : ChatElement
{
	public long serialID { get; private set; }
	public string nickName { get; private set; }
	/// <summary> The name is followed by ": " when the line's text comes after it. </summary>
	public bool withSeparator { get; private set; }

	public ChatElement_User() : base(ChatElementType.User) { }

	public static ChatElement_User MakeElement(long _serial_id, string _nick_name, bool _with_separator)
	{
		ChatElement_User element = ChatElementPool.poolUser.Load();
		element.serialID = _serial_id;
		element.nickName = _nick_name ?? string.Empty;
		element.withSeparator = _with_separator;
		return element;
	}

	/// <summary>
	/// With the separator, "abc" becomes "abc : ".
	/// </summary>
	public override string GetString() { return withSeparator ? nickName + " : " : nickName; }
	public override string GetLocalizeString() { return GetString(); }
	public override Color GetDefaultColor() { return DefChatColor.DEF_COLOR_USER; }
	protected override ChatElement MakeClone() { return MakeElement(serialID, nickName, withSeparator); }
}

/// <summary> A club's name, written in brackets before a club member's line. </summary>
public class ChatElement_Guild : ChatElement
{
	public string guildName { get; private set; }

	public ChatElement_Guild() : base(ChatElementType.Guild) { }

	public static ChatElement_Guild MakeElement(string _guild_name)
	{
		ChatElement_Guild element = ChatElementPool.poolGuild.Load();
		element.guildName = _guild_name ?? string.Empty;
		return element;
	}

	/// <summary>
	/// The trailing space keeps the next element from touching the bracket.
	/// </summary>
	public override string GetString() { return "[" + guildName + "] "; }
	public override string GetLocalizeString() { return GetString(); }
	public override Color GetDefaultColor() { return DefChatColor.DEF_COLOR_GUILD; }
	protected override ChatElement MakeClone() { return MakeElement(guildName); }
}

public static class DefChatColor
{
	public static readonly Color DEF_COLOR_NORMAL = Color.white;
	public static readonly Color DEF_COLOR_USER = UIUtility.HexToColor("9BD2FF");
	public static readonly Color DEF_COLOR_GUILD = UIUtility.HexToColor("8CF08C");
	public static readonly Color DEF_COLOR_GUILD_USER = UIUtility.HexToColor("D2FFB4");
	public static readonly Color DEF_COLOR_SYSTEM = UIUtility.HexToColor("FFDC64");
	public static readonly Color DEF_COLOR_NOTICE = UIUtility.HexToColor("FF8C5A");
}
#endregion

#region Pools and rules
public static class ChatDataPool
{
	private static readonly SelfPoolClass<ChatData> pool = new SelfPoolClass<ChatData>();

	public static ChatData Load() { return pool.Load(); }
	public static void Unload(ChatData _data) { pool.Unload(_data); }
}

/// <summary> Channels are numbered from 1 to the server's channel count. </summary>
public static class ChatChannelData
{
	public static int MIN_CHANNEL { get; private set; }
	public static int MAX_CHANNEL { get; private set; }

	public static void Init()
	{
		// Both stay 0 until Init runs.
		MIN_CHANNEL = 1;
		MAX_CHANNEL = 10;
	}
}

/// <summary> Nicknames whose lines the player chose to hide (from the profile popup), kept for the session. </summary>
public static class ChatExcludeUserList
{
	/// <summary>
	/// The default string comparer is ordinal, so names that differ only in case are separate
	/// entries.
	/// </summary>
	private static readonly HashSet<string> nickNames = new HashSet<string>();

	public static void Init() { nickNames.Clear(); }
	public static void ClearExcludeList() { nickNames.Clear(); }
	public static void AddExcludeList(string _nick_name)
	{
		if (!string.IsNullOrEmpty(_nick_name))
			nickNames.Add(_nick_name);
	}
	public static bool HasExcludeBy(string _nick_name)
	{
		return !string.IsNullOrEmpty(_nick_name) && nickNames.Contains(_nick_name);
	}
}

/// <summary>
/// Flood guard: FAST_SEND_COUNT lines within FAST_SEND_SECONDS block sending for BLOCK_SECONDS.
/// </summary>
public static class ChatBlock
{
	private const int FAST_SEND_COUNT = 5;
	private const float FAST_SEND_SECONDS = 5f;
	private const float BLOCK_SECONDS = 30f;

	private static readonly List<float> sendTimes = new List<float>();
	private static float now = 0;
	private static float blockRemain = 0;

	public static bool HasBlockSeconds { get { return blockRemain > 0; } }
	/// <summary>
	/// Rounds up, so 0.2 s left shows as 1.
	/// </summary>
	public static int remainBlockSecond { get { return Mathf.CeilToInt(blockRemain); } }

	public static void Init() { Clear(); }

	public static void Clear()
	{
		sendTimes.Clear();
		now = 0;
		blockRemain = 0;
	}

	public static void Update(float _delta_time)
	{
		// now is the sum of frame deltas since Clear, not wall time; without Update calls every
		// send gets the same time and five sends in a row trip the guard.
		now += _delta_time;
		if (blockRemain > 0)
			blockRemain = Mathf.Max(0, blockRemain - _delta_time);
	}

	/// <summary> Records a send; true when it makes the sends too fast. </summary>
	public static bool AddSendTimeData(string _msg)
	{
		// The send is added before old ones are pruned, so it counts itself. Sends at 0, 1, 2, 3
		// and 4 s leave five inside the window at 4 s and return true. A gap of exactly 5 s is
		// still kept, since only gaps over 5 s are dropped.
		sendTimes.Add(now);
		sendTimes.RemoveAll(t => now - t > FAST_SEND_SECONDS);
		return sendTimes.Count >= FAST_SEND_COUNT;
	}

	public static void AddFastSendBlock()
	{
		// Send times restart from empty, so a new block needs five fresh sends.
		sendTimes.Clear();
		blockRemain = BLOCK_SECONDS;
	}
}

/// <summary> The one-line chat shown on the lobby screens: the latest line as rich text. </summary>
public static class MiniChatParser
{
	/// <summary>
	/// Keep this list in step with the cases Parse handles.
	/// </summary>
	public static bool IsMiniChatDataType(chat_data_type.id _data_type)
	{
		switch (_data_type)
		{
			case chat_data_type.id.NORMAL:
			case chat_data_type.id.GUILD:
			case chat_data_type.id.GAME:
			case chat_data_type.id.GUILD_INCREASE_GRADE:
			case chat_data_type.id.GUILD_GET_BLACKGACHA_CARD:
			case chat_data_type.id.GUILD_GET_MAX_ARTIFACT:
				return true;
		}
		return false;
	}

	/// <summary> Empty when the line has nothing to show. </summary>
	public static string Parse(chat_data_type.id _data_type, string _nick_name, string _msg, int _param1)
	{
		switch (_data_type)
		{
			case chat_data_type.id.NORMAL:
			case chat_data_type.id.GUILD:
				if (string.IsNullOrEmpty(_msg))
					return string.Empty;
				return Colored(_nick_name, DefChatColor.DEF_COLOR_USER) + " : " + _msg;

			case chat_data_type.id.GAME:
				return string.IsNullOrEmpty(_msg) ? string.Empty : MakeNoticeMsg(_msg);

			case chat_data_type.id.GUILD_INCREASE_GRADE:
			case chat_data_type.id.GUILD_GET_BLACKGACHA_CARD:
				// The key is "CHAT_" plus the enum member name, such as
				// "CHAT_GUILD_INCREASE_GRADE", so renaming a member changes the key.
				return Localization.Instance.GetLocalizeStr("CHAT_" + _data_type, _nick_name, UIUtility.GetRewardType_LocalName(GDE_RewardType.UID_STARCARD, 1, _param1, 0));

			case chat_data_type.id.GUILD_GET_MAX_ARTIFACT:
				return Localization.Instance.GetLocalizeStr("CHAT_" + _data_type, _nick_name, UIUtility.GetRewardType_LocalName(GDE_RewardType.UID_EQUIP, 1, _param1, (int)GDE_ItemGrade.S));
		}
		return string.Empty;
	}

	public static string MakeNoticeMsg(string _msg)
	{
		return Colored(_msg, DefChatColor.DEF_COLOR_NOTICE);
	}

	public static string MakeSystemMsg(string _msg)
	{
		return Colored(_msg, DefChatColor.DEF_COLOR_SYSTEM);
	}

	public static string MakeChannelInMsg(int _channel_id)
	{
		return MakeSystemMsg(Localization.Instance.GetLocalizeStr("CHAT_ENTER_CHANNEL", _channel_id.ToString()));
	}

	private static string Colored(string _text, Color _color)
	{
		// Channels are scaled from 0..1 to 0..255 and alpha is dropped; DEF_COLOR_USER gives
		// "<color=#9BD2FF>text</color>".
		return string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", Mathf.RoundToInt(_color.r * 255), Mathf.RoundToInt(_color.g * 255), Mathf.RoundToInt(_color.b * 255), _text);
	}
}
#endregion

#region UI
/// <summary> One element of a chat line on screen: a text sized to its content, wrapped at the line's width. </summary>
[RequireComponent(typeof(RectTransform))]
public class ChatElementUI : MonoBehaviour
{
	public Text text = null;
	public float offsetRight = 0;

	public ChatElementType chatElementType { get; private set; }
	public RectTransform elementTransform { get { return GetComponent<RectTransform>(); } }

	public void Init(ChatElement _element, ChatElementGroupUI _group, float _max_width, chat_data_type.id _chat_type)
	{
		chatElementType = _element.elementType;
		if (null == text)
			return;

		text.text = _element.GetString();
		text.color = _element.elementColor;
		// The width is capped, but the height is the unwrapped one until SetSizeMaxWidth
		// recomputes it.
		elementTransform.sizeDelta = new Vector2(Mathf.Min(text.preferredWidth, _max_width), text.preferredHeight);
	}

	public Text GetText() { return text; }

	public float GetOffset_Right() { return offsetRight; }

	/// <summary> Narrows the element; its text wraps, so it grows in height. </summary>
	public void SetSizeMaxWidth(float _width)
	{
		float width = Mathf.Max(1, _width);
		// The width is at least 1, so there is no division by zero. A 250-wide text at width 100
		// takes 3 lines and three times its one-line height.
		int lines = (null == text) ? 1 : Mathf.CeilToInt(text.preferredWidth / width);
		float height = (null == text) ? 0 : text.preferredHeight * Mathf.Max(1, lines);
		elementTransform.sizeDelta = new Vector2(Mathf.Min(width, (null == text) ? width : text.preferredWidth), height);
	}

	/// <summary>
	/// Init and SetSizeMaxWidth size only the element, so call this after either one to give the
	/// Text the same size.
	/// </summary>
	public void Align()
	{
		if (null != text)
			text.rectTransform.sizeDelta = elementTransform.sizeDelta;
	}

	public void Clear()
	{
		if (null != text)
			text.text = string.Empty;
	}
}

/// <summary> A scrolling list of one chat group's lines, following ChatDataMgr as lines come and go. </summary>
public class ChatListUI : MonoBehaviour
{
	public RectTransform content = null;

	private ChatGroupType _groupType = ChatGroupType.Unknown;
	private readonly List<ChatElementGroupUI> _groups = new List<ChatElementGroupUI>();

	public void InitChatList(ChatGroupType _group_type)
	{
		// Clear unsubscribes first, so calling this twice never doubles the handlers.
		Clear();
		_groupType = _group_type;

		ChatDataMgr.notifyPushChatData += OnPushChatData;
		ChatDataMgr.notifyReleaseChatData += OnReleaseChatData;
		// Clear is also the handler for a clear notification, so after one this list stops
		// listening until InitChatList runs again.
		ChatDataMgr.notifyClearChatData += Clear;

		List<ChatData> list = SingletonComponent<ChatDataMgr>.Instance.GetChatList(_group_type);
		if (null != list)
		{
			for (int i = 0; i < list.Count; ++i)
				AddLine(list[i]);
		}
		AlignLines();
	}

	void OnDisable()
	{
		// A disabled list drops its lines and handlers, so re-enabling it needs InitChatList
		// again.
		Clear();
	}

	private void Clear()
	{
		ChatDataMgr.notifyPushChatData -= OnPushChatData;
		ChatDataMgr.notifyReleaseChatData -= OnReleaseChatData;
		ChatDataMgr.notifyClearChatData -= Clear;

		// While the application quits, the groups are dropped without being returned to
		// ChatDataMgr.
		if (!ChatDataMgr.IsQuitting())
		{
			for (int i = 0; i < _groups.Count; ++i)
				ChatDataMgr.Instance.UnloadChatElementGroup(_groups[i]);
		}
		_groups.Clear();
	}

	private void OnPushChatData(ChatGroupType _group_type, ChatData _data)
	{
		if (_group_type != _groupType)
			return;

		AddLine(_data);
		AlignLines();
	}

	private void OnReleaseChatData(ChatGroupType _group_type, ChatData _data, bool _is_align)
	{
		if (_group_type != _groupType)
			return;

		ChatElementGroupUI group = _groups.Find(g => g.chatData == _data);
		if (null != group)
		{
			_groups.Remove(group);
			ChatDataMgr.Instance.UnloadChatElementGroup(group);
		}
		// With false, a caller can release many lines and align once.
		if (_is_align)
			AlignLines();
	}

	private void AddLine(ChatData _data)
	{
		RectTransform parent = (null != content) ? content : GetComponent<RectTransform>();
		ChatElementGroupUI group = ChatDataMgr.Instance.LoadChatElementGroup(parent);
		// A null group drops this line from view until the list is rebuilt.
		if (null == group)
			return;

		group.Init(_data, parent);
		_groups.Add(group);
	}

	/// <summary> Lines stack from the top, each as high as its wrapped elements. </summary>
	private void AlignLines()
	{
		// Offsets come from chatData.TotalHeight, so lines of height 20 and 30 sit at 0 and -20
		// and the content is 50 high. A group with no chatData takes no space.
		float y = 0;
		for (int i = 0; i < _groups.Count; ++i)
		{
			_groups[i].groupTransform.anchoredPosition = new Vector2(0, -y);
			if (null != _groups[i].chatData)
				y += _groups[i].chatData.TotalHeight;
		}
		if (null != content)
			content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, y);
	}
}
#endregion
