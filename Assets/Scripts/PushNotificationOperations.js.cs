/*
 * A component with no behaviour beyond an empty Main method.
 */
using System;
using UnityEngine;

[Serializable]
public class PushNotificationOperations : MonoBehaviour
{
	public virtual void Main ()
	{
	}
}
