/*
 * Owns all chat state as a scene singleton. It tracks channel ids per chat group, receives
 * incoming chat and turns each message into pooled ChatData stored in per-group lists, and
 * notifies the UI through static callbacks. It also sends outgoing chat packets after validation
 * and block checks, and queues short mini-chat notices shown one at a time by a coroutine. It also
 * pools the UI objects for chat elements and element groups. Each group list is capped, so the
 * oldest entries are released as new ones arrive.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using Network;
using common;
using common.net.msg.game;
using static common.net.msg.game.c2cm;
using Network.Game;
using Network.Web;

using Singleton.Component;
using Singleton.Data;

public class ChatDataMgr : SingletonComponent<ChatDataMgr>
{
	#region DataType
	/// <summary>
	/// When a group list reaches this size, REMOVE_CHAT_DATA_COUNT of its oldest entries are
	/// dropped before the new one is added. A full list of 100 therefore becomes 90 and then 91.
	/// </summary>
	private const int MAX_CHAT_DATA_COUNT = 100;
	private const int REMOVE_CHAT_DATA_COUNT = 10;
	/// <summary>
	/// Each mini-chat message stays on screen this long before the next one is dispatched.
	/// </summary>
	private const float _miniChatDelaySeconds = 3.0f;

	public const float ChatWindowMaxWidth = 0;
	public const bool clientOnly = false;

	/// <summary>
	/// These static callbacks are how the UI learns of changes. ReleaseInstance nulls them all, and
	/// ClearMiniChat nulls the mini-chat callback.
	/// </summary>
	public static System.Action<string> notifyMiniChatMsg = null;
	public static System.Action<ChatGroupType, ChatData> notifyPushChatData = null;
	public static System.Action<ChatGroupType, ChatData, bool> notifyReleaseChatData = null;
	public static System.Action notifyClearChatData = null;
	public static System.Action<int> notifyChangedChannel = null;

	private IEnumerator _miniChatProcess = null;
	private List<string> _miniChatQueue = null;
	/// <summary>
	/// There is one list per ChatGroupType from Normal up to Max, and ClearChat recreates them all.
	/// A guild message is stored in both the Normal and Guild lists.
	/// </summary>
	private Dictionary<ChatGroupType, List<ChatData>> _chatDataDic = null;
	private SelfPoolObject poolChatElementGroup = null;
	/// <summary>
	/// One element-UI pool per prefab name, keyed by the string built in MakeChatElementUIName.
	/// </summary>
	private Dictionary<string, SelfPoolObject> poolChatElement = null;
	private List<string> _tempNotice;
	public ChatDataMgr()
	{
		_tempNotice = new List<string>();
		_miniChatQueue = new List<string>();
		_chatDataDic = new Dictionary<ChatGroupType, List<ChatData>>();
		poolChatElement = new Dictionary<string, SelfPoolObject>();
	}

	/// <summary>
	/// This array is indexed by chat_group_type.id, and only ids strictly between NULL and MAX are
	/// used. A value of -1 means no channel.
	/// </summary>
	private static int[] _channels = new int[3];
	public static int normalChannelID
	{
		get { return ChatDataMgr.GetChannelID(chat_group_type.id.NORMAL); }
	}
	#endregion

	#region Module interface
	protected override void AwakeInstance()
	{
		// ClearMiniChat also drops any mini-chat subscriber, and ClearChat builds the empty group
		// lists that PushChatData relies on.
		ClearMiniChat();
		ClearChat();

		ChatExcludeUserList.Init();
		ChatBlock.Init();
		ChatChannelData.Init();
	}

	protected override bool InitInstance()
	{
		// clear channel 
		for (int i = 0, size = _channels.Length; i < size; ++i)
		{
			// Setting -1 marks every group as not in a channel, so IsEnterdChannel reports false
			// until DoEnterChannel sets an id.
			_channels[i] = -1;
		}
		return true;
	}

	protected override void ReleaseInstance()
	{
		ChatExcludeUserList.ClearExcludeList();
		ChatBlock.Clear();
		ClearMiniChat();
		ClearChat();

		notifyMiniChatMsg = null;
		notifyPushChatData = null;
		notifyReleaseChatData = null;
		notifyClearChatData = null;
		notifyChangedChannel = null;
	}

	#region Pool
	/// <summary>
	/// Nulling the field makes the next LoadChatElementGroup build a fresh pool.
	/// </summary>
	private void OnReleasedpool(SelfPoolObject _self)
	{
		poolChatElementGroup = null;
	}
	#endregion


	void Update()
	{
		// Advances the chat-block timers every frame; SendChatData reads them.
		ChatBlock.Update(Time.deltaTime);
	}
	#endregion

	#region Channel
	public void TryRequestNoticeMsg()
	{
		CommunityHandler community = SingletonComponent<CommunityHandler>.Instance;
		community.try_send(new req_notice_message());
	}

	public void TestChatData()
	{
	}

	/// <summary>
	/// Only GUILD maps to the guild group's channel. Every other data type, system and notice
	/// included, uses the NORMAL channel.
	/// </summary>
	public static int GetChannelID(chat_data_type.id _chat_data_type)
	{
		chat_group_type.id group_id = chat_group_type.id.NORMAL;
		switch (_chat_data_type)
		{
			case chat_data_type.id.GUILD:
			{
				group_id = chat_group_type.id.GUILD;
			}
			break;
		}

		return ChatDataMgr.GetChannelID(group_id);
	}

	public static int GetChannelID(chat_group_type.id _channel_type)
	{
		// While the singleton is quitting, it reports no channel instead of reading the static
		// array.
		if (ChatDataMgr.IsQuitting())
		{
			return -1;
		}

		if (_channel_type > chat_group_type.id.NULL && _channel_type < chat_group_type.id.MAX)
		{
			return _channels[(int)_channel_type];
		}
		return -1;
	}

	public void TryChangeChannel(int _new_channel)
	{
		// A channel move is only requested once a normal channel has been entered. The new id is
		// stored only when the server answers through DoChangedChannel.
		if (!IsEnterdChannel())
		{
			Debug.LogError("Failed change chatting channel. don't enterd chatting channel.");
			return;
		}

		req_move_channel packet = new req_move_channel();
		packet.web_session_id = SingletonComponent<WebHandler>.Instance.session_id();
		packet.channel_uid = _new_channel;
		SingletonComponent<CommunityHandler>.Instance.try_send(packet);
	}

	public void DoEnterChannel(chat_group_type.id _channel_type, int _new_channel)
	{
		// Out-of-range group ids are ignored. Only entering the NORMAL group notifies listeners
		// and posts a channel-in line.
		if (_channel_type > chat_group_type.id.NULL && _channel_type < chat_group_type.id.MAX)
		{
			_channels[(int)_channel_type] = _new_channel;

			if (_channel_type == chat_group_type.id.NORMAL)
			{
				DispatchChangedChannel();

				OnReceiveChatData(
					chat_data_type.id.CHANNEL_IN,
					0,
					string.Empty,
					string.Empty,
					_new_channel);
			}
		}
	}

	public void DoChangedChannel(int _new_channel)
	{
		// If the id has not changed, nothing happens, so a repeated notice produces no duplicate
		// channel-in message.
		if (normalChannelID == _new_channel)
			return;

		_channels[(int)chat_group_type.id.NORMAL] = _new_channel;
		DispatchChangedChannel();

		OnReceiveChatData(
			chat_data_type.id.CHANNEL_IN,
			0,
			string.Empty,
			string.Empty,
			_new_channel);
	}

	public bool IsValidChannelRange(int _channel)
	{
		if (_channel >= ChatChannelData.MIN_CHANNEL
		&& _channel <= ChatChannelData.MAX_CHANNEL)
		{
			return true;
		}

		return false;
	}

	public static bool IsEnterdChannel()
	{
		// Zero and -1 both count as not entered.
		if (normalChannelID <= 0)
		{
			return false;
		}
		return true;
	}

	public static void ResetChannel()
	{
		// While quitting, the static reset and the Instance access are both skipped.
		if(ChatDataMgr.IsQuitting())
		{
			return;
		}

		// reset channel 
		for (int i = 0, size = _channels.Length; i < size; ++i)
		{
			_channels[i] = -1;
		}

		// Listeners receive -1 as the normal channel id, and a localized disconnect line is added
		// to chat.
		ChatDataMgr.Instance.DispatchChangedChannel();

		string msg = Localization.Instance.GetLocalizeStr("CHAT_DISCONNECTED_CHATTING_CHANNEL");
		ChatDataMgr.Instance.PrintSystemMsg(msg);
	}
	#endregion

	#region ElementUI
	private string MakeChatElementUIName(ChatElementType _type)
	{
		return string.Format("ChatElement_{0}", _type);
	}

	public ChatElementUI LoadChatElementUI(ChatElementType _type, RectTransform _parent)
	{
		string name = MakeChatElementUIName(_type);
		SelfPoolObject pool_object = null;
		// The pool for a prefab is created on first use. If the resource fails to load, nothing is
		// cached, so the next call tries again.
		if (!poolChatElement.TryGetValue(name, out pool_object))
		{
			ChatElementUI ui = Singleton.Data.SingletonData<ResourceMgr>.Instance.LoadComponent<ChatElementUI>(ResourceMgr.ResType.CHAT_COMPONENT, name);
			if (null != ui)
			{
				pool_object = new SelfPoolObject(OnReleasedpoolElementUI);
				pool_object.Init(ui.gameObject);
				poolChatElement.Add(name, pool_object);
			}
		}

		if (null == pool_object)
		{
			return null;
		}

		GameObject chat_ui = pool_object.Load(_parent, true);
		if (null == chat_ui)
		{
			return null;
		}

		ChatElementUI element = chat_ui.GetComponent<ChatElementUI>();
		// An object without the component goes back to its pool and null is returned, so callers
		// only get usable UI.
		if (null == element)
		{
			pool_object.Unload(chat_ui);
			return null;
		}

		return element;
	}

	private void OnReleasedpoolElementUI(SelfPoolObject _self)
	{
		if (null == _self)
		{
			return;
		}

		// The dictionary is searched by value because the callback only passes the pool. The entry
		// is then removed so a later load rebuilds it.
		string key = string.Empty;
		Dictionary<string, SelfPoolObject>.Enumerator i = poolChatElement.GetEnumerator();
		while (i.MoveNext())
		{
			if (i.Current.Value == _self)
			{
				key = i.Current.Key;
				break;
			}
		}

		if (!string.IsNullOrEmpty(key))
		{
			poolChatElement.Remove(key);
		}
	}

	public void UnloadChatElement(ChatElementUI _element)
	{
		if (null != _element)
		{
			string name = MakeChatElementUIName(_element.chatElementType);
			// The UI is cleared before it goes back to the pool. If no pool exists under its name,
			// it is not returned anywhere.
			_element.Clear();

			SelfPoolObject pool = null;
			if (poolChatElement.TryGetValue(name, out pool))
			{
				pool.Unload(_element.gameObject);
			}
		}
	}
	#endregion

	#region ElementGroup
	public ChatElementGroupUI LoadChatElementGroup(RectTransform _parent)
	{
		// The group pool is created lazily from the "ChatElementGroup" prefab, and OnReleasedpool
		// resets it.
		if (null == poolChatElementGroup)
		{
			poolChatElementGroup = new SelfPoolObject(OnReleasedpool);

			ChatElementGroupUI ui = Singleton.Data.SingletonData<ResourceMgr>.Instance.LoadComponent<ChatElementGroupUI>(ResourceMgr.ResType.CHAT_COMPONENT, "ChatElementGroup");
			if (null != ui)
			{
				poolChatElementGroup.Init(ui.gameObject);
			}
		}

		GameObject chat_group = poolChatElementGroup.Load(_parent, true);
		if (null == chat_group)
		{
			return null;
		}

		ChatElementGroupUI element = chat_group.GetComponent<ChatElementGroupUI>();
		if (null == element)
		{
			poolChatElementGroup.Unload(chat_group);
			return null;
		}

		return element;
	}

	public void UnloadChatElementGroup(ChatElementGroupUI _element_group)
	{
		if (null != _element_group)
		{
			_element_group.Clear();
			if (null != poolChatElementGroup)
			{
				poolChatElementGroup.Unload(_element_group.gameObject);
			}
		}
	}
	#endregion


	#region MiniChat
	void ClearMiniChat()
	{
		_miniChatQueue.Clear();
		if (null != notifyMiniChatMsg)
		{
			notifyMiniChatMsg = null;
		}
		if (null != _miniChatProcess)
		{
			StopCoroutine(_miniChatProcess);
			_miniChatProcess = null;
		}
	}

	void AddMiniChat(chat_data_type.id _data_type, string _rich_msg)
	{
		// Only one coroutine runs at a time; later messages join the queue it is already draining.
		_miniChatQueue.Add(_rich_msg);
		if (null == _miniChatProcess)
		{
			_miniChatProcess = MiniChatProcess();
			StartCoroutine(_miniChatProcess);
		}
	}

	IEnumerator MiniChatProcess()
	{
		WaitForSeconds delay = new WaitForSeconds(_miniChatDelaySeconds);

		// Each message is dispatched and then held for the delay; when the queue is empty, an
		// empty string is dispatched. Two messages queued together are shown at 0 s and 3 s, and
		// cleared at 6 s. Messages added during a wait are picked up, because the count is checked
		// each time the loop repeats.
		while (_miniChatQueue.Count > 0)
		{
			string msg = _miniChatQueue[0];
			_miniChatQueue.RemoveAt(0);

			DispatchMiniChatMsg(msg);

			yield return delay;
		}

		// The coroutine field is reset before the final dispatch, so a message queued by a
		// listener starts a new coroutine.
		_miniChatProcess = null;

		DispatchMiniChatMsg(string.Empty);
	}
	#endregion

	#region Chat
	private bool IsBlockableChatDataType(chat_data_type.id _data_type)
	{
		// Only NORMAL and GUILD sends are subject to ChatBlock limits.
		switch (_data_type)
		{
			case chat_data_type.id.NORMAL:
			case chat_data_type.id.GUILD:
			{
				return true;
			}

			default:
			{
				return false;
			}
		}
	}

	void ClearChat()
	{
		_chatDataDic.Clear();

		for (ChatGroupType group_type = ChatGroupType.Normal;
			group_type < ChatGroupType.Max;
			group_type++)
		{
			_chatDataDic.Add(group_type, new List<ChatData>());
		}

		DispatchClearChatData();
	}

	void PushChatData(ChatGroupType _group_type, ChatData _chat_data)
	{
		if (null == _chat_data)
		{
			return;
		}

		List<ChatData> chat_data_list = GetChatList(_group_type);
		if (null == chat_data_list)
		{
			return;
		}

		// The list is trimmed before the add, so it never holds more than MAX_CHAT_DATA_COUNT
		// entries. Listeners are told of the new entry only after it is stored.
		ReleaseOverflowChatData(_group_type, chat_data_list);

		chat_data_list.Add(_chat_data);

		DispatchPushChatData(_group_type, _chat_data);
	}

	public List<ChatData> GetChatList(ChatGroupType _group_type)
	{
		List<ChatData> chat_list = null;
		// Out-of-range group values return null rather than throwing; callers treat null as
		// nothing to do.
		if (_group_type >= ChatGroupType.Normal
		&& _group_type < ChatGroupType.Max)
		{
			if (_chatDataDic.TryGetValue(_group_type, out chat_list))
			{
				return chat_list;
			}
		}

		return null;
	}

	void ReleaseChatData(ChatGroupType _group_type)
	{
		List<ChatData> chat_data_list = GetChatList(_group_type);
		if (null != chat_data_list)
		{
			int count = chat_data_list.Count;
			int last_index = count - 1;

			// Each pass removes the head, so the list is drained oldest first. The flag is true
			// only for the final entry, which lets listeners align once.
			for (int i = 0; i < count; ++i)
			{
				if (0 < chat_data_list.Count)
				{
					DispatchReleaseChatData(_group_type, chat_data_list[0], i == last_index);

					chat_data_list[0].Release();
					chat_data_list.RemoveAt(0);
				}
			}
		}
	}

	void ReleaseOverflowChatData(ChatGroupType _group_type, List<ChatData> _data_list)
	{
		if (null == _data_list)
			return;

		int list_count = _data_list.Count;
		if (list_count <= 0)
			return;

		if (list_count >= MAX_CHAT_DATA_COUNT
		&& list_count >= REMOVE_CHAT_DATA_COUNT)
		{
			int last_index = REMOVE_CHAT_DATA_COUNT - 1;
			for (int i = 0; i < REMOVE_CHAT_DATA_COUNT; ++i)
			{
				// Null entries are still removed but produce no notification. Data still present
				// in another group's list is not released, because guild messages are shared
				// between the Normal and Guild lists.
				if (null != _data_list[0])
				{
					DispatchReleaseChatData(_group_type, _data_list[0], i == last_index);
					if (!IsHeldByOtherGroup(_group_type, _data_list[0]))
					{
						_data_list[0].Release();
					}
				}
				_data_list.RemoveAt(0);
			}
		}
	}

	private bool IsHeldByOtherGroup(ChatGroupType _group_type, ChatData _data)
	{
		foreach (KeyValuePair<ChatGroupType, List<ChatData>> pair in _chatDataDic)
		{
			if (pair.Key != _group_type && null != pair.Value && pair.Value.Contains(_data))
			{
				return true;
			}
		}
		return false;
	}

	bool IsGuildChatGroup(ChatData _data)
	{
		if (null != _data)
		{
			switch (_data.chatType)
			{
				case chat_data_type.id.GUILD:
				{
					return true;
				}
			}
		}

		return false;
	}

	void DispatchMiniChatMsg(string _msg)
	{
		if (null != notifyMiniChatMsg)
		{
			notifyMiniChatMsg(_msg);
		}
	}

	void DispatchClearChatData()
	{
		if (null != notifyClearChatData)
		{
			notifyClearChatData();
		}
	}

	void DispatchReleaseChatData(ChatGroupType _group_type, ChatData _data, bool _is_align)
	{
		if (null != notifyReleaseChatData && null != _data)
		{
			notifyReleaseChatData(_group_type, _data, _is_align);
		}
	}

	void DispatchPushChatData(ChatGroupType _group_type, ChatData _data)
	{
		if (null != notifyPushChatData && null != _data)
		{
			notifyPushChatData(_group_type, _data);
		}
	}

	void DispatchChangedChannel()
	{
		if (null != notifyChangedChannel)
		{
			notifyChangedChannel(ChatDataMgr.normalChannelID);
		}
	}

	public void PrintSystemMsg(string _msg)
	{
		AddChatData_System(_msg);
	}

	public void OnReceiveChatData(
		chat_data_type.id _data_type,
		long _serial_id,
		string _nick_name,
		string _msg,
		int _param1,
		string[] _notice = null)
	{
		// Messages from excluded nicknames are dropped before any mini-chat or chat handling.
		if (ChatExcludeUserList.HasExcludeBy(_nick_name))
			return;

		#region mini chat
		// A mini-chat type whose parsed text is empty is dropped completely, including its regular
		// chat entry. Types not listed in the switch below reach only the mini-chat queue.
		if (MiniChatParser.IsMiniChatDataType(_data_type))
		{
			string rich_msg = MiniChatParser.Parse(_data_type, _nick_name, _msg, _param1);
			if (string.IsNullOrEmpty(rich_msg))
			{
				return;
			}

			AddMiniChat(_data_type, rich_msg);
		}
		#endregion

		#region normal chat
		switch (_data_type)
		{
			case chat_data_type.id.NORMAL:
			{
				AddChatData_NormalChat(_serial_id, _nick_name, _msg);
			}
			break;

			case chat_data_type.id.GUILD:
			{
				AddChatData_GuildChat(_serial_id, _nick_name, _msg);
			}
			break;

			case chat_data_type.id.NOTICE:
			{
				AddChatData_Notice(_notice);
			}
			break;

			case chat_data_type.id.SYSTEM:
			{
				AddChatData_System(_msg);
			}
			break;

			case chat_data_type.id.CHANNEL_IN:
			{
				AddChatData_ChannelIn(_param1);
			}
			break;
		}
		#endregion
	}

	/// <summary>
	/// 일반채팅
	/// </summary>
	void AddChatData_NormalChat(
		long _serial_id,
		string _nick_name,
		string _msg)
	{
		// A message lacking a positive serial, a nickname or text is logged and discarded.
		if (_serial_id <= 0
		|| string.IsNullOrEmpty(_nick_name)
		|| string.IsNullOrEmpty(_msg))
		{
			Debug.LogErrorFormat("Invalid normal chat data. serial='{0}' nick='{1}' msg='{2}'", _serial_id, _nick_name, _msg);
			return;
		}

		ChatData chat_data = ChatData.Make(chat_data_type.id.NORMAL);
		if (null != chat_data)
		{
			chat_data.AddElement_User(_serial_id, _nick_name);
			chat_data.AddElement_String(_msg);

			// The same instance is pushed to Normal first and, if it is a guild message, to Guild
			// as well. This shared reference is why overflow release checks the other groups.
			PushChatData(ChatGroupType.Normal, chat_data);
			if (IsGuildChatGroup(chat_data))
			{
				PushChatData(ChatGroupType.Guild, chat_data);
			}
		}
	}

	/// <summary>
	/// 길드채팅 수신
	/// </summary>
	void AddChatData_GuildChat(
		long _serial_id,
		string _nick_name,
		string _msg)
	{
		if (_serial_id <= 0
		|| string.IsNullOrEmpty(_nick_name)
		|| string.IsNullOrEmpty(_msg))
		{
			Debug.LogErrorFormat("Invalid guild chat data. serial='{0}' nick='{1}' msg='{2}'", _serial_id, _nick_name, _msg);
			return;
		}

		ChatData chat_data = ChatData.Make(chat_data_type.id.GUILD);
		if (null != chat_data)
		{
			chat_data.AddElement_User(_serial_id, _nick_name);
			chat_data.AddElement_String(_msg);

			PushChatData(ChatGroupType.Normal, chat_data);
			if (IsGuildChatGroup(chat_data))
			{
				PushChatData(ChatGroupType.Guild, chat_data);
			}
		}
	}

	/// <summary>
	/// 공지사항 채팅
	/// </summary>
	void AddChatData_Notice(string[] _notice)
	{
		// all release notice chat
		ReleaseChatData(ChatGroupType.TopNotice);

		// Old top notices are cleared first, so a null or empty array just empties the TopNotice
		// group.
		if (null == _notice || _notice.Length <= 0)
		{
			return;
		}

		int total_count = _notice.Length;
		// A reused buffer filters out empty notice lines before one SYSTEM-typed entry is created
		// per remaining line.
		_tempNotice.Clear();

		for (int i = 0; i < total_count; ++i)
		{
			if (string.IsNullOrEmpty(_notice[i]))
				continue;

			_tempNotice.Add(_notice[i]);
		}

		total_count = _tempNotice.Count;
		for (int i = 0; i < total_count; ++i)
		{
			ChatData chat_data = ChatData.Make(chat_data_type.id.SYSTEM);
			if (null != chat_data)
			{
				chat_data.AddElement_String(MiniChatParser.MakeNoticeMsg(_tempNotice[i]));
				PushChatData(ChatGroupType.TopNotice, chat_data);
			}
		}
	}

	/// <summary>
	/// 시스템메시지
	/// </summary>
	void AddChatData_System(string _msg)
	{
		if (string.IsNullOrEmpty(_msg))
		{
			Debug.LogErrorFormat("Invalid system data. msg='{0}'", _msg);
			return;
		}

		ChatData chat_data = ChatData.Make(chat_data_type.id.SYSTEM);
		if (null != chat_data)
		{
			chat_data.AddElement_String(MiniChatParser.MakeSystemMsg(_msg));

			// push chat data to group
			PushChatData(ChatGroupType.Normal, chat_data);
			if (IsGuildChatGroup(chat_data))
			{
				PushChatData(ChatGroupType.Guild, chat_data);
			}
		}
	}

	/// <summary>
	/// 채널입장 메시지
	/// </summary>
	void AddChatData_ChannelIn(int _channel_id)
	{
		ChatData chat_data = ChatData.Make(chat_data_type.id.CHANNEL_IN);
		if (null != chat_data)
		{
			chat_data.AddElement_String(MiniChatParser.MakeChannelInMsg(_channel_id));

			// push chat data to group
			PushChatData(ChatGroupType.Normal, chat_data);
			if (IsGuildChatGroup(chat_data))
			{
				PushChatData(ChatGroupType.Guild, chat_data);
			}
		}
	}

	/// <summary>
	/// 길드채팅
	/// </summary>
	public void Send_Guild(string _msg)
	{
		SendChatData(chat_data_type.id.GUILD, _msg);
	}

	/// <summary>
	/// 최대그레이드 달성
	/// </summary>
	public void Send_MaxGradeCard(int _card_id)
	{
		SendChatData(
			chat_data_type.id.GUILD_INCREASE_GRADE,
			string.Empty,
			_card_id);
	}

	/// <summary>
	/// 블랙가챠 몬스터 획득
	/// </summary>
	public void Send_MakeBlackCard(int _card_id)
	{
		SendChatData(
			chat_data_type.id.GUILD_GET_BLACKGACHA_CARD,
			string.Empty,
			_card_id);
	}

	/// <summary>
	/// 얼분이 아티팩트 획득
	/// </summary>
	public void Send_MaxItem(int _item_id)
	{
		SendChatData(
			chat_data_type.id.GUILD_GET_MAX_ARTIFACT,
			string.Empty,
			_item_id);
	}

	private void SendChatData(
		chat_data_type.id _data_type,
		string _msg,
		int _param1 = 0)
	{
		// Channel-in lines are generated locally and are never sent.
		if (_data_type == chat_data_type.id.CHANNEL_IN)
		{
			return;
		}

		if (!IsValidSendParameter(_data_type, _msg, _param1))
		{
			Debug.LogErrorFormat(
				"Invliad chat parameter. type='{0}' msg='{1}' param1='{2}'",
				_data_type,
				_msg,
				_param1);
			return;
		}

		// block check
		if(IsBlockableChatDataType(_data_type))
		{
			// While blocked, a localized line with the remaining seconds is shown locally and
			// nothing is sent.
			if(ChatBlock.HasBlockSeconds)
			{
				string remain_time =
					ChatBlock.remainBlockSecond.ToString();
				string msg =
					Localization.Instance.GetLocalizeStr(
					"CHAT_BAN_CHAT_DESC",
					remain_time);

				OnReceiveChatData(
					chat_data_type.id.SYSTEM,
					0,
					string.Empty,
					msg,
					0);
				return;
			}
			else if (ChatBlock.AddSendTimeData(_msg))
			{
				ChatBlock.AddFastSendBlock();
			}
		}

		req_send_message packet = new req_send_message();
		packet.web_session_id = SingletonComponent<WebHandler>.Instance.session_id();
		packet.chat_data_type = _data_type;
		// Guild messages go to the guild channel; every other type goes to the normal channel, as
		// decided by GetChannelID.
		packet.channel_uid = ChatDataMgr.GetChannelID(_data_type);
		packet.message_str = _msg;
		packet.object_id = _param1;

		SingletonComponent<CommunityHandler>.Instance.try_send(packet);
	}

	bool IsValidSendParameter(chat_data_type.id _data_type, string _msg, int _param1)
	{
		// NORMAL and GUILD need non-empty text, and the three guild event types need a positive
		// object id. Any other type passes.
		switch (_data_type)
		{
			case chat_data_type.id.NORMAL:
			case chat_data_type.id.GUILD:
			{
				if (string.IsNullOrEmpty(_msg))
				{
					return false;
				}
			}
			break;

			case chat_data_type.id.GUILD_INCREASE_GRADE:
			case chat_data_type.id.GUILD_GET_BLACKGACHA_CARD:
			case chat_data_type.id.GUILD_GET_MAX_ARTIFACT:
			{
				if (_param1 <= 0)
				{
					return false;
				}
			}
			break;
		}

		return true;
	}
	#endregion
}
