using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the example's scene with its own saved progress and runs the player's commands on it.
public abstract class SceneTest : IDisposable {
	protected StringWriter output=new StringWriter();
	readonly string prefs=Path.GetTempFileName();

	protected SceneTest(){
		PlayerPrefs.path=prefs;
		Console.SetOut(output);
	}
	public void Dispose(){
		File.Delete(prefs);
	}
	protected void Start(string saved){
		File.WriteAllText(prefs, saved);
		Scenes.BuildGame();
	}
	// Starts the saved level and waits until taps take effect.
	protected void Play(string saved){
		Start(saved);
		Run("play", "wait 5.2");
	}
	protected static void Run(params string[] lines){
		foreach(string line in lines) Program.Run(line);
	}
	protected static GameObject Find(string name){
		return Engine.objects.Find(g => g.name==name && g.activeInHierarchy);
	}
	protected static T Only<T>() where T : UnityEngine.Object {
		return Assert.Single(UnityEngine.Object.FindObjectsOfType<T>());
	}
	protected static float Fill(GameObject wire){
		return wire.GetComponent<Renderer>().sharedMaterial.GetFloat("_Fill");
	}
}
