/*
 * Keeps a static registry of clickable objects and sends clicks to them. addObject stores each
 * object with its callback name, target, camera and parameters. On HitState.Down, Update casts a
 * ray from each entry's camera, and the first entry whose collider or rigidbody was hit gets its
 * callback sent with SendMessage. The list is static, so every instance shares it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InteractionUtils : MonoBehaviour
{
	[NonSerialized]
	public static int raycastDepth = 100;

	[NonSerialized]
	private static List<Hashtable> objects = new List<Hashtable>();

	public static void addObject ( GameObject go, string callback, GameObject callbackTarget, Camera cam, Hashtable  @params )
	{
		// An object with neither a collider nor a rigidbody is not registered, because the
		// collider and rigidbody checks in Update could never match it.
		if (go.collider != null || go.rigidbody != null)
		{
			Hashtable new_obj = new Boo.Lang.Hash{
				{"go", go},
				{"callback", callback},
				{"callbackTarget", callbackTarget},
				{"cam", cam},
				{"params", @params}
			};
			// There is no duplicate check, so registering the same object twice gives two entries.
			objects.Add(new_obj);
		}
		else
		{
			print("YOU NEED TO ADD COLLIDER OR RIGIDBODY TO THE OBJECT YOU WANT TO CLICK !!!");
		}
	}

	public static void addObject ( GameObject go, string callback, GameObject callbackTarget, Camera cam )
	{
		addObject(go, callback, callbackTarget, cam, null);
	}

	public static void addObject ( GameObject go, string callback, GameObject callbackTarget )
	{
		addObject(go, callback, callbackTarget, Camera.main, null);
	}

	public static void removeObject ( GameObject go )
	{
		for (int i = 0; i < objects.Count; i++)
		{
			Hashtable obj = objects[i];
			GameObject tmp_go = obj["go"] as GameObject;
			if (go == tmp_go)
			{
				// Only the first matching entry is removed.
				objects.RemoveAt(i);
				break;
			}
		}
	}

	public virtual void Update ()
	{
		for (int i = 0; i < objects.Count; i++)
		{
			Hashtable obj = objects[i];
			Camera cam = obj["cam"] as Camera;
			if (CursorUtils.ray(cam) != null)
			{
				if (CursorUtils.hitState() == HitState.Down)
				{
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast((Ray)CursorUtils.ray(cam), out hit, raycastDepth))
					{
						GameObject btn = obj["go"] as GameObject;
						if ((btn.collider != null && hit.collider == btn.collider) || (btn.rigidbody != null && hit.rigidbody == btn.rigidbody))
						{
							GameObject go = obj["callbackTarget"] as GameObject;
							go.SendMessage(obj["callback"] as string, obj["params"], SendMessageOptions.DontRequireReceiver);
							// Stopping after the first match means at most one callback fires per
							// frame, even when several entries share the hit collider.
							break;
						}
					}
				}
			}
		}
	}

	public virtual void OnDestroy ()
	{
		// Because the list is static, destroying any instance empties the registry for all
		// objects.
		objects.Clear();
	}

	public virtual void Main ()
	{
	}
}
