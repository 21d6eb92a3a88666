/*
 * Stores booleans in PlayerPrefs as the integers 1 and 0.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPrefsProxy : MonoBehaviour
{
	public static void SetBool ( string key, bool  value )
	{
		PlayerPrefs.SetInt(key, (!value ? 0 : 1));
	}

	public static bool GetBool ( string key )
	{
		int intValue = PlayerPrefs.GetInt(key);
		// Only exactly 1 reads as true, and a missing key yields 0 and so false.
		return intValue == 1;
	}

	public static bool GetBool ( string key, bool  defaultValue )
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return GetBool(key);
	}

	public virtual void Main ()
	{
	}
}
