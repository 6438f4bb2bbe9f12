using UnityEngine;

[System.Serializable]
public class OutputController : MonoBehaviour {
	static Transform level;
	static Output[] outputs=new Output[0];

	public void Awake(){
		Globals.outc=this;
	}
	// Collects every Output of the current level, inactive ones too. The level last placed in
	// levelContainer is current: the one it replaces is destroyed only at the end of the frame.
	public static void Refresh(){
		Transform container=Globals.game.levelContainer;
		level=container.GetChild(container.childCount-1);
		outputs=level.GetComponentsInChildren<Output>(true);
	}
	// Links each active output to an active output of another piece within 0.1 units.
	public void RefreshBounds(bool refresh){
		if(refresh){
			Refresh();
		}
		foreach(Output a in outputs){
			a.assignedInput=null;
			if(!a.gameObject.activeInHierarchy){
				continue;
			}
			foreach(Output b in outputs){
				if(b.gameObject.activeInHierarchy && Piece(a)!=Piece(b) && Vector3.Distance(a.transform.position,b.transform.position)<0.1f){
					a.assignedInput=b;
				}
			}
		}
	}
	// The piece is the output's ancestor that sits directly in the level.
	static Transform Piece(Output output){
		Transform t=output.transform;
		while(t.parent!=level){
			t=t.parent;
		}
		return t;
	}
}
