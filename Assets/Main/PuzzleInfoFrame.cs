/*
 * Holds two text meshes, one for an amount and one for a type.
 */
using System;
using UnityEngine;

[Serializable]
public class PuzzleInfoFrame : MonoBehaviour {
 public TextMesh amountText;
 public TextMesh typeText;
}
