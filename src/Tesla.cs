/*
 * Fires once, on the first frame its output is assigned. It copies that output's starter and hands
 * it to every TeslaDetector within range, which advances each detector's output. It then brightens
 * its own sprite and each reached detector's sprite, and plays the blot clip at a slightly
 * randomised pitch.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tesla : MonoBehaviour
{
	public Output output;

	public NodeStarter starter;

	private bool activated;

	private AudioSource AS;

	private void Awake ()
	{
		AS = GetComponent<AudioSource>();
		AS.clip = Globals.game.audioDefine.blot; 
	}

	public void Update()
	{
		if (!activated)
		{
			if (output.isAssigned)
			{
				starter = output.starter;
				// Generate runs before activated is set, but activated is set in the same frame,
				// so detectors are reached only once.
				Generate();
				StartCoroutine(LightUp(GetComponent<SpriteRenderer>()));
				GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.95f, 1.05f);
				GetComponent<AudioSource>().Play();
				activated = true;
			}
		}
	}

	public void Generate()
	{
		TeslaDetector[] detectors = FindObjectsOfType<TeslaDetector>();
		for (int i = 0; i < detectors.Length; i++)
		{
			// The range test is strictly less than 4.5 units. A detector at 4.4 is reached; one at
			// exactly 4.5 is not.
			if (Vector3.Distance(transform.position, detectors[i].transform.position) < 4.5f)
			{
				detectors[i].output.starter = starter;
				detectors[i].output.AssignNext();
				StartCoroutine(LightUp(detectors[i].GetComponent<SpriteRenderer>()));
				// This is set only when at least one detector is in range.
				output.isWorkOut = true;
			}
		}
	}

	public IEnumerator LightUp(SpriteRenderer spr)
	{
		bool flag = false;
		float timer = Time.realtimeSinceStartup;
		Color startColor = spr.color;
		while (!flag)
		{
			// Real time is used, so the fade ignores Time.timeScale. val reaches 1 after 0.125 s.
			// The loop stops on the frame val passes 1, and Color.Lerp clamps, so the last colour
			// is exactly wire1.
			float val = (Time.realtimeSinceStartup - timer) * 8f;
			if (val > 1f)
			{
				flag = true;
			}
			spr.color = Color.Lerp(startColor, Globals.gamma.wire1, val);
			yield return null;
		}
	}
}
