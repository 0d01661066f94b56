/*
 * Tool that renders every card of one kind and saves a screenshot of each. Awake makes the output
 * folder and initializes localization and the game database. It then collects the card IDs for
 * CompType, either all SM cards or the star cards of CardType, and creates one matching card view
 * under the Holder child. Start launches TakeShots, which shows each ID in turn, captures the
 * screen and waits a second before the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Singleton.Data;

public class TakeAllStarcardToScreenShot : MonoBehaviour 
{
	public enum ViewCardType
	{
		STARCARD_S,
		STARCARD_L,
		SMCARD,
	}

	public ViewCardType CompType;
	public GDE_StarCardGrade Grade;
	public GDE_StarCardType CardType;

	protected Transform Holder;

	private UIComponent_StarCard_L StarCard_L;
	private UIComponent_StarCard_S StarCard_S;
    private UIComponent_SMCard SMCard;

    protected List<int> AllCardIDList = new List<int>();

	// Use this for initialization
	void Awake () 
    {
        // In the editor, dataPath is the Assets folder, so this is a ScreenShots folder next to
        // it; a creation failure is only logged and setup continues.
        string dir = Application.dataPath + "/../ScreenShots";

        try
        {
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
        } 
        catch (System.Exception)
        {

            Debug.LogErrorFormat("Failed create screenshot directory. try = '{0}'", dir);
        }
        


		// Initialized before any card data is read below.
		Localization.Instance.Initialize();
		Localization.Instance.LoadBundleData();

		common.util.singleton<common.GameDB>.instance.initialize( new GameDB_Loader() );

        if (CompType == ViewCardType.SMCARD)
        {
            List<GDS_ClientDefine.GDS_SMCard> list = new List<GDS_ClientDefine.GDS_SMCard>();
            common.util.singleton<common.GameDB>.instance.GetAllSMCard(ref list);
            for (int i = 0, icount = list.Count; i < icount; ++i)
            {
                AllCardIDList.Add(list[i].ID);
            }
        }
        else
        {
            // Star cards are filtered by CardType; Grade is applied only when each card is shown.
            common.util.singleton<common.GameDB>.instance.GetAllStarCardIDs(CardType, ref AllCardIDList);
        }

		Holder = this.transform.FindChild( "Holder" );
		if( ViewCardType.STARCARD_S == CompType )
		{ 
			StarCard_S = UIComponent_StarCard_S.CreateComponent( Holder );
			StarCard_S.gameObject.SetActive( true );
		}
		else if( ViewCardType.STARCARD_L == CompType )
		{
			StarCard_L = UIComponent_StarCard_L.CreateComponent( Holder );
			StarCard_L.gameObject.SetActive( true );
		}
		else if( ViewCardType.SMCARD == CompType )
		{
			SMCard = UIComponent_SMCard.CreateComponenet( Holder );
			SMCard.gameObject.SetActive( true );
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Started by name, so it can also be stopped by name with StopCoroutine.
		this.StartCoroutine( "TakeShots" );
	}

	private IEnumerator TakeShots()
	{
		for( int index = 0, count = AllCardIDList.Count; index < count; ++index )
		{
			if( ViewCardType.STARCARD_S == CompType )
			{
				StarCard_S.SetNotOwnedDeck_ForPictureTool( AllCardIDList[ index ], Grade );
		        // S and L both write Starcard_<id>.png, so running the other size later replaces
		        // the earlier files.
		        Application.CaptureScreenshot (string.Format ("ScreenShots/Starcard_{0}.png", AllCardIDList[ index ]));
			}
			else if( ViewCardType.STARCARD_L == CompType )
			{
				StarCard_L.SetComponentForTool( AllCardIDList[ index ], Grade );
		        Application.CaptureScreenshot (string.Format ("ScreenShots/Starcard_{0}.png", AllCardIDList[ index ]));
			}
			else if( ViewCardType.SMCARD == CompType )
			{
                // SM cards take no grade; null goes in the second argument.
                SMCard.SetSMCard(AllCardIDList[index], null);
                Application.CaptureScreenshot(string.Format("ScreenShots/SMCard_{0}.png", AllCardIDList[index]));
			}

			// One shot per second: the next card is shown only after the wait.
			yield return new WaitForSeconds( 1f );
		}
	}
}
