/*
 * Component whose public Main method has an empty body and does nothing.
 */
using UnityEngine;

public class FallingFloorLevels : MonoBehaviour
{
	public void Main ()
	{
	
	}
}
