// Stand-in for UnityScript's UnityScript.Lang.Array: a growable list with Push and ToBuiltin.
using System.Collections.Generic;

namespace UnityScript.Lang {
public class Array {
	List<object> items=new List<object>();
	public void Push(object value){ items.Add(value); }
	// The items in a plain array of the given element type.
	public System.Array ToBuiltin(System.Type type){
		System.Array result=System.Array.CreateInstance(type, items.Count);
		for(int i=0;i<items.Count;i++) result.SetValue(items[i], i);
		return result;
	}
}
}
