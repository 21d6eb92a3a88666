/*
 * Static helpers for a timestamp, in-place array shuffles and finding a camera by name.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Utils : MonoBehaviour
{
	public static int getTimeStamp ()
	{
		DateTime epochTime = new DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		// Seconds elapsed since the instant built above, truncated to int.
		return (int)(DateTime.UtcNow - epochTime).TotalSeconds;
	}

	public static UnityScript.Lang.Array randomizeArray ( UnityScript.Lang.Array arr )
	{
		for (int i = arr.length - 1; i > 0; i--)
		{
			// Range with int arguments excludes i, so n runs from 0 to i - 1 and each position i
			// is swapped with a strictly earlier one.
			int n = UnityEngine.Random.Range(0, i);
			object temp = arr[i];
			arr[i] = arr[n];
			arr[n] = temp;
		}
		return arr;
	}

	public static object[] randomizeBuiltinArray ( object[] arr, int seed )
	{
		// This sets the global UnityEngine.Random seed, so the same seed and length give the same
		// order, and later Random calls by any code continue from this seed.
		UnityEngine.Random.seed = seed;
		for (int i = arr.Length - 1; i > 0; i--)
		{
			int n = UnityEngine.Random.Range(0, i);
			object temp = arr[i];
			arr[i] = arr[n];
			arr[n] = temp;
		}
		return arr;
	}

	public static Camera getCamera ( string name )
	{
		Camera returnCam = null;
		int len = Camera.allCameras.Length;
		for (int i = 0; i < len; i++)
		{
			Camera cam = Camera.allCameras[i];
			// There is no break, so the last camera with the name wins. If none matches, a warning
			// is logged and null is returned.
			if (cam.name == name)
			{
				returnCam = cam;
			}
		}
		if (returnCam == null)
		{
			Debug.LogWarning("_-_-_ NO CAMERA _-_-_-_");
		}
		return returnCam;
	}

	public virtual void Main ()
	{
	}
}
