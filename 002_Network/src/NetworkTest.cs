using UnityEngine;


public class NetworkTest : MonoBehaviour {

	/// <summary>
	/// Each NetworkTest gets its own dispatcher when constructed. Start and Update do nothing.
	/// </summary>
	public Network.Game.Dispatcher GameMessageDispatcher = new Network.Game.Dispatcher();

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
