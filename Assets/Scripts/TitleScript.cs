/*
 * On wake, starts the fader's fade-out and slides this object into place.
 */
using UnityEngine;
using Boo.Lang;

public class TitleScript : MonoBehaviour 
{
	public void Awake()
	{
		StartCoroutine(BlackFader.instance.fadeOut());
		// Animates from y 7 back to the current position over one second, easing out.
		iTween.MoveFrom(gameObject, new Hash{{"y", 7}, {"time", 1}, {"easetype", "easeOutQuad"}}); 
	}

	public void Main()
	{
	}
}
