using System;
using UnityEngine;

[Serializable]
public class GameIconPrice : MonoBehaviour {
 public TextMesh textMesh;
 public GameObject coinIcon;
 
 public virtual void  setPrice (int price){ 
  this.textMesh.text = price .ToString ();
  float iconToPriceOffset = ((Component)this.textMesh).gameObject.renderer.bounds.min.x - coinIcon.renderer.bounds.extents.x;
  coinIcon.transform.position = new Vector3(iconToPriceOffset, coinIcon.transform.position.y, coinIcon.transform.position.z);
  Bounds bounds = new Bounds(((Component)this).transform.position, Vector3.zero);
  Renderer[] renderers = null;
  renderers = ((Component)this).gameObject.GetComponentsInChildren<Renderer>();
  int i = 0;
  Renderer[] data = renderers;
  int length = data.Length;
  for (; i < length; i++) {
   Renderer renderer = data[i];
   bounds.Encapsulate(renderer.bounds);
  } // for
  float leftX = ((Component)this).transform.parent.InverseTransformPoint (bounds.center).x - 1.9f;
  float delta = ((Component)this).transform.localPosition.x - leftX;
  ((Component)this).transform.localPosition = new Vector3(delta, ((Component)this).transform.localPosition.y, ((Component)this).transform.localPosition.z);
 }
 
 public virtual void  enable (bool status){ 
  ((Component)this.textMesh).gameObject.renderer.enabled = status;
  coinIcon.gameObject.renderer.enabled = status;
 }
}
