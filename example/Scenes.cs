// The scenes, as Unity's scene file and prefabs would hold them: the game with its three levels,
// and the line maker. Prefabs are kept under an inactive root, out of the game's reach.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Only BuildEditor sets this; the game scene leaves it null, so Program.Press reaches
	/// DrawLine.Drawing in the line maker alone.
	/// </summary>
	public static DrawLine drawLine;
	/// <summary>
	/// The GameController and every wire made by Wire share this material, so BuildGame sets it
	/// before any level builder runs.
	/// </summary>
	static Material lineMaterial;

	public static void BuildGame(){
		Engine.Reset();
		// Cleared so that a press in the game never reaches a line maker left over from an earlier
		// build.
		drawLine=null;
		Transform prefabs=Make("Prefabs", null, 0, 0).transform;
		// Engine.Frame wakes and updates only objects active in the hierarchy, so nothing under
		// this root runs while it stays here.
		prefabs.gameObject.SetActive(false);
		// Data.Awake picks gamma[gammaId] using the saved gammaId, so this array must be filled
		// first and the saved value must be 0 or 1.
		Data data=Make("Data", null, 0, 0, typeof(Data)).GetComponent<Data>();
		data.gamma=new Gamma[] {
			new Gamma{ main=new Color(0.16f, 0.16f, 0.18f), wire0=new Color(0.42f, 0.41f, 0.38f), wire1=new Color(0.4f, 0.77f, 0.99f), starter0=new Color(0.9f, 0.6f, 0.2f), starter1=new Color(1, 0.85f, 0.3f) },
			new Gamma{ main=new Color(0.93f, 0.92f, 0.88f), wire0=new Color(0.6f, 0.6f, 0.6f), wire1=new Color(0.1f, 0.5f, 0.9f), starter0=new Color(0.8f, 0.3f, 0.2f), starter1=new Color(0.95f, 0.5f, 0.2f) } };
		data.pfb_win=Make("Win", prefabs, 0, 0, typeof(AudioSource));
		data.pfb_gameOver=Make("GameOver", prefabs, 0, 0, typeof(AudioSource));

		Transform canvas=Make("Canvas", null, 0, 0).transform;
		// Its Image takes the palette's main colour when the GammaSwitcher starts.
		Make("Background", canvas, 0, 0, typeof(Image), typeof(GammaSwitcher)).GetComponent<GammaSwitcher>().colorID="main";
		Menu menu=Make("Menu", null, 0, 0, typeof(Menu)).GetComponent<Menu>();
		// Starts clickable, so the host's play and level commands take effect at once.
		menu.clickable=true;
		menu.scr_Main=Make("MainScreen", canvas, 0, 0).transform;
		menu.scr_LevelList=Make("LevelList", canvas, 0, 0).transform;
		menu.levelButtons=new UnityEngine.UI.Button[3];
		// Buttons 0 to 2 are named Level 1 to Level 3; Menu.Start makes interactable those with an
		// index up to lastLv.
		for(int i=0;i<3;i++) menu.levelButtons[i]=Make("Level "+(i+1), menu.scr_LevelList, 0, 0, typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
		menu.scr_Win=Make("WinScreen", canvas, 0, 0).transform;
		menu.scr_Win.gameObject.SetActive(false);
		menu.fadePlane=Make("FadePlane", canvas, 0, 0, typeof(CanvasGroup), typeof(Image)).GetComponent<CanvasGroup>();
		menu.fadePlane.gameObject.SetActive(false);
		menu.inputBlocker=Make("InputBlocker", canvas, 0, 0);
		// Positions are in pixels from the centre: on the 1280 by 800 screen, (560, 340) is near
		// the top right corner and VK's (-560, 340) is near the top left.
		GameObject restart=UIButton("Restart", canvas, 560, 340);
		// Hidden, so the host's restart command does nothing until something activates this
		// button.
		restart.SetActive(false);
		menu.btn_Restart=restart.GetComponent<UnityEngine.UI.Button>();
		UIButton("VK", canvas, -560, 340).AddComponent<VkHider>();

		GameController game=Make("GameController", null, 0, 0, typeof(GameController)).GetComponent<GameController>();
		game.lineMaterial=lineMaterial=new Material{ name="line" };
		game.audioDefine=new AudioClipDefine{ switcher=new AudioClip{ name="switcher" }, transistor=new AudioClip{ name="transistor" },
			transistorDeadeend=new AudioClip{ name="deadend" }, splash_4=new AudioClip{ name="splash_4" }, blot=new AudioClip{ name="blot" } };
		GameObject label=Make("LevelName", canvas, 0, 0, typeof(CanvasRenderer), typeof(Text));
		label.SetActive(false);
		game.levelNameLabel=label.GetComponent<CanvasRenderer>();
		game.levelContainer=Make("Levels", null, 0, 0).transform;
		// Index 0 is the diode level, 1 the transistor level and 2 the Tesla level, matching the
		// host's level numbers.
		game.levels=new GameObject[] { DiodeLevel(prefabs), TransistorLevel(prefabs), TeslaLevel(prefabs) };
		game.finishes=new NodeFinish[0];
		game.starters=new NodeStarter[0];
		Make("OutputController", null, 0, 0, typeof(OutputController));
		Make("AdsControl", null, 0, 0, typeof(AdsControl));
		// One frame runs every Awake before any Start, so Data and Menu register in Globals before
		// any GammaSwitcher or the GameController starts.
		Engine.Frame();
	}

	public static void BuildEditor(){
		Engine.Reset();
		drawLine=Make("DrawLine", null, 0, 0, typeof(DrawLine)).GetComponent<DrawLine>();
		drawLine.mat=new Material{ name="line" };
		drawLine.width=0.2f;
		drawLine.labAngle=Make("Angle", null, 0, 0, typeof(Text)).GetComponent<Text>();
		drawLine.levelName=Make("LevelName", null, 0, 0, typeof(Text)).GetComponent<Text>();
		drawLine.levelName.text="line";
		Engine.Frame();
	}

	// 1: one tap on the diode, then S1. Fired at z 90, S3 drives the diode into S2.
	static GameObject DiodeLevel(Transform prefabs){
		Transform level=Make("Diode level", prefabs, 0, 0).transform;
		Starter(level, "S1", -1, 0, 1, 0);
		Diode diode=Piece(level, "Diode", 0, 0, typeof(Diode)).GetComponent<Diode>();
		// At 90 degrees the diode's outputs sit at (0, -0.5) and (0, 0.5), on the outputs of S3
		// and S2. At 0 degrees they would sit at (-0.5, 0) and (0.5, 0), on the outputs of S1 and
		// the finish.
		diode.transform.localEulerAngles=new Vector3(0, 0, 90);
		diode.button=diode.GetComponent<Button>();
		diode.wire=Wire(diode.transform, "wire");
		diode.triangles=Sprite(diode.transform, "triangles", 0, 0, "wire0");
		diode.outputs=new Output[] { Out(diode.transform, -1, 0), Out(diode.transform, 1, 0) };
		Finish(level, 1, 0, -1, 0);
		Starter(level, "S2", 0, 1, 0, -1);
		Starter(level, "S3", 0, -1, 0, 1);
		return level.gameObject;
	}

	// 2: gate starter B, then A. The TConductor's stem reaches the transistor's upper gate.
	static GameObject TransistorLevel(Transform prefabs){
		Transform level=Make("Transistor level", prefabs, 0, 0).transform;
		Starter(level, "A", -1, 0, 1, 0);
		Transistor transistor=Piece(level, "Transistor", 0, 0, typeof(Transistor)).GetComponent<Transistor>();
		transistor.button=transistor.GetComponent<Button>();
		transistor.wire=Wire(transistor.transform, "wire");
		transistor.wire.transform.localScale=new Vector3(1, 0, 1);
		// lineL sits a quarter unit above the centre, and lineR a quarter unit below it.
		transistor.lineL=Sprite(transistor.transform, "lineL", 0, 0.25f, "wire0").gameObject;
		transistor.lineR=Sprite(transistor.transform, "lineR", 0, -0.25f, "wire0").gameObject;
		// The outputs sit left, right, below and above: (-0.5, 0), (0.5, 0), (0, -0.5) and (0,
		// 0.5).
		transistor.outputs=new Output[] { Out(transistor.transform, -1, 0), Out(transistor.transform, 1, 0), Out(transistor.transform, 0, -1), Out(transistor.transform, 0, 1) };
		Finish(level, 1, 0, -1, 0);
		// B's output at (0, -0.5) meets the transistor's bottom output.
		Starter(level, "B", 0, -1, 0, 1);
		TConductor t=Piece(level, "TConductor", 0, 1, typeof(TConductor)).GetComponent<TConductor>();
		t.button=t.GetComponent<Button>();
		t.wire=Wire(t.transform, "wire");
		t.wireN=Wire(t.transform, "wireN");
		t.outputs=new Output[3];
		// These are the local directions of the TConductor's left, right and down ends.
		int[,] ends={ { -1, 0 }, { 1, 0 }, { 0, -1 } };
		for(int i=0;i<3;i++){
			// Each socket sits halfway to its end. For the down end the socket is at local (0,
			// -0.5), which is world (0, 0.5), on the transistor's top output.
			Transform socket=Make("socket"+i, t.transform, ends[i, 0]/2f, ends[i, 1]/2f).transform;
			t.outputs[i]=Out(socket, 0, 0);
			// Out halves -ends/2 again, so the inner point sits a quarter unit in from the socket:
			// at local (0, -0.25) for the down end.
			t.outputs[i].boundPoint=Out(socket, -ends[i, 0]/2f, -ends[i, 1]/2f);
			t.outputs[i].boundPoint.name="inner";
		}
		return level.gameObject;
	}

	// 3: the detector at (2,0) is in the Tesla's range, the one at (4,1) is not.
	static GameObject TeslaLevel(Transform prefabs){
		Transform level=Make("Tesla level", prefabs, 0, 0).transform;
		// S's output at (-1.5, 0) meets the Tesla's output at the same spot.
		Starter(level, "S", -2, 0, 1, 0);
		Tesla tesla=Piece(level, "Tesla", -1, 0, typeof(Tesla), typeof(SpriteRenderer)).GetComponent<Tesla>();
		tesla.output=Out(tesla.transform, -1, 0);
		for(int i=0;i<2;i++){
			// Detector 1 is at (2, 0) and detector 2 at (4, 1); their outputs sit half a unit to
			// the right, at (2.5, 0) and (4.5, 1).
			TeslaDetector detector=Piece(level, "Detector"+(i+1), 2+2*i, i, typeof(TeslaDetector), typeof(SpriteRenderer)).GetComponent<TeslaDetector>();
			detector.output=Out(detector.transform, 1, 0);
		}
		// The finish's output at (2.5, 0) meets only detector 1's output.
		Finish(level, 3, 0, -1, 0);
		return level.gameObject;
	}

	/// <summary>
	/// Every piece gets an AudioSource and the Button that its code reads taps from.
	/// </summary>
	static GameObject Piece(Transform level, string name, float x, float y, params Type[] types){
		GameObject piece=Make(name, level, x, y, types);
		piece.AddComponent<AudioSource>();
		piece.AddComponent<Button>();
		return piece;
	}
	static void Starter(Transform level, string name, float x, float y, float dx, float dy){
		NodeStarter starter=Piece(level, name, x, y, typeof(NodeStarter)).GetComponent<NodeStarter>();
		starter.button=starter.GetComponent<Button>();
		starter.output=Out(starter.transform, dx, dy);
		Sprite(starter.transform, "sprite", 0, 0, "starter0");
	}
	static void Finish(Transform level, float x, float y, float dx, float dy){
		// A finish is made without Piece, so it has no Button or AudioSource; NodeFinish.Update
		// colours its SpriteRenderer.
		NodeFinish finish=Make("Finish", level, x, y, typeof(SpriteRenderer), typeof(NodeFinish)).GetComponent<NodeFinish>();
		finish.output=Out(finish.transform, dx, dy);
	}
	// An output half a unit from the piece's centre in the direction (dx, dy).
	static Output Out(Transform piece, float dx, float dy){
		return Make("out", piece, dx/2, dy/2, typeof(Output)).GetComponent<Output>();
	}
	static GameObject Wire(Transform piece, string name){
		GameObject wire=Make(name, piece, 0, 0, typeof(MeshRenderer));
		wire.GetComponent<MeshRenderer>().sharedMaterial=lineMaterial;
		return wire;
	}
	static SpriteRenderer Sprite(Transform piece, string name, float x, float y, string colorID){
		// The GammaSwitcher colours the sprite on Start, using the Gamma field named by colorID.
		GameObject sprite=Make(name, piece, x, y, typeof(SpriteRenderer), typeof(GammaSwitcher));
		sprite.GetComponent<GammaSwitcher>().colorID=colorID;
		return sprite.GetComponent<SpriteRenderer>();
	}
	// A canvas button at (x, y) pixels from the screen's centre, 80 pixels wide.
	static GameObject UIButton(string name, Transform canvas, float x, float y){
		GameObject button=new GameObject(name);
		RectTransform rect=button.AddComponent<RectTransform>();
		rect.parent=canvas;
		rect.anchoredPosition=new Vector2(x, y);
		// The button is also 80 pixels high.
		rect.rect=new Rect(0, 0, 80, 80);
		button.AddComponent<UnityEngine.UI.Button>();
		// The project's UIButton component gets the button's own Image.
		button.AddComponent<UIButton>().image=button.AddComponent<Image>();
		return button;
	}
	static GameObject Make(string name, Transform parent, float x, float y, params Type[] types){
		GameObject g=new GameObject(name);
		foreach(Type type in types) g.AddComponent(type);
		g.transform.parent=parent;
		// x and y are local offsets from the parent; with no parent they are world units.
		g.transform.localPosition=new Vector3(x, y, 0);
		return g;
	}
}
