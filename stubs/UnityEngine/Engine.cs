// Stand-in for the Unity engine's player loop: the scene, frames, coroutines, deferred Destroy and
// Instantiate. The host (example/) builds the scene and calls Frame; Unity itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
public static class Engine {
	// Every GameObject made with new GameObject or Instantiate, in the order made.
	public static List<GameObject> objects=new List<GameObject>();
	internal static List<Object> destroyQueue=new List<Object>();
	static List<Routine> routines=new List<Routine>();
	static int frame;

	class Routine {
		public MonoBehaviour owner;
		public IEnumerator steps;
		public int frame;
		public float until;
	}

	public static void Reset(){
		objects.Clear();
		destroyQueue.Clear();
		routines.Clear();
		Time.time=Time.deltaTime=Time.smoothDeltaTime=Time.realtimeSinceStartup=0;
		Time.timeScale=1;
		Input.Clear();
		Array.Clear(Input.held);
	}

	// One frame of 1/60 s: Awake, Start, Update, coroutines, deferred Destroys, then input cleared.
	public static void Frame(){
		frame++;
		Time.deltaTime=Time.smoothDeltaTime=Time.timeScale/60f;
		Time.time+=Time.deltaTime;
		Time.realtimeSinceStartup+=1/60f;
		foreach(MonoBehaviour b in Live(false)) if(!b.awoken){ b.awoken=true; Call(b, "Awake"); }
		foreach(MonoBehaviour b in Live(true)) if(b.awoken && !b.startCalled){ b.startCalled=true; Call(b, "Start"); }
		foreach(MonoBehaviour b in Live(true)) if(b.startCalled && b.gameObject.activeInHierarchy && b.enabled) Call(b, "Update");
		foreach(Routine r in routines.ToArray()){
			if(r.owner.gameObject.destroyed) routines.Remove(r);
			else if(r.frame<frame && Time.time>=r.until && !Advance(r)) routines.Remove(r);
		}
		foreach(Object o in destroyQueue){
			if(o is GameObject g) Kill(g);
			else if(o is Component c) c.gameObject.components.Remove(c);
		}
		destroyQueue.Clear();
		Input.Clear();
	}

	static List<MonoBehaviour> Live(bool enabledOnly){
		List<MonoBehaviour> live=new List<MonoBehaviour>();
		foreach(GameObject g in objects.ToArray())
			if(g.activeInHierarchy)
				foreach(Component c in g.components)
					if(c is MonoBehaviour b && (b.enabled || !enabledOnly)) live.Add(b);
		return live;
	}

	static Dictionary<(Type, string), MethodInfo> methods=new Dictionary<(Type, string), MethodInfo>();
	// An exception is printed and the loop goes on, as Unity logs it.
	static void Call(MonoBehaviour b, string name){
		if(!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
			methods[(b.GetType(), name)]=m=b.GetType().GetMethod(name, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		try { m?.Invoke(b, null); }
		catch(TargetInvocationException e){ Console.WriteLine(e.InnerException); }
	}

	internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps){
		Routine r=new Routine{ owner=owner, steps=steps };
		if(Advance(r)) routines.Add(r);
	}

	// Runs to the next yield: null or a number waits a frame, WaitForSeconds waits in scaled time.
	static bool Advance(Routine r){
		try { if(!r.steps.MoveNext()) return false; }
		catch(Exception e){ Console.WriteLine(e); return false; }
		r.frame=frame;
		r.until=r.steps.Current is WaitForSeconds w ? Time.time+w.seconds : 0;
		return true;
	}

	static void Kill(GameObject g){
		foreach(Transform child in g.transform) Kill(child.gameObject);
		g.destroyed=true;
		objects.Remove(g);
		g.transform.parent?.children.Remove(g.transform);
	}

	// Copies the whole tree: new components with the original's public fields, references into the
	// tree pointing into the copy, arrays copied.
	internal static GameObject Clone(GameObject original){
		Dictionary<Object, Object> map=new Dictionary<Object, Object>();
		GameObject copy=CopyTree(original, null, map);
		copy.name=original.name+"(Clone)";
		foreach(KeyValuePair<Object, Object> pair in map)
			if(pair.Key is Component c && !(c is Transform))
				foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public|BindingFlags.Instance))
					f.SetValue(pair.Value, Map(f.GetValue(c), map));
		return copy;
	}

	static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map){
		GameObject g=new GameObject(original.name);
		g.SetActive(original.activeSelf);
		map[original]=g;
		foreach(Component c in original.components) map[c]=c is Transform ? g.transform : g.AddComponent(c.GetType());
		Transform from=original.transform, to=g.transform;
		to.SetParent(parent);
		to.localPosition=from.localPosition;
		to.localEulerAngles=from.localEulerAngles;
		to.localScale=from.localScale;
		foreach(Transform child in from) CopyTree(child.gameObject, to, map);
		return g;
	}

	static object Map(object value, Dictionary<Object, Object> map){
		if(value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
		if(value is Array a){
			Array copy=(Array)a.Clone();
			for(int i=0;i<copy.Length;i++) copy.SetValue(Map(a.GetValue(i), map), i);
			return copy;
		}
		return value;
	}
}
}
