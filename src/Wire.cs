/*
 * Stores source and destination points and caches the attached PathLine.
 */
using UnityEngine;

[System.Serializable]
public class Wire : MonoBehaviour
{
	public Vector2 srcPoint;

	public Vector2 destPoint;

	private PathLine pl;

	public void Start()
	{
        pl = GetComponent<PathLine>();
	}
}
