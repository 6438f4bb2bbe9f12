/*
 * Runs the level lifecycle. It loads level prefabs under a container with timed fade transitions,
 * watches the loaded level's finish and starter nodes every frame to decide win, next level or
 * failure, and saves progress through Globals. ChangeLevel_Yield and ResetStates_Yield run across
 * frames and block input while they run. When they end, they re-collect finishes and starters, set
 * the game state and clear levelEnded, which turns the checks in Update back on. Globals.gameState
 * is the shared switch these phases test and set.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class GameController:MonoBehaviour{
public Material lineMaterial;
public GameObject[] levels;
public AudioClipDefine audioDefine;
public CanvasRenderer levelNameLabel;
public Transform levelContainer;
public NodeFinish[] finishes;
public NodeStarter[] starters;
public bool levelEnded;
public float[] testAnges;
private int oldGameState;

/// <summary>
/// Registers this instance in Globals so other components can reach the controller.
/// </summary>
public void Awake(){ Globals.game=this; }


public void Start () {
	Globals.gameState=State.menu;
	// levelEnded stays true until a level-change or reset coroutine completes, so Update skips the
	// finish checks while the menu is shown.
	levelEnded=true;
	lineMaterial.SetColor("_Color",Globals.gamma.wire0);
	lineMaterial.SetColor("_FillColor",Globals.gamma.starter1);
}

public void Update () {
	// Winning takes two stages: when every finish is activated during play, the state moves to
	// finish, and a later frame where every finish has hasFinished advances the level. An empty
	// finishes array makes both flags true.
	if(!levelEnded){
		bool isEnded=true;
		bool isRestored=true;
		foreach(NodeFinish finish in finishes){
			if(!finish.hasFinished){
				isEnded=false;
			}
			if(!finish.activated){
				isRestored=false;
			}
		}
		
		if(isRestored && Globals.gameState==State.game){
			Globals.gameState= State.finish;
			Globals.menu.btn_Restart.interactable=false;
			AllLightDown();
			foreach (NodeFinish f in finishes ) {
				StartCoroutine(f.starter.StopAudio());
			}
			print("AllActivated");
			Instantiate (Globals.data.pfb_win, Vector3.zero, Quaternion.identity);
		}

		if(isEnded && Globals.gameState==State.finish){
			// Example with 3 levels: finishing index 2 gives 3, which is at least Length, so the
			// win screen shows and progress wraps to 0. Finishing index 1 gives 2, which is saved
			// and loaded.
			Globals.lastLv=Globals.lastLv+1;
			if(Globals.lastLv>=levels.Length){//GameEnded
				Globals.menu.ShowWin();
				Globals.lastLv=0;
				Globals.SaveProgress();
				print("game ended");
				levelEnded=true;
			}else{
				Globals.lastLv=Mathf.Clamp(Globals.lastLv,0,levels.Length-1);
				Globals.SaveProgress();
				Globals.menu.LevelListInit();
				StartCoroutine(ChangeLevel_Yield(Globals.lastLv));
				levelEnded=true;
				print("next level");
				// Ads appear after reaching an even level index, such as 2 or 4.
				if(Globals.lastLv%2==0){ 
				AdsControl.Instance.showAds();           
            	}
				
			}
		}
	}
	
	// Comparing with oldGameState makes this block run once per entry into gameOver; the reset and
	// level-change coroutines set it back to game.
	if(Globals.gameState==State.gameOver && (oldGameState!=State.gameOver)){	
		oldGameState=State.gameOver;
		AllLightDown();
		FadePlaneColor(Globals.gamma.wire0);
		
		Instantiate(Globals.data.pfb_gameOver,Vector3.zero,Quaternion.identity);
		
		StartCoroutine(ResetStatesDelayed(2.5f));
		StartCoroutine(FailDelayed(3.3f));
		Globals.menu.btn_Restart.interactable=false;
		print("Game Over");
	}
	Output[] outputTree=null;

	// A starter counts as exhausted only when it has started and its output tree is non-empty with
	// every output worked out. When all starters are exhausted during play, the level fails. With
	// no starters this block is skipped.
	if(starters.Length>0){
		bool noChances=true;
		foreach (NodeStarter s in starters ) {
			bool workOut=false;
			if(s.outputTree!=null){
				// outputTree keeps the array of the last starter with a non-null tree, and the
				// P-key dump below prints that array.
				outputTree=s.outputTree.ToBuiltin(typeof(Output)) as Output[];
			
				if(outputTree.Length>0){
					workOut=true;
					foreach (Output z in outputTree ) {
						if(!z.isWorkOut){
							workOut=false;
							print("NOT workout");
						}
					}
					if(workOut){
						// Audio is not stopped again while the starter is already disabling.
						if(!s.disabling){
						StartCoroutine(s.StopAudio());
						print("Stopped");
						}
					}
				}
			}				
				if(!s.started || !workOut){
					noChances=false;
				}
			
		}
		if(noChances &&!levelEnded && Globals.gameState==State.game){
			print("nochances2");
			AllLightDown();
			// Setting levelEnded stops this check and the win checks from firing again until a
			// coroutine clears it.
			levelEnded=true;
			print("No Chances");
			Instantiate(Globals.data.pfb_gameOver,Vector3.zero,Quaternion.identity);
			
			StartCoroutine(ResetStatesDelayed(1f));
		StartCoroutine(FailDelayed(1.53f));
		}
	}
	if(Input.GetKeyDown(KeyCode.P) && outputTree!=null){
		foreach (Output x in outputTree) {
		print(x);
		
			print(x.transform.parent.name);
			print("----------");
	
		}
	}
}

public void FadePlaneColor(Color col){
	Globals.menu.fadePlane.GetComponent<UnityEngine.UI.Image>().color=col;
}

public void ClearLevel(){
	// Destroys every child of the container and resets the static NodeStarter.id to zero before
	// the next level is built.
	foreach (Transform t in levelContainer) {
		Destroy(t.gameObject);
	}
	
	NodeStarter.id=0;
}

public void RestartLevel(){
	AllLightDown();
	StartCoroutine(ChangeLevel_Yield(Globals.lastLv));
	print("Restart");
}
public IEnumerator ResetStatesDelayed(float delay){
	yield return new WaitForSeconds(delay);
	StartCoroutine(ResetStates_Yield());
}
public IEnumerator FailDelayed(float delay){
	yield return new WaitForSeconds(delay);
}
public void ResetStates(){
	StartCoroutine(ResetStates_Yield());
}
public IEnumerator ResetStates_Yield(){
	// Records each level child's z rotation before rebuilding, so the fresh copy gets the same
	// rotations back. The restore loop indexes this array by child position, so the new instance
	// must have no more children than the old one.
	Transform levelParent =levelContainer.GetChild(0);
	UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
	for (int i = 0; i < levelParent.childCount; i++) {
		arr.Push(levelParent.GetChild(i).eulerAngles.z);
	}
	float[] angle=arr.ToBuiltin(typeof(float)) as float[];
	testAnges=angle;


	bool flag = false;
	float timer = Time.time;
	float timeScale=1; 
	if(Globals.gameState==State.gameOver){
		timeScale=timeScale*0.5f;
	}
	timeScale=0.5f;
	bool loadFlag=false;
	Button.clickable=false;
	Globals.menu.clickable=false;
	Globals.menu.fadePlane.gameObject.SetActive(true);
	Globals.menu.btn_Restart.interactable=false;
		
	// Progress val advances at half the rate of Time.time, so the loop lasts about 2 seconds. The
	// level is swapped when val reaches the threshold (0.2, or 0.5 on game over), while the screen
	// is fully covered. Example: on a normal reset at val 0.6, alpha = Lerp(1, 0, 0.48) = 0.52.
	while(!flag){
		float val = (Time.time - timer)*timeScale;
		if(val>1){flag=true;}
		float alpha = Mathf.Lerp (0.0f, 1f, val*5);
		float threshold=0.2f;
		if(Globals.gameState==State.gameOver){
			alpha = Mathf.Lerp (0.0f, 1f, val*2);
			threshold=0.5f;
		}
		if(val>=threshold){
			if(!loadFlag){
				ClearLevel();
				GameObject lvlGo = Instantiate (levels[Globals.lastLv], Vector3.zero, Quaternion.identity);
				lvlGo.transform.parent=levelContainer;
				OutputController.Refresh();
				levelParent=lvlGo.transform;
	
				for (int i = 0; i < levelParent.childCount; i++) {
					float _z=angle[i];
					Vector3 _angle =   levelParent.GetChild(i).eulerAngles;
					_angle.z=_z;
					levelParent.GetChild(i).eulerAngles=_angle;
				}
				loadFlag=true;
			}
			
			alpha = Mathf.Lerp (1f, 0f, (val-threshold)*1.2f);
			if(Globals.gameState==State.gameOver){
				alpha = Mathf.Lerp (1.0f, 0f, (val-threshold)*2);
			}
		}
		
		Globals.menu.fadePlane.alpha=alpha;

		yield return null;
	}
	
	// Finishes and starters are re-collected only after the new level exists, so Update checks the
	// new nodes.
	finishes=FindObjectsOfType<NodeFinish>();
	starters=FindObjectsOfType<NodeStarter>();
	Globals.menu.fadePlane.gameObject.SetActive(false);
	levelEnded=false;
	loadFlag = false;
	Globals.gameState=State.game;
	oldGameState=State.game;
	
	Globals.outc.RefreshBounds(true);
	Button.clickable=true;
	Globals.menu.clickable=true;
	FadePlaneColor(Globals.gamma.main);
	Globals.menu.btn_Restart.interactable=true;
	
	print("States Restored");
}



public void NextLevel(){
	
	Globals.lastLv=Globals.lastLv+1;

	// Unlike the win path in Update, this clamps at the last level instead of wrapping to 0, and
	// loads nothing.
	Globals.lastLv=Mathf.Clamp(Globals.lastLv,0,levels.Length-1);
	
}

public IEnumerator ChangeLevelDelayed(int level,float delay){
	yield return new WaitForSeconds(delay);
	StartCoroutine(ChangeLevel_Yield(level));
}
public void ChangeLevel(int level){
	StartCoroutine(ChangeLevel_Yield(level));
}
public void PauseGame(bool state){
	// Time.timeScale becomes Sys.BoolToInt of the negated flag. If that is zero, the Time.time
	// fades and WaitForSeconds delays stall as well.
	Time.timeScale=Sys.BoolToInt(!state);
}
public void AllLightDown(){
	GammaSwitcher[] x=FindObjectsOfType<GammaSwitcher>();
	foreach (GammaSwitcher s in x) {
		if(!s.colorID.Equals("wire0") &&!s.colorID.Equals("null") && s.colorID.Equals("starter0") ){
			}
	}
}
/// <summary>
/// Runs until val passes 5: the fade plane and label fade in, the level is swapped after 1.5, play
/// resumes after 4, and cleanup runs once the loop ends.
/// </summary>
public IEnumerator ChangeLevel_Yield(int level){
	bool flag = false;
	bool loadFlag=false;
	float timer = Time.time;
	float timeScale=1;
	// Keeps the entry state because it is overwritten with menu below; entering from game over
	// plays the game-over prefab once val reaches 1.
	int tempGameState=Globals.gameState;
	bool soundPFB=false;
	Button.clickable=false;
	
	// A negative level means reloading the saved Globals.lastLv; any other value becomes the new
	// saved level.
	if(level>=0){
		Globals.lastLv=level;
	}else{
		level=Globals.lastLv;
	}
	Globals.gameState=State.menu;
	Globals.menu.clickable=false;
	Globals.menu.fadePlane.gameObject.SetActive(true);
	levelNameLabel.gameObject.SetActive(true);
	// The label shows a 1-based number, so index 0 shows "Level: 1".
	levelNameLabel.gameObject.GetComponent<UnityEngine.UI.Text>().text="Level: "+(Globals.lastLv+1).ToString();
	bool refreshFlag =false;
	print("Level Changed");
	float alpha=0f;
	float alpha2=0f;
	while(!flag){
		float val = (Time.time - timer)*timeScale;
		if(val>5){flag=true;}
		
		//Визуализация
		if(val<1.5f){
		alpha = Mathf.Lerp (0.0f, 1.00f, val*2);
		alpha2=Mathf.Lerp (0.0f, 1.00f,(val-1)*7);
		alpha= Sys.SmoothLerp (0.0f, 2f, Mathf.Clamp(val*2/2,0f,0.5f));
		alpha2= Sys.SmoothLerp (0.0f, 2f, Mathf.Clamp((val-1f)*7/2,0f,0.5f));
		}
		if(val>=1){
			if(!soundPFB){
				if(tempGameState==State.gameOver){
					Instantiate (Globals.data.pfb_gameOver,Vector3.zero,Quaternion.identity);
				}
				soundPFB=true;
				}
		}

		if(val>1.5f){
			if(!loadFlag){
				ClearLevel();
				Globals.menu.scr_Main.gameObject.SetActive(false);
				GameObject lvlGo = Instantiate (levels[level], Vector3.zero, Quaternion.identity);
				lvlGo.transform.parent=levelContainer;
				
				OutputController.Refresh();
				Globals.menu.scr_LevelList.gameObject.SetActive(false);
				Globals.menu.btn_Restart.gameObject.SetActive(true);
				
				loadFlag=true;
			}

			if(val>3){
				
				if(val>4&&!refreshFlag){
					refreshFlag=true;
					Globals.outc.RefreshBounds(true);
					// Play resumes here, before the fade finishes, but menu clicks and the input
					// blocker stay off until the loop ends.
					Globals.gameState=State.game;
					finishes=FindObjectsOfType<NodeFinish>();
					starters=FindObjectsOfType<NodeStarter>();
					print("Bounds Refreshed");
					Button.clickable=true;
				}
				alpha = Mathf.Lerp (1f, 0.0f, (val-4)*1.5f);
				alpha2 = Mathf.Lerp (1f, 0.0f, (val-3)*2);
				
				alpha= Sys.SmoothLerp (1f, -1f, Mathf.Clamp((val-4)*1.5f/2,0f,0.5f));
				alpha2= Sys.SmoothLerp (1f, -1f, Mathf.Clamp((val-3)*2/2,0f,0.5f));
			
			
				
			}

		}

		Globals.menu.fadePlane.alpha=alpha;
		levelNameLabel.SetAlpha(alpha2);

		yield return null;

	}
	Globals.menu.fadePlane.gameObject.SetActive(false);
	levelNameLabel.gameObject.SetActive(false);
	levelEnded=false;
	loadFlag = false;
	oldGameState=State.game;

	Globals.menu.clickable=true;
	Globals.menu.inputBlocker.SetActive(false);
	Globals.menu.btn_Restart.interactable=true;
	FadePlaneColor(Globals.gamma.main);
}
/// <summary>
/// Applies the chosen theme, recolors every GammaSwitcher, then stores and saves the index. id must
/// be a valid index into Globals.data.gamma.
/// </summary>
public void SwitchTheme(int id){

	Globals.gamma=Globals.data.gamma[id];
	GammaSwitcher.SwitchAll();
	Globals.gammaId=id;
	Globals.SaveGamma();
}
}
