/*
 * Drives a rotatable gate with four outputs. Indices 2 and 3 are side gates shown by lineR and
 * lineL; 0 and 1 are the wire's ends. A side assignment opens the wire once. A later end
 * assignment fills the wire over time and then passes starter and speed to the remaining non-input
 * outputs. If an end is assigned while the wire is still closed, the gate dead-ends for good. Each
 * click rotates it 90 degrees.
 */
using UnityEngine;

[System.Serializable]
public class Transistor : MonoBehaviour
{
	public GameObject wire;

	public GameObject lineL;

	public GameObject lineR;

	public Output[] outputs;

	public Button button;

	public AudioClip sfx_Open;

	public AudioClip sfx_Deadend;

	public AudioClip sfx_Switch;  // splash 4

	private bool fxFlag;

	private bool activated;

	private bool isStarted;

	private bool lineFinished;

	private float startTime;

	private float length;

	private NodeStarter starter;

	private Output assignedOut;

	private float speedFactor;

	private void Awake()
	{
		sfx_Open = Globals.game.audioDefine.transistor;
		sfx_Deadend = Globals.game.audioDefine.transistorDeadeend;
		sfx_Switch = Globals.game.audioDefine.splash_4;
	}

	public void Start()
	{
		length = 1f;
	}
	
	public void Update()
	{
		if (outputs != null)
		{
			// Each side line is visible exactly while its output has an assigned input.
			if (outputs[2].assignedInput != null)
			{
				if (!lineR.activeSelf)
				{
					lineR.SetActive(true);
				}
			}
			else
			{
				if (lineR.activeSelf)
				{
					lineR.SetActive(false);
				}
			}
			
			if (outputs[3].assignedInput != null)
			{
				if (!lineL.activeSelf)
				{
					lineL.SetActive(true);
				}
			}
			else
			{
				if (lineL.activeSelf)
				{
					lineL.SetActive(false);
				}
			}
			
			if (outputs[2].isAssigned || outputs[3].isAssigned)
			{
				// fxFlag makes the open effect happen only once. Both side outputs are marked
				// worked out, even when only one is assigned.
				if (!fxFlag)
				{
					var scale = wire.transform.localScale;
					scale.y = 1;
					wire.transform.localScale = scale;
					GetComponent<AudioSource>().clip = sfx_Open;
					GetComponent<AudioSource>().Play();
					fxFlag = true;
					outputs[2].isWorkOut = true;
					outputs[3].isWorkOut = true;
					if (outputs[2].isAssigned)
						lineR.GetComponent<SpriteRenderer>().color = Globals.gamma.wire1;
					if (outputs[3].isAssigned)
						lineL.GetComponent<SpriteRenderer>().color = Globals.gamma.wire1;
				}
			}

			if (!activated)
			{
				if ((outputs[0].isAssigned || outputs[1].isAssigned))
				{
					// activated is set on both branches. A dead end is therefore final, even if a
					// side gate opens later.
					if (fxFlag)
					{
						starter = outputs[1].starter;
						assignedOut = outputs[1];
						speedFactor = outputs[1].speedFactor;
						// outputs[0] takes precedence over outputs[1] and reverses the fill
						// direction.
						if (outputs[0].isAssigned)
						{
							SetReverse(true);
							starter = outputs[0].starter;
							assignedOut = outputs[0];
							speedFactor = outputs[0].speedFactor;
						}
						isStarted = true;
						// Backdating by one smoothed frame makes the first frame already show some
						// fill.
						startTime = Time.time - Time.smoothDeltaTime;
					}
					else
					{
						GetComponent<AudioSource>().clip = sfx_Deadend;
						GetComponent<AudioSource>().Play();
						if (outputs[0].isAssigned)
							outputs[0].isWorkOut = true;
						if (outputs[1].isAssigned)
							outputs[1].isWorkOut = true;
					}
                    activated = true;
				}
			}
		}
		
		if (isStarted && !lineFinished)
		{
			// With length 1 and lightSpeed times speedFactor equal to 2, the fill reaches 1 after
			// 0.5 s.
			float lerpValue = ((Time.time - startTime) / length) * Globals.lightSpeed * speedFactor;
			wire.GetComponent<Renderer>().material.SetFloat("_Fill", lerpValue);
			if (lerpValue >= 1f)
			{
				lineFinished = true;
				for (int i = 0; i < outputs.Length; i++)
				{
					// Inputs and both side gates are skipped, so only the wire's far end is
					// advanced.
					if (!outputs[i].isInput && !outputs[i].Equals(outputs[2]) && !outputs[i].Equals(outputs[3]))
					{
						outputs[i].starter = starter;
						outputs[i].speedFactor = speedFactor;
						assignedOut.isWorkOut = true;
						outputs[i].AssignNext();
					}
				}
			}
		}
		if (button.Clicked())
		{
			Vector3 angles = transform.localEulerAngles;
			// Mathf.Repeat keeps the angle in [0, 360). For example, 0 becomes 270.
			angles.z = Mathf.Repeat(angles.z - 90f, 360f);
			transform.localEulerAngles = angles;
			Globals.outc.RefreshBounds(false);
			// Line visibility is updated in the click frame rather than waiting for the next
			// Update.
			RefreshGates();
			GetComponent<AudioSource>().clip = sfx_Switch;
			GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.96f, 1.04f);
			GetComponent<AudioSource>().Play();
		}
	}

	public void SetReverse(bool state)
	{
		// The shader reads _Dir as the fill direction: -1 is reversed, 1 is normal.
		if (state)
			wire.GetComponent<Renderer>().material.SetFloat("_Dir", -1f);
		else
			wire.GetComponent<Renderer>().material.SetFloat("_Dir", 1f);
	}
	
	public void RefreshGates()
	{
		if (outputs[2].assignedInput != null)
			lineR.SetActive(true);
		else
			lineR.SetActive(false);
		if (outputs[3].assignedInput != null)
			lineL.SetActive(true);
		else
			lineL.SetActive(false);
    }
}
