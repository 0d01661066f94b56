using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Registers transforms by RefName in a global static table for lookup from anywhere.
/// </summary>
public class TransfromRef : MonoBehaviour
{

	public string RefName;


	public static Dictionary<string, TransfromRef> All_Ref_TR = new Dictionary<string, TransfromRef>();

	public void Awake()
	{
		// The first registrant keeps the name. Later duplicates are not registered.
		if (All_Ref_TR.ContainsKey(RefName) == false)
		{
			All_Ref_TR.Add(RefName, this);
		}
	}

	public void OnDestroy()
	{
		// Removes the entry only when this instance is the one registered under the name.
		TransfromRef registered;
		if (All_Ref_TR.TryGetValue(RefName, out registered) && object.ReferenceEquals(registered, this))
		{
			All_Ref_TR.Remove(RefName);
		}
	}

	public static TransfromRef Find(string Name)
	{
		if (All_Ref_TR.ContainsKey(Name))
		{
			return All_Ref_TR[Name];
		}

		return null;
	}
}
