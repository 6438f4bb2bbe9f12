/*
 * Registers itself as Globals.menu on Awake for the host and the game. On Start, with lastLv 1 for
 * example, level buttons 0 and 1 become interactable and button 2 does not. ShowWin reveals the
 * win screen.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour {
	public UnityEngine.UI.Button btn_Restart;
	public CanvasGroup fadePlane;
	public bool clickable;
	public Transform scr_Main;
	public Transform scr_LevelList;
	public Transform scr_Win;
	public GameObject inputBlocker;
	public UnityEngine.UI.Button[] levelButtons;

	public void Awake(){
		Globals.menu=this;
	}
	public void Start(){
		LevelListInit();
	}
	public void ShowWin(){
		scr_Win.gameObject.SetActive(true);
	}
	// Opens the levels up to the last one reached.
	public void LevelListInit(){
		for(int i=0;i<levelButtons.Length;i++){
			levelButtons[i].interactable=i<=Globals.lastLv;
		}
	}
}
