/*
 * Pages through a list of tutorial objects. A negative view index starts a sequence at page 0 that
 * advances on each Next. A non-negative view index shows that one page and closes on the first
 * Next. The owner's callback hears each new page index and receives -1 when the group closes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIComponent_PopUp_TutorialGroup : MonoBehaviour
{
	public List<GameObject> tutorialList;

	Action<int> _eventClickNext;

	int _index;
	int _viewIndex;

	public void Init(Action<int> _func, int _view_index)
	{
		_eventClickNext = _func;

		// A negative view index starts the sequence at page 0; _viewIndex keeps the original sign
		// to select the mode.
		_index = _view_index < 0 ? 0 : _view_index;
		_viewIndex = _view_index;

		Hide_AllTutorial();

		Helper_UI.SetActive(tutorialList[_index], true);
	}

	public void Clear()
	{
		// The owner is told -1 before the callback is dropped; reversing these two lines would
		// skip that notice.
		SetClickEvent(-1);
		_eventClickNext = null;
		_index = 0;
		_viewIndex = 0;

		Helper_UI.SetActive(gameObject, false);
	}

	#region Btn_Event
	public void OnBtnClick_Next()
	{
		if(_viewIndex < 0)
		{
			++_index;

			// Moving past the last page closes the group, e.g. with 3 pages a Next from page 2
			// makes _index 3 and calls Clear.
			if(tutorialList.Count <= _index)
			{
				Clear();
				return;
			}

			Show_NextTutorial();
			// The owner is notified of the page that is now showing.
			SetClickEvent(_index);
		}
		else
		{
			Clear();
		}
	}
	#endregion

	void SetClickEvent(int _event_index)
	{
		if(null != _eventClickNext)
		{
			_eventClickNext(_event_index);
		}
	}

	void Show_NextTutorial()
	{
		if(null == tutorialList) { return; }

		if(0 <= _index && _index < tutorialList.Count)
		{
			Hide_AllTutorial();
			Helper_UI.SetActive(tutorialList[_index], true);
		}
	}

	// 모든 튜토리얼 비활성
	void Hide_AllTutorial()
	{
		for(int i = 0, iMax = tutorialList.Count; i < iMax; ++i)
		{
			Helper_UI.SetActive(tutorialList[i], false);
		}
	}
}
