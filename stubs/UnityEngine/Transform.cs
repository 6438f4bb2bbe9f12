// Stand-in for Unity's Transform and RectTransform: local position, z rotation and scale, world
// position and angle through the parents, and the children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
/// <summary>
/// Keeps only a z angle, unlike Unity: setting euler angles drops x and y. World position is built
/// from each parent's position, z angle and scale in turn. eulerAngles reads back wrapped into 0 to
/// 360.
/// </summary>
public class Transform : Component, IEnumerable {
	public Vector3 localPosition;
	public Vector3 localScale=Vector3.one;
	float angle;
	Transform parentTransform;
	internal List<Transform> children=new List<Transform>();

	public Vector3 localEulerAngles {
		get { return new Vector3(0, 0, angle); }
		set { angle=Mathf.Repeat(value.z, 360f); }
	}
	public Vector3 eulerAngles {
		get { return new Vector3(0, 0, Mathf.Repeat(WorldAngle(), 360f)); }
		set { angle=Mathf.Repeat(value.z-(parent==null ? 0 : parent.WorldAngle()), 360f); }
	}
	public Vector3 position {
		get { return parent==null ? localPosition : parent.TransformPoint(localPosition); }
		set { localPosition=parent==null ? value : parent.InverseTransformPoint(value); }
	}
	// Keeps the world position.
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p=position;
			SetParent(value);
			position=p;
		}
	}
	internal void SetParent(Transform value){
		parentTransform?.children.Remove(this);
		parentTransform=value;
		value?.children.Add(this);
	}
	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index){ return children[index]; }
	public IEnumerator GetEnumerator(){ return children.ToArray().GetEnumerator(); }

	float WorldAngle(){ return angle+(parent==null ? 0 : parent.WorldAngle()); }
	Vector3 TransformPoint(Vector3 p){
		Vector3 local=localPosition+Rotate(new Vector3(p.x*localScale.x, p.y*localScale.y, p.z*localScale.z), angle);
		return parent==null ? local : parent.TransformPoint(local);
	}
	Vector3 InverseTransformPoint(Vector3 p){
		Vector3 v=Rotate((parent==null ? p : parent.InverseTransformPoint(p))-localPosition, -angle);
		return new Vector3(v.x/localScale.x, v.y/localScale.y, v.z/localScale.z);
	}
	static Vector3 Rotate(Vector3 v, float degrees){
		float c=Mathf.Cos(degrees*Mathf.Deg2Rad), s=Mathf.Sin(degrees*Mathf.Deg2Rad);
		return new Vector3(v.x*c-v.y*s, v.x*s+v.y*c, v.z);
	}
}

public class RectTransform : Transform {
	public Vector2 anchoredPosition;
	public Rect rect;
}
}
