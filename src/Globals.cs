using UnityEngine;

public static class Globals {
	public static int gameState;
	public static int lastLv;
	public static int gammaId;
	// A wire of length 1 fills in 1/(lightSpeed*speedFactor) seconds: 0.5 s at speedFactor 1.
	public static float lightSpeed=2;
	public static Gamma gamma;
	public static Data data;
	public static Menu menu;
	public static GameController game;
	public static OutputController outc;

	public static void SaveProgress(){
		PlayerPrefs.SetInt("lastLv",lastLv);
	}
	public static void SaveGamma(){
		PlayerPrefs.SetInt("gammaId",gammaId);
	}
}
