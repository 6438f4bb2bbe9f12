// The host's part: builds a scene, then turns typed commands, one a line, into a player's input
// and the scene's UI events. Coordinates are world units (the screen is 10 units high).
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Any first argument but "editor", or none at all, builds the game scene.
/// </summary>
public static class Program {
	public static void Main(string[] args){
		if(args.Length>0 && args[0]=="editor") Scenes.BuildEditor();
		else Scenes.BuildGame();
		string line;
		while((line=Console.ReadLine())!=null) Run(line);
	}

	public static void Run(string line){
		// Runs of spaces count as one gap, so a blank line gives no words and is ignored.
		string[] w=line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length==0) return;
		try {
			Menu menu=Globals.menu;
			switch(w[0]){
				case "wait": Wait(Number(w[1])); break;
				case "tap": Press(0, Number(w[1]), Number(w[2])); break;
				case "rtap": Press(1, Number(w[1]), Number(w[2])); break;
				case "move": Move(Number(w[1]), Number(w[2])); break;
				// The key counts as pressed for one frame, because Frame ends by clearing
				// keysDown. An unknown key name throws ArgumentException, which is caught below.
				case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); Engine.Frame(); break;
				case "play": if(menu.clickable) Globals.game.ChangeLevel(-1); break;
				case "level":
					// Level numbers start at 0 here. The button must already be interactable,
					// which Menu.LevelListInit allows for indexes up to lastLv.
					int n=int.Parse(w[1]);
					if(menu.clickable && menu.levelButtons[n].interactable) Globals.game.ChangeLevel(n);
					break;
				case "restart": if(menu.btn_Restart.gameObject.activeInHierarchy && menu.btn_Restart.interactable) Globals.game.RestartLevel(); break;
				case "next": Globals.game.NextLevel(); Globals.game.ChangeLevel(-1); break;
				// Passes true only for the word 1, and false for any other word.
				case "pause": Globals.game.PauseGame(w[1]=="1"); break;
				case "theme": Globals.game.SwitchTheme(int.Parse(w[1])); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: "+line); break;
			}
		} catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException){
			Console.WriteLine("cannot do: "+line);
		}
	}

	static float Number(string s){ return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Wait(float seconds){
		// Frames last 1/60 s and their count is rounded: 0.5 s gives 30 frames, and a zero or
		// negative time gives none.
		for(int i=0;i<Math.Round(seconds*60);i++) Engine.Frame();
	}

	static void Move(float x, float y){
		// This is the inverse of Sys.MouseWorldPos(false), at Screen.height/10 pixels per unit
		// from the centre. On 1280 by 800 the point (1, -2) gives pixel (720, 240).
		Input.mousePosition=new Vector3(Screen.width/2f+x*Screen.height/10f, Screen.height/2f+y*Screen.height/10f, 0);
	}

	// The pointer arrives for a frame, is pressed for a frame and released the next. In the line
	// maker a press goes to DrawLine.Drawing, as the scene's event trigger does.
	static void Press(int button, float x, float y){
		Move(x, y);
		Engine.Frame();
		// down lasts this one frame, since Frame clears it at its end; held stays true until the
		// release.
		Input.held[button]=Input.down[button]=true;
		Scenes.drawLine?.Drawing();
		Engine.Frame();
		Input.held[button]=false;
		// up is cleared in the same way by the Frame that follows.
		Input.up[button]=true;
		Engine.Frame();
	}

	/// <summary>
	/// Shows at most two decimals with trailing zeros dropped: 0.5 gives "0.5" and 1 gives "1".
	/// </summary>
	static string Format(float value){ return value.ToString("0.##", CultureInfo.InvariantCulture); }

	static void Show(){
		// lastLv counts from 0, so it is printed plus one.
		Console.WriteLine("state "+Globals.gameState+", level "+(Globals.lastLv+1));
		foreach(GameObject g in Engine.objects){
			// Inactive objects, such as everything under the inactive Prefabs root, are left out.
			if(!g.activeInHierarchy) continue;
			Vector3 p=g.transform.position;
			// Adding 0 turns a negative zero from rounding (such as -0.001) into 0, so "-0" is not
			// printed.
			string s=string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}) z {3:0.#}", g.name, Math.Round(p.x, 2)+0, Math.Round(p.y, 2)+0, g.transform.eulerAngles.z);
			Renderer r=g.GetComponent<Renderer>();
			if(r is SpriteRenderer sprite) s+=" colour "+sprite.color;
			if(r?.sharedMaterial!=null && r.sharedMaterial.HasProperty("_Fill")) s+=" fill "+Format(r.sharedMaterial.GetFloat("_Fill"));
			UnityEngine.UI.Image image=g.GetComponent<UnityEngine.UI.Image>();
			if(image!=null) s+=" colour "+image.color;
			UnityEngine.UI.Text text=g.GetComponent<UnityEngine.UI.Text>();
			if(text!=null) s+=" text \""+text.text+"\"";
			CanvasGroup group=g.GetComponent<CanvasGroup>();
			if(group!=null) s+=" alpha "+Format(group.alpha);
			CanvasRenderer canvasRenderer=g.GetComponent<CanvasRenderer>();
			if(canvasRenderer!=null) s+=" alpha "+Format(canvasRenderer.GetAlpha());
			if(g.transform.localScale.x!=1) s+=" scale "+Format(g.transform.localScale.x);
			MeshFilter filter=g.GetComponent<MeshFilter>();
			if(filter!=null) s+=" vertices "+filter.mesh.vertices.Length;
			Console.WriteLine(s);
		}
	}
}
