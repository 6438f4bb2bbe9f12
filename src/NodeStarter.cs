using UnityEngine;
using System.Collections;

[System.Serializable]
public class NodeStarter : MonoBehaviour {
	// Each starter takes its number from id; GameController.ClearLevel sets it back to zero.
	public static int id;
	public int number;
	public Output output;
	public Button button;
	public bool started;
	public bool disabling;
	public UnityScript.Lang.Array outputTree;

	public void Awake(){
		number=id;
		id++;
	}
	public void Update(){
		if(button.Clicked() && !started && Globals.gameState==State.game){
			started=true;
			outputTree=new UnityScript.Lang.Array();
			outputTree.Push(output);
			output.starter=this;
			output.AssignNext();
			output.isWorkOut=true;
			GetComponent<AudioSource>().Play();
		}
		// Current from another starter reaching this one is a short circuit.
		if(output.isInput && output.starter!=this && Globals.gameState==State.game){
			Globals.gameState=State.gameOver;
		}
	}
	public IEnumerator StopAudio(){
		disabling=true;
		AudioSource source=GetComponent<AudioSource>();
		while(source.volume>0){
			source.volume-=Time.deltaTime;
			yield return null;
		}
		source.Stop();
	}
}
