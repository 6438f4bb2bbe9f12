/*
 * Holds a length and an array of outputs, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class PathLine : MonoBehaviour {
	public float length;
	public Output[] outputs;
}
