/*
 * Once its output is assigned, takes the output's starter, marks the output as working and turns
 * wire1-coloured. One second of scaled time later it sets hasFinished; activated makes this happen
 * only once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NodeFinish : MonoBehaviour {
	public Output output;
	public NodeStarter starter;
	public bool activated;
	public bool hasFinished;

	public void Update(){
		if(!activated && output.isAssigned){
			activated=true;
			starter=output.starter;
			output.isWorkOut=true;
			GetComponent<SpriteRenderer>().color=Globals.gamma.wire1;
			StartCoroutine(Finish());
		}
	}
	IEnumerator Finish(){
		yield return new WaitForSeconds(1);
		hasFinished=true;
	}
}
