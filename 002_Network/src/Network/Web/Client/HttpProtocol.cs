/*
 * Wraps one web request with its success and error callbacks and ties it to HttpProtocolManager
 * and the wait-for-server overlay. Request marks the manager as waiting, sends through WebHandler
 * with OnResponse as the reply callback, and can block touches with the overlay. OnResponse hides
 * the overlay, clears the waiting flag and routes by result code. Only the success path asks the
 * manager for the next request, so an error leaves the queue where it is. The subclasses add no
 * behaviour of their own.
 */
using System;

using common;
using common.net.msg.web;
using common.net.msg.web.request;
using response = common.net.msg.web.response;

namespace Network.Web.Client
{
	public class HttpProtocol
	{
		protected header _request = null;
		protected Action<response.header> _onSuccess;
		protected Action<result, response.header> _onError;

		/// <summary>
		/// When true, Request shows the wait overlay so input is blocked until the reply arrives.
		/// </summary>
		private bool _preventTouch = false;

		public HttpProtocol(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
		{
			_request = request;

			// Either callback may be null: OnSuccess skips a null one, and OnError falls back to
			// the restart box.
			_onSuccess = onSuccess;
			_onError = onError;

			_preventTouch = preventTouch;
		}

		public virtual void Request()
		{
			// A null request is logged and dropped without setting the waiting flag or calling
			// either callback.
			if (null == _request)
			{
				ExceptionHandler.Instance.SendLog("[WebHandler] null == _request");
				return;
			}

			// Set before sending; OnResponse clears it when the reply arrives.
			HttpProtocolManager.GetInstance().IsWaitingResponse = true;

			Singleton.Component.SingletonComponent<WebHandler>.Instance.Request(_request, OnResponse);

			if (_preventTouch)
				AbstractGlobalInstance<UINetwork_WaitServerResponse>.Get().Show();
		}

		protected virtual void OnSuccess(response.header response)
		{
			// The next queued request is started before the caller's success callback runs.
			HttpProtocolManager.GetInstance().RequestNext();

			if (null != _onSuccess)
				_onSuccess(response);
		}
		protected virtual void OnError(result errorcode, response.header response)
		{
			if (null != _onError)
			{
				_onError(errorcode, response);
			}
			else
			{
				// Without an error callback, the failure becomes a restart box named after the
				// concrete type, e.g. "WP(Network.Web.Client.HttpProtocolLogout) - " followed by
				// the message for the code.
				string strLog = string.Format("WP({0}) - {1}", this.GetType().ToString(), UIUtility.GetNetworkErrorMessage(errorcode));
				Helper_Msgbox.Show_Restart("NetError", strLog);
			}
		}
		/// <summary>
		/// Confirm handler taking the dialog's OK flag; it asks the manager to retry whatever the
		/// flag says.
		/// </summary>
		void OnClick_Confirm(bool _is_ok)
		{
			HttpProtocolManager.GetInstance().TryAgain();
		}

		public virtual void OnResponse(result code, response.header response)
		{
			// Hidden on every response, whether or not the overlay was shown.
			AbstractGlobalInstance<UINetwork_WaitServerResponse>.Get().Hide();

			HttpProtocolManager.GetInstance().IsWaitingResponse = false;

			// Only result.success counts as success; every other code goes to OnError together
			// with the response.
			if (result.success == code)
			{
				OnSuccess(response);
			}
			else
			{
				OnError(code, response);
			}
		}
	}


	/// <summary>
	/// Like the classes below, it only forwards OnSuccess to the base, so its behaviour matches
	/// HttpProtocol. The distinct type shows up in the default error text.
	/// </summary>
	public class HttpProtocolLogin : HttpProtocol
	{
		public HttpProtocolLogin(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolLoginDev : HttpProtocol
	{
		public HttpProtocolLoginDev(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolReLogin : HttpProtocol
	{
		public HttpProtocolReLogin(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolLogout : HttpProtocol
	{
		public HttpProtocolLogout(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolNicknameUpdate : HttpProtocol
	{
		public HttpProtocolNicknameUpdate(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}
	


	public class HttpProtocolReChargePoly : HttpProtocol
	{
		public HttpProtocolReChargePoly(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolOfficeGetList : HttpProtocol
	{
		public HttpProtocolOfficeGetList(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolOfficeSlotUpdate : HttpProtocol
	{
		public HttpProtocolOfficeSlotUpdate(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolBuyOffice : HttpProtocol
	{
		public HttpProtocolBuyOffice(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolUseOffice : HttpProtocol
	{
		public HttpProtocolUseOffice(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolHspGetInfo : HttpProtocol
	{
		public HttpProtocolHspGetInfo(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolIdpRemapping : HttpProtocol
	{
		public HttpProtocolIdpRemapping(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolTutorialReward : HttpProtocol
	{
		public HttpProtocolTutorialReward(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}
}
