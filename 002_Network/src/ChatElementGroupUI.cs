/*
 * Lays out the pooled UI pieces of one ChatData inside a RectTransform. Init clears any previous
 * data, reparents itself under the given parent and loads one element UI per chat element,
 * shrinking an element whose width would pass the parent's width. Align then places the elements
 * left to right, wrapping to a new row, and sizes the group and the data's TotalHeight to fit.
 * Clear returns every element UI to the manager's pools.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using common;
using Network.Game;
using common.net.msg.game;

using Singleton.Component;
using Singleton.Data;

#region CLASS
/// <summary>
/// 화면에 보이는 ui 정보
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
public class ChatElementGroupUI : MonoBehaviour
{
	private readonly List<ChatElementUI> _elementUIList = new List<ChatElementUI>();
	/// <summary> boundary transform </summary>
	public RectTransform groupTransform { get; private set; }
	/// <summary> chat data object </summary>
	public ChatData chatData { get; private set; }
	/// <summary> Maximum width of boundary </summary>
	private float _maxWidth = 1;
	/// <summary> is auto next line </summary>
	public bool autoNextLine { get; private set; }

	void Awake()
	{
		groupTransform = GetComponent<RectTransform>();
	}

	public void Init(ChatData _data, RectTransform _parent, bool _auto_next_line = true)
	{
		if (null == _data)
		{
			return;
		}

		// Clear runs before the new data is assigned, so UI left over from a previous message goes
		// back to its pool.
		Clear();
		chatData = _data;

		if (null == chatData)
		{
			return;
		}

		this.gameObject.SetActive(true);

		bool isChatWindow = AbstractGlobalInstance<WindowOutGameManager>.Get().IsShownWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_CHATTING);
		int offsetY = isChatWindow == false ? 0 : Mathf.CeilToInt(ChatDataMgr.ChatWindowMaxWidth) + 55;

		// The parent's current width is the wrap limit for every row.
		_maxWidth = _parent.rect.width;
		autoNextLine = _auto_next_line;
		// update my transform
		groupTransform.SetParent(_parent);
		groupTransform.localScale = Vector3.one;
		groupTransform.localRotation = Quaternion.identity;
		groupTransform.localPosition = Vector3.zero;
		groupTransform.anchoredPosition3D = Vector3.zero;

		List<ChatElement> elementList = chatData.elementList;
		if (null == elementList)
			return;

		float total_width = 0;
		float max_width = _maxWidth;
		for (int i = 0, size = elementList.Count; i < size; ++i)
		{
			ChatElement element = elementList[i];
			if (null == element)
			{
				continue;
			}

			// maybe height==0, load ui, anchopos, height
			ChatElementUI element_ui = ChatDataMgr.Instance.LoadChatElementUI(element.elementType, groupTransform);
			if (null == element_ui)
			{
				continue;
			}
			// An element whose UI has no Text is not added to the layout list.
			element_ui.Init(element, this, max_width, chatData.chatType);
			if (null == element_ui.GetText())
			{
				continue;
			}
			// After the loop, chatText refers to the Text of the last element that loaded.
			chatData.chatText = element_ui.GetText();
			_elementUIList.Add(element_ui);

			// 현재 width가 window_width보다 크면
			if (total_width + element_ui.elementTransform.sizeDelta.x >= _maxWidth)
			{
				max_width = _maxWidth;

				if (chatData.chatType == chat_data_type.id.NORMAL
				|| chatData.chatType == chat_data_type.id.GUILD)
				{
					element_ui.SetSizeMaxWidth(max_width - total_width);
				}
				else
				{
					element_ui.SetSizeMaxWidth(max_width);
				}
				total_width = 0;
			}

			element_ui.Align();

			max_width -= element_ui.elementTransform.rect.width;
			total_width += (element_ui.elementTransform.sizeDelta.x + element_ui.GetOffset_Right());
		}

		Align();
	}

	void Align()
	{
		if (null != _elementUIList)
		{
			// 정렬은 align에서만 한다.
			// ui가 정렬되고 난 다음의 boundary의 시작점, 끝점값.
			Vector2 add_pos = Vector2.zero;
			float boundary_right = 1;
			float boundary_bottom = 1;

			int total_element_count = _elementUIList.Count;
			float max_width = _maxWidth;
			for (int i = 0; i < total_element_count; ++i)
			{
				ChatElementUI element = _elementUIList[i];
				if (null == element)
				{
					continue;
				}
				
				// 넘어갈려고 하면
				if (add_pos.x + element.elementTransform.sizeDelta.x >= _maxWidth 
					&& i > 1)
				{
					Vector2 prev_sizeDelta = _elementUIList[i - 1].elementTransform.rect.size;
					add_pos.x = 0;
					add_pos.y -= prev_sizeDelta.y;
				}
				// align
				// first apply anchorpos
				element.elementTransform.anchoredPosition = add_pos;
				// update add_pos
				Rect rect = element.elementTransform.rect;
				// update x pos
				add_pos.x += rect.width;
				add_pos.x += element.GetOffset_Right();
	
				// update boundary
				if (boundary_right < add_pos.x)
					boundary_right = add_pos.x;
				// The bottom edge is the deepest row offset plus this element's height. It is
				// written to TotalHeight so the list can stack messages.
				float new_bound_bottom = Mathf.Abs(add_pos.y) + element.elementTransform.sizeDelta.y;
				if (boundary_bottom < new_bound_bottom)
					boundary_bottom = new_bound_bottom;

				chatData.TotalHeight = boundary_bottom;

				element.Align();
			}

			// The group takes the full wrap width and the measured height.
			groupTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _maxWidth);
			groupTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, boundary_bottom);
		}
	}

	public void Clear()
	{
		if (null != chatData)
		{
			if (null != _elementUIList)
			{
				// Errors raised while unloading are swallowed so the list and data reference are
				// still cleared.
				try
				{
					int count = _elementUIList.Count;
					if (count > 0)
					{
						for (int i = 0; i < count; ++i)
						{
							ChatDataMgr.Instance.UnloadChatElement(_elementUIList[i]);
						}
					}
				}
				catch
				{ }

				_elementUIList.Clear();
			}

			chatData = null;
		}
	}
}
#endregion
