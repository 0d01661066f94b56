/*
 * Lobby tutorial topics, numbered zero to four in the order they are declared.
 */
namespace Client_LobbyTutorialData
{
	public enum TutorialType
	{
		WorldTour,
		CardDeck,
		Character,
		Store,
		Craft
	}
}
