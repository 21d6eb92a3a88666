/*
 * Holds static tables that map store product ids to internal product names, and getStoreId looks a
 * name up in reverse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProductsIDs : MonoBehaviour
{
	[NonSerialized]
	public static Hashtable VALUES = new Boo.Lang.Hash();

	[NonSerialized]
	public static Hashtable IOS_IDS = new Boo.Lang.Hash{ {"sw_removeAds", "removeAds"} };

	[NonSerialized]
	public static Hashtable AMAZON_IDS = new Boo.Lang.Hash();

	[NonSerialized]
	public static Hashtable GOOGLE_IDS = new Boo.Lang.Hash{ {"swa_removeads", "removeAds"} };

	public static string getStoreId ( string pid, Hashtable storeIds )
	{
		string res = null;
		System.Collections.IEnumerator it = UnityRuntimeServices.GetEnumerator(storeIds);
		while (it.MoveNext())
		{
			DictionaryEntry item = ((DictionaryEntry)it.Current);
			// Returns the key of the first entry whose value equals pid. For the table holding
			// {"sw_removeAds", "removeAds"}, pid "removeAds" gives "sw_removeAds". An empty table
			// or no match returns null.
			if (RuntimeServices.EqualityOperator(item.Value, pid))
			{
				res = item.Key as string;
				break;
			}
		}
		return res;
	}

	public virtual void Main ()
	{
	}
}
