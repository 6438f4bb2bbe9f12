using UnityEngine;

public static class Sys {
	// The mouse in world units: the screen centred on the origin and 10 units high, snapped to 0.25
	// when snap is true (DrawLine.MouseWorldPos), exact when not (DrawLine.MouseWorldPos1).
	public static Vector2 MouseWorldPos(bool snap){
		Vector2 screenPos = Input.mousePosition - (Vector3)new Vector2 (Screen.width / 2f , Screen.height / 2f) ;
		Vector2 worldPosition = screenPos / (Screen.height / 10f);
		if(snap){
			worldPosition = new Vector2 (Mathf.Round(worldPosition.x *4)*0.25f, Mathf.Round(worldPosition.y *4) *0.25f);
		}
		return worldPosition;
	}
	public static int BoolToInt(bool value){
		return value?1:0;
	}
	// A lerp eased by smoothstep: slow at both ends, halfway at t 0.5.
	public static float SmoothLerp(float a,float b,float t){
		return Mathf.Lerp(a,b,t*t*(3f-2f*t));
	}
}
