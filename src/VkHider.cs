/*
 * Hides its GameObject unless the system language is Russian.
 */
using UnityEngine;

[System.Serializable]
public class VkHider : MonoBehaviour
{
	public void Start()
	{
		if (Application.systemLanguage != SystemLanguage.Russian)
		{
			gameObject.SetActive(false);
		}
	}
}
