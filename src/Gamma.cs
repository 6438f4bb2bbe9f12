using UnityEngine;

// One palette; GammaSwitcher.colorID names one of its fields.
[System.Serializable]
public class Gamma {
	public Color main;
	public Color wire0;
	public Color wire1;
	public Color starter0;
	public Color starter1;
}
