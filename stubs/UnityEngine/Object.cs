// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), written for this project: only the members its code calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
/// <summary>
/// Only stores what the game sets. Destroy queues objects to the end of the frame.
/// FindObjectsOfType only finds components. SetActive only flips a flag and calls no OnEnable or
/// OnDisable.
/// </summary>
public class Object {
	public virtual string name { get; set; }
	public override string ToString(){ return name+" ("+GetType().Name+")"; }
	// Done at the end of the frame, as Unity does.
	public static void Destroy(Object obj){ Engine.destroyQueue.Add(obj); }
	/// <summary>
	/// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
	/// </summary>
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
		GameObject copy=Engine.Clone(original);
		copy.transform.position=position;
		return copy;
	}
	// Active scene objects only, in an array of the asked type.
	public static Object[] FindObjectsOfType(Type type){
		List<Component> found=new List<Component>();
		foreach(GameObject g in Engine.objects)
			if(g.activeInHierarchy) found.AddRange(g.components.FindAll(type.IsInstanceOfType));
		Array result=Array.CreateInstance(type, found.Count);
		for(int i=0;i<found.Count;i++) result.SetValue(found[i], i);
		return (Object[])result;
	}
	public static T[] FindObjectsOfType<T>() where T:Object { return (T[])FindObjectsOfType(typeof(T)); }
}

public class GameObject : Object {
	internal List<Component> components=new List<Component>();
	internal bool destroyed;
	bool active=true;
	public Transform transform { get; private set; }
	public GameObject(string name="New Game Object"){
		this.name=name;
		AddComponent(typeof(Transform));
		Engine.objects.Add(this);
	}
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && !destroyed && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive(bool value){ active=value; }
	// A Transform type (RectTransform) takes the place of the object's transform.
	public Component AddComponent(Type type){
		Component c=(Component)Activator.CreateInstance(type);
		c.owner=this;
		if(c is Transform t){
			components.Remove(transform);
			transform=t;
		}
		components.Add(c);
		return c;
	}
	public T AddComponent<T>() where T:Component { return (T)AddComponent(typeof(T)); }
	public Component GetComponent(Type type){ return components.Find(type.IsInstanceOfType); }
	public T GetComponent<T>(){ return (T)(object)GetComponent(typeof(T)); }
	public T[] GetComponentsInChildren<T>(bool includeInactive){
		List<T> found=new List<T>();
		if(includeInactive || activeInHierarchy){
			foreach(Component c in components) if(c is T x) found.Add(x);
			foreach(Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
		}
		return found.ToArray();
	}
}

public class Component : Object {
	internal GameObject owner;
	public GameObject gameObject { get { return owner; } }
	public Transform transform { get { return owner.transform; } }
	public override string name { get { return owner.name; } set { owner.name=value; } }
	public T GetComponent<T>(){ return owner.GetComponent<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive){ return owner.GetComponentsInChildren<T>(includeInactive); }
}

public class Behaviour : Component {
	/// <summary>
	/// A plain field here: changing it calls no OnEnable or OnDisable, unlike Unity.
	/// </summary>
	public bool enabled=true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, startCalled;
	public void StartCoroutine(IEnumerator routine){ Engine.StartCoroutine(this, routine); }
	public static void print(object message){ Console.WriteLine(message); }
}
}
