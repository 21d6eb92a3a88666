/*
 * A floor tile that can tint its parts, fall or rise with the TileFall animation, and show an
 * arrow turned to a direction. Tiles marked as column ignore tinting and collapsing. reset uses
 * all three to return a tile to its plain look.
 */
using System;
using UnityEngine;

[Serializable]
public class FallingFloorTile : MonoBehaviour {
	
	public bool column = false;
	public int xPos;
	public int zPos;
	public ArrowDirection arrowDirection;
	public bool collapsed = false;
	public GameObject arrow;
	public GameObject[] parts;
	
	public virtual void Start () {
		// Start clears direction and collapsed state whatever the inspector held.
		arrowDirection = ArrowDirection.NONE;
		collapsed = false;
	}	
	
	public virtual void enlite (bool status, Color col) {
		if (!column) {
			foreach (GameObject part in parts) {
				if (status) {
					// Only exact green or red gives a tint, so any other colour with status true
					// leaves the parts unchanged.
					if (col == Color.green) {
						part.renderer.material.color = new Color(0.67f, 0.97f, 0.66f);
					} else if (col == Color.red) {
						part.renderer.material.color = new Color(1.0f, 0.3f, 0.3f);
					}
				} else {
					part.renderer.material.color = Color.white;
				}
			}
		}
	}	
	
	public virtual void collapse (bool status) {
		if (!column) {
			collapsed = status;
			if (collapsed) {
				// Collapsing plays the clip forward from time 0 at 1.5x speed. Restoring below
				// starts at the clip's end with negative speed so it plays backward.
				animation["TileFall"].time = 0;
				animation["TileFall"].speed = 1.5f;
				animation.Play();
			} else {
				animation["TileFall"].time = animation["TileFall"].length;
				animation["TileFall"].speed = -1.3f;
				animation.Play();
			}
		}
	}
	
	public virtual void showArrow (bool status, ArrowDirection direction) {
		arrow.renderer.enabled = status;
		// Each direction maps to a Y angle: UP 90, RIGHT 180, DOWN 270, LEFT 0. NONE keeps the
		// current angle, but the direction is still stored.
		switch (direction) {
			case ArrowDirection.UP:
				arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x, 90, arrow.transform.eulerAngles.z);
				break;
			
			case ArrowDirection.RIGHT:
				arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x, 180, arrow.transform.eulerAngles.z);
				break;
			
			case ArrowDirection.DOWN:
				arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x, 270, arrow.transform.eulerAngles.z);
				break;
			
			case ArrowDirection.LEFT:
				arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x, 0, arrow.transform.eulerAngles.z);
				break;
			
			default:
				break;
		}
		arrowDirection = direction;
	}	
	
	/// <summary>
	/// Hiding clears the stored direction, while showing through this overload keeps the last one.
	/// </summary>
	public virtual void showArrow (bool status) {
		arrow.renderer.enabled = status;
		if (!status) arrowDirection = ArrowDirection.NONE;
	}	
	
	public virtual void remove () {
		Destroy(gameObject);
		iTween.Stop(gameObject);
	}	
	
	public virtual void reset () {
		// With status false the colour argument is ignored and the parts go white.
		enlite(false, Color.white);
		// Only a fallen tile plays the reverse clip, so an upright tile is not animated.
		if (collapsed) { 
			collapse(false);
		}
		showArrow(false);
	}	
	
	public virtual void elevate (GameObject elevatorPrefab) {

	}
}
