// Stand-in for Unity's Time, Input, KeyCode, Screen, Application, SystemLanguage, PlayerPrefs and
// WaitForSeconds. The host sets Input; Engine.Frame advances Time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
public static class Time {
	// time and deltaTime are scaled by timeScale, realtimeSinceStartup is not.
	public static float time, deltaTime, smoothDeltaTime, realtimeSinceStartup, timeScale=1;
}

public enum KeyCode { None, P, Q, S }

public static class Input {
	public static Vector3 mousePosition;
	// Buttons held, pressed and released this frame, and keys pressed this frame: set by the host.
	public static bool[] held=new bool[3], down=new bool[3], up=new bool[3];
	public static HashSet<KeyCode> keysDown=new HashSet<KeyCode>();
	public static bool GetMouseButton(int button){ return held[button]; }
	public static bool GetMouseButtonDown(int button){ return down[button]; }
	public static bool GetMouseButtonUp(int button){ return up[button]; }
	public static bool GetKeyDown(KeyCode key){ return keysDown.Contains(key); }
	internal static void Clear(){
		Array.Clear(down);
		Array.Clear(up);
		keysDown.Clear();
	}
}

public static class Screen {
	public static int width=1280, height=800;
}

public enum SystemLanguage { English, Russian }

public static class Application {
	public static SystemLanguage systemLanguage {
		get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
	}
}

// Ints kept as key=value lines in a small text file.
public static class PlayerPrefs {
	public static string path=Path.Combine(Path.GetTempPath(), "playerprefs.txt");
	public static int GetInt(string key, int defaultValue=0){
		return Read().TryGetValue(key, out int value) ? value : defaultValue;
	}
	public static void SetInt(string key, int value){
		Dictionary<string, int> all=Read();
		all[key]=value;
		List<string> lines=new List<string>();
		foreach(KeyValuePair<string, int> pair in all) lines.Add(pair.Key+"="+pair.Value);
		File.WriteAllLines(path, lines);
	}
	static Dictionary<string, int> Read(){
		Dictionary<string, int> all=new Dictionary<string, int>();
		if(File.Exists(path))
			foreach(string line in File.ReadAllLines(path)){
				string[] pair=line.Split('=');
				all[pair[0]]=int.Parse(pair[1]);
			}
		return all;
	}
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds){ this.seconds=seconds; }
}
}
