using UnityEngine;

// The pieces' tap target.
[System.Serializable]
public class Button : MonoBehaviour {
	public static bool clickable;

	// True on the frame the left button goes down within half a unit of this button.
	public bool Clicked(){
		return clickable && Input.GetMouseButtonDown(0) && Vector2.Distance(Sys.MouseWorldPos(false),transform.position)<0.5f;
	}
}
