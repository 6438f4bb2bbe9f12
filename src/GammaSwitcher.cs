/*
 * Colours its object's SpriteRenderer and UI Image with the Gamma field named by colorID, read by
 * reflection from Globals.gamma. This happens on Start, and again for every found switcher when
 * SwitchAll runs.
 */
using UnityEngine;

[System.Serializable]
public class GammaSwitcher : MonoBehaviour {
	// The name of a Gamma colour field, or "null" for none.
	public string colorID;

	public void Start(){
		Switch();
	}
	public void Switch(){
		if(colorID.Equals("null")){
			return;
		}
		Color col=(Color)typeof(Gamma).GetField(colorID).GetValue(Globals.gamma);
		SpriteRenderer spr=GetComponent<SpriteRenderer>();
		if(spr!=null){
			spr.color=col;
		}
		UnityEngine.UI.Image img=GetComponent<UnityEngine.UI.Image>();
		if(img!=null){
			img.color=col;
		}
	}
	public static void SwitchAll(){
		foreach(GammaSwitcher s in FindObjectsOfType<GammaSwitcher>()){
			s.Switch();
		}
	}
}
