/*
 * Rotates this piece a quarter turn on each button click and then re-evaluates which of its
 * outputs stay shown. On the first Update and after every turn, UpdateOuts shows all outputs at z
 * 0 and calls Globals.outc.RefreshBounds. It then hides any output left without an assigned input
 * and refreshes again.
 */
using UnityEngine;

[System.Serializable]
public class TConductor : MonoBehaviour {
	public GameObject wire;
	public GameObject wireN;
	public Output[] outputs; //Select which outputs are available to be wired to
	public Button button;
	
	public AudioClip sfx_Switch;
	
	bool isStarted;
	bool lineFinished;
	float startTime;
	float length;
	
	bool inputsFlag; //becomes true after the first frame
	
	public void Start () {
		length = 1f;
		sfx_Switch = Globals.game.audioDefine.switcher;
		}
	
	public void Update () {
		if(!inputsFlag) {
			UpdateOuts();
			
			inputsFlag = true;
			}
		
		if(button.Clicked()) {
			Vector3 eulAngles = transform.localEulerAngles;
			// Mathf.Repeat keeps the angle in [0, 360), so z 0 becomes 270 rather than -90.
			float newAngle = Mathf.Repeat(eulAngles.z - 90f, 360f);
			transform.localEulerAngles = new Vector3(eulAngles.x, eulAngles.y, newAngle);
			
			UpdateOuts();
			
			GetComponent<AudioSource>().clip = sfx_Switch;
			// Random pitch between 0.96 and 1.04 makes repeated clicks sound slightly different.
			GetComponent<AudioSource>().pitch = Random.Range(0.96f, 1.04f);
			GetComponent<AudioSource>().Play();
			}
			
		}
		
	public void StartLine() {
		
		}
		
	public void SetReverse(bool state) {
		
		if(state) {
			// The wire material's "_Dir" value is -1 when reversed and 1 otherwise.
			wire.GetComponent<Renderer>().material.SetFloat("_Dir", -1f);
			}
		else {
			wire.GetComponent<Renderer>().material.SetFloat("_Dir", 1f);
			}
		}
	
	public void UpdateOuts() {
		
		for(int i=0; i<outputs.Length; i++) {
			
			//Be ready to light up the point
			outputs[i].gameObject.SetActive(true);
			outputs[i].boundPoint.gameObject.SetActive(true);
			
			//Pop the output out at the start
			float zPos = 0f;
			outputs[i].transform.parent.localPosition = new Vector3(outputs[i].transform.parent.localPosition.x, outputs[i].transform.parent.localPosition.y, zPos);
			}
		Globals.outc.RefreshBounds(false);

		//Refresh all points
		for(int i=0; i<outputs.Length; i++) {
			// The assignment is read after the first refresh, which ran with every output active.
			if(outputs[i].assignedInput == null) {
				outputs[i].gameObject.SetActive(false);
				outputs[i].boundPoint.gameObject.SetActive(false);
				
				//Unpop the output
				float zPos = 0.5f;
				outputs[i].transform.parent.localPosition = new Vector3(outputs[i].transform.parent.localPosition.x, outputs[i].transform.parent.localPosition.y, zPos);
				}
			}
		Globals.outc.RefreshBounds(false);
		}
		
}
