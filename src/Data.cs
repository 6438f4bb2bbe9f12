using UnityEngine;

[System.Serializable]
public class Data : MonoBehaviour {
	public Gamma[] gamma;
	public GameObject pfb_win;
	public GameObject pfb_gameOver;

	public void Awake(){
		// The saved level and theme are read back before any Start uses them.
		Globals.data=this;
		Globals.lastLv=PlayerPrefs.GetInt("lastLv",0);
		Globals.gammaId=PlayerPrefs.GetInt("gammaId",0);
		Globals.gamma=gamma[Globals.gammaId];
	}
}
