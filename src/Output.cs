using UnityEngine;

// A connector point at a piece's end; assignedInput is the output of another piece on the same spot.
[System.Serializable]
public class Output : MonoBehaviour {
	public int id;
	public Output boundPoint;
	public Output assignedInput;
	public NodeStarter starter;
	public float speedFactor=1;
	public bool isAssigned;
	public bool isWorkOut;
	public bool isInput;

	// Hands the current on to the linked output, which joins the starter's tree.
	public void AssignNext(){
		if(assignedInput==null){
			return;
		}
		assignedInput.starter=starter;
		assignedInput.speedFactor=speedFactor;
		assignedInput.isAssigned=true;
		assignedInput.isInput=true;
		starter.outputTree.Push(assignedInput);
	}
}
