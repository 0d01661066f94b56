using System;

using common.net.msg.web;
using common.net.msg.web.request;
using response = common.net.msg.web.response;

namespace Network.Web.Client
{
	// The handlers HttpProtocolManager maps that only pass the answer on, in HttpProtocol.cs's shape.
	public class HttpProtocolBuyCharacter : HttpProtocol
	{
		/// <summary>
		/// All arguments, including preventTouch, go to HttpProtocol unchanged.
		/// </summary>
		public HttpProtocolBuyCharacter(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		/// <summary>
		/// This adds nothing to HttpProtocol's handling, so the answer reaches onSuccess as the
		/// base delivers it. Handling for this request alone belongs before or after the base call.
		/// The same holds for every class in this file.
		/// </summary>
		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolBuyVoice : HttpProtocol
	{
		public HttpProtocolBuyVoice(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatAddStat : HttpProtocol
	{
		public HttpProtocolCheatAddStat(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatCharLevelUp : HttpProtocol
	{
		public HttpProtocolCheatCharLevelUp(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatClearStarcard : HttpProtocol
	{
		public HttpProtocolCheatClearStarcard(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatClearWallet : HttpProtocol
	{
		public HttpProtocolCheatClearWallet(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatCreateDia : HttpProtocol
	{
		public HttpProtocolCheatCreateDia(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatCreateGold : HttpProtocol
	{
		public HttpProtocolCheatCreateGold(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatCreateItem : HttpProtocol
	{
		public HttpProtocolCheatCreateItem(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatCreatePoly : HttpProtocol
	{
		public HttpProtocolCheatCreatePoly(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatCreateStarcard : HttpProtocol
	{
		public HttpProtocolCheatCreateStarcard(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatDiceLevelUp : HttpProtocol
	{
		public HttpProtocolCheatDiceLevelUp(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatGetList : HttpProtocol
	{
		public HttpProtocolCheatGetList(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatResetAllStarcard : HttpProtocol
	{
		public HttpProtocolCheatResetAllStarcard(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatResetMission : HttpProtocol
	{
		public HttpProtocolCheatResetMission(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCheatResetStarcard : HttpProtocol
	{
		public HttpProtocolCheatResetStarcard(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolCouponReward : HttpProtocol
	{
		public HttpProtocolCouponReward(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolDiceBuy : HttpProtocol
	{
		public HttpProtocolDiceBuy(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolDiceUpgrade : HttpProtocol
	{
		public HttpProtocolDiceUpgrade(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolExchangeWallet : HttpProtocol
	{
		public HttpProtocolExchangeWallet(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolFriendGetList : HttpProtocol
	{
		public HttpProtocolFriendGetList(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolItemCraft : HttpProtocol
	{
		public HttpProtocolItemCraft(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolItemEquip : HttpProtocol
	{
		public HttpProtocolItemEquip(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolItemGetList : HttpProtocol
	{
		public HttpProtocolItemGetList(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolItemSell : HttpProtocol
	{
		public HttpProtocolItemSell(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolItemUnEquip : HttpProtocol
	{
		public HttpProtocolItemUnEquip(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolItemUpgrade : HttpProtocol
	{
		public HttpProtocolItemUpgrade(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolMailAllReceive : HttpProtocol
	{
		public HttpProtocolMailAllReceive(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolMailGachaReceive : HttpProtocol
	{
		public HttpProtocolMailGachaReceive(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolMailGetList : HttpProtocol
	{
		public HttpProtocolMailGetList(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolMailReceive : HttpProtocol
	{
		public HttpProtocolMailReceive(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolTutorialUpdate : HttpProtocol
	{
		public HttpProtocolTutorialUpdate(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolUseCharacter : HttpProtocol
	{
		public HttpProtocolUseCharacter(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolUseDice : HttpProtocol
	{
		public HttpProtocolUseDice(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolValidEnterStage : HttpProtocol
	{
		public HttpProtocolValidEnterStage(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolWithdrawal : HttpProtocol
	{
		public HttpProtocolWithdrawal(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}

	public class HttpProtocolWriteReview : HttpProtocol
	{
		public HttpProtocolWriteReview(header request, Action<response.header> onSuccess, Action<result, response.header> onError, bool preventTouch)
			: base(request, onSuccess, onError, preventTouch) { }

		protected override void OnSuccess(response.header response)
		{
			base.OnSuccess(response);
		}
	}
}
