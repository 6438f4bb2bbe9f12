/*
 * Holds the Output that a nearby Tesla passes its starter to.
 */
using UnityEngine;

[System.Serializable]
public class TeslaDetector : MonoBehaviour
{
	public Output output;

	public void Start()
	{
	}

	public void Update()
	{
	}
}
