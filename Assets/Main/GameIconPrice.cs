/*
 * Writes a price, places the coin icon just left of the text, then shifts the whole group
 * horizontally based on the combined bounds of its child renderers.
 */
using System;
using UnityEngine;

[Serializable]
public class GameIconPrice : MonoBehaviour {
 public TextMesh textMesh;
 public GameObject coinIcon;
 
 public virtual void  setPrice (int price){ 
  this.textMesh.text = price .ToString ();
  // Puts the icon's centre half its width left of the text's left edge, so the icon's right edge
  // meets the text.
  float iconToPriceOffset = this.textMesh.gameObject.renderer.bounds.min.x - coinIcon.renderer.bounds.extents.x;
  coinIcon.transform.position = new Vector3(iconToPriceOffset, coinIcon.transform.position.y, coinIcon.transform.position.z);
  // Starting from the object's own position keeps that point inside the combined bounds.
  Bounds bounds = new Bounds(transform.position, Vector3.zero);
  Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
  for (int i = 0; i < renderers.Length; i++) {
   bounds.Encapsulate(renderers[i].bounds);
  } // for
  // For example, local x 0 and a bounds centre at parent-local x 2.5 give leftX 0.6 and a new x of
  // -0.6.
  float leftX = transform.parent.InverseTransformPoint (bounds.center).x - 1.9f;
  float delta = transform.localPosition.x - leftX;
  transform.localPosition = new Vector3(delta, transform.localPosition.y, transform.localPosition.z);
 }
 
 public virtual void  enable (bool status){ 
  this.textMesh.gameObject.renderer.enabled = status;
  coinIcon.gameObject.renderer.enabled = status;
 }
}
