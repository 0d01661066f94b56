using System;
using System.Collections.Generic;
using System.Linq;
using common;
using common.dto.web;
using common.net.msg;
using common.net.msg.web;
using common.util;
using Xunit;
using request = common.net.msg.web.request;
using response = common.net.msg.web.response;

namespace Tests.Web
{
	// The pairing the web client sends by, and the owned-list rules the deck and collection windows read.
	public class MessageTests
	{
		[Fact]
		public void EachRequestHasItsOwnPathAndIsAnsweredByTheResponseOfItsNameOrTheBareHeader()
		{
			var messages = new manager();
			messages.initialize(typeof(MessageTests).Assembly);
			var library = typeof(manager).Assembly;

			foreach (var type in library.GetTypes().Where(t => t.IsSubclassOf(typeof(request.header))))
			{
				var req = (request.header)Activator.CreateInstance(type);
				string path = req.get_uri_path();

				Assert.StartsWith("api/", path);
				Assert.Equal(path, messages.find_uri_by_type(type));
				Assert.Equal(type, messages.find_request_type(path));
				// The response is the response class of the same name, or the bare header when
				// none exists.
				Assert.Equal(library.GetType("common.net.msg.web.response." + type.Name) ?? typeof(response.header), req.get_response_type(messages));
				// Every request is sent synchronously.
				Assert.Equal(trans.SYNC, req.get_transaction_type());
			}
			Assert.Null(messages.find_response_type("api/none"));
		}

		static List<STARCARD> Owned()
		{
			singleton<GameDB>.instance.initialize(new GameDB_Loader());
			return new List<STARCARD>
			{
				new STARCARD { STARCARD_UID = 1, STARCARD_ID = 2001 },
				new STARCARD { STARCARD_UID = 2, STARCARD_ID = 1001 },
				new STARCARD { STARCARD_UID = 3, STARCARD_ID = 1002 },
				new STARCARD { STARCARD_UID = 4, STARCARD_ID = 3001, DESTROY = 1 },
			};
		}

		[Fact]
		public void ADeckKeepsASetEffectOnlyWhileItsCardsMeetIt()
		{
			var owned = Owned();
			var deck = new DECK { DECK_NUM = 1, DECK_SLOT_3 = 1, DECK_SLOT_5 = 2, BUFF_ID_1 = 2 };
			var decks = new List<DECK> { deck };

			// DECK_SLOT_n lands at index n-1 of the eight entries: slot 3 at index 2, slot 5 at
			// index 4.
			Assert.Equal(new long[] { 0, 0, 1, 0, 2, 0, 0, 0 }, decks.deck_in_starcard_get_list(1));
			// An unknown deck number gives an empty list.
			Assert.Empty(decks.deck_in_starcard_get_list(2));
			Assert.True(deck.check_set_buff(owned));

			// Set_Debut_3 wants two black Debut cards; Set_Duet a male and a female normal card.
			deck.BUFF_ID_2 = 3;
			Assert.False(deck.check_set_buff(owned));
			deck.BUFF_ID_2 = 1;
			Assert.False(deck.check_set_buff(owned));
			deck.DECK_SLOT_3 = 0;
			deck.BUFF_ID_1 = 0;
			deck.BUFF_ID_2 = 0;
			// With no set effect chosen, the check passes whatever the cards.
			Assert.True(deck.check_set_buff(owned));
		}

		[Fact]
		public void ACollectionRewardWaitsOnceEveryCardIsOwnedUntilItIsTaken()
		{
			var owned = Owned();

			// A ready collection stays true until a reward entry for it exists; collection 2 is
			// never ready here.
			Assert.Equal(new[] { (1, true), (2, false), (3, true) },
				owned.check_collection_reward_list(new List<COLLECTION_REWARD>()).Select(p => (p.Key, p.Value)));
			Assert.Equal(new[] { (1, false), (2, false), (3, true) },
				owned.check_collection_reward_list(new List<COLLECTION_REWARD> { new COLLECTION_REWARD { COLLECTION_ID = 1 } }).Select(p => (p.Key, p.Value)));
		}
	}
}
