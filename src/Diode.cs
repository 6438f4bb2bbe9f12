/*
 * Waits until the first output is assigned, then copies its starter and speed factor, fades the
 * triangle sprite toward the wire colour, and grows the wire shader's fill each frame. When the
 * fill reaches 1, it hands the speed and starter to the second output and calls AssignNext on it.
 * A button click turns the component by -90 degrees and plays the switch sound.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Diode : MonoBehaviour {
	public GameObject wire;
	public Output[] outputs;
	public Button button;
	
	public AudioClip sfx_Switch;
	
	public SpriteRenderer triangles;
	
	bool isStarted;
	bool lineFinished;
	public NodeStarter starter;
	float startTime;
	float length;
	float speedFactor;
	
	public Output assignedOut;
	
	
	public void Start () {
		length = 1.0f;
		sfx_Switch = Globals.game.audioDefine.switcher;
	}
	
	public void Update () {
		if(!isStarted && outputs[0].isAssigned)
		{
			isStarted = true;
			assignedOut = outputs[0];
			starter = outputs[0].starter;
			// Starting one smoothed frame back makes the first fill value already above zero.
			startTime = Time.time - Time.smoothDeltaTime ;
			speedFactor = outputs[0].speedFactor;
			
			StartCoroutine(LightUp(triangles));
			
		}
		
		if(isStarted && !lineFinished)
		{
			// With length 1, the fill reaches 1 after 1 / (lightSpeed * speedFactor) seconds.
			float val = ((Time.time - startTime)/ length )*Globals.lightSpeed*speedFactor;
			wire.GetComponent<Renderer>().material.SetFloat("_Fill", val);
			
			if(val >= 1)
			{
				lineFinished = true;
				
				// Both values are copied before AssignNext so the next output continues with them.
				outputs[1].speedFactor = speedFactor;
				outputs[1].starter = starter;
				
				outputs[1].AssignNext();
				
				assignedOut.isWorkOut = true;
			}
		}
		
		if(button.Clicked())
		{
			Vector3 angle = transform.localEulerAngles;
			// Repeat wraps negatives, e.g. 45 - 90 = -45 becomes 315.
			float rotZ = Mathf.Repeat (angle.z - 90.0f, 360.0f);
			transform.localEulerAngles = new Vector3(angle.x, angle.y, rotZ);
			Globals.outc.RefreshBounds(false);
			
			GetComponent<AudioSource>().clip = sfx_Switch;
			GetComponent<AudioSource>().pitch = Random.Range(0.96f, 1.04f);
			GetComponent<AudioSource>().Play();
			
		}
	}
	
	public void StartLine()
	{

	}
	
	public IEnumerator LightUp(SpriteRenderer spr)
	{
		bool flag = false;
		float timer = Time.realtimeSinceStartup;
		Color startColor = spr.color;
		float val;
		while(!flag)
		{
			// Uses real time, so the fade lasts about 1/8 second regardless of time scale.
			val = (Time.realtimeSinceStartup-timer)*8;
			if(val > 1)
			{
				flag = true;
			}
			
			spr.color = Color.Lerp(startColor, Globals.gamma.wire1, val);
			
			yield return 0;
		}
	}
	
}
