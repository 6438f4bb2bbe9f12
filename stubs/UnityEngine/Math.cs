// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Color, Color32, Rect, Mathf,
// Random): only the members this project calls.
using System;
using System.Globalization;

namespace UnityEngine {
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y){ this.x=x; this.y=y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 one { get { return new Vector2(1, 1); } }
	public static Vector2 up { get { return new Vector2(0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt(x*x+y*y); } }
	public Vector2 normalized { get { float m=magnitude; return m>1e-5f ? this/m : zero; } }
	public static float Distance(Vector2 a, Vector2 b){ return (a-b).magnitude; }
	// Unsigned angle in degrees; 0 when either vector is zero.
	public static float Angle(Vector2 from, Vector2 to){
		float d=from.magnitude*to.magnitude;
		return d<1e-15f ? 0 : (float)(Math.Acos(Mathf.Clamp((from.x*to.x+from.y*to.y)/d, -1f, 1f))*180/Math.PI);
	}
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t){ t=Mathf.Clamp(t, 0f, 1f); return a+(b-a)*t; }
	public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x+b.x, a.y+b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x-b.x, a.y-b.y); }
	public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x*d, a.y*d); }
	public static Vector2 operator /(Vector2 a, float d){ return new Vector2(a.x/d, a.y/d); }
	/// <summary>
	/// The comparison is exact in this stub, whereas Unity's Vector2 == is also true for vectors
	/// whose difference is below a tiny tolerance.
	/// </summary>
	public static bool operator ==(Vector2 a, Vector2 b){ return a.x==b.x && a.y==b.y; }
	public static bool operator !=(Vector2 a, Vector2 b){ return !(a==b); }
	public override bool Equals(object o){ return o is Vector2 v && v==this; }
	public override int GetHashCode(){ return x.GetHashCode()^y.GetHashCode(); }
	public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
	public override string ToString(){ return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x=x; this.y=y; this.z=z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static float Distance(Vector3 a, Vector3 b){ Vector3 d=a-b; return (float)Math.Sqrt(d.x*d.x+d.y*d.y+d.z*d.z); }
	public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
	public static Vector3 operator -(Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x/d, a.y/d, a.z/d); }
	public override string ToString(){ return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
}

/// <summary>
/// This stub holds no components, so identity is an empty value; Unity's Quaternion has x, y, z and
/// w, with identity being (0, 0, 0, 1).
/// </summary>
public struct Quaternion {
	public static Quaternion identity { get { return new Quaternion(); } }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a=1){ this.r=r; this.g=g; this.b=b; this.a=a; }
	public static Color Lerp(Color x, Color y, float t){
		t=Mathf.Clamp(t, 0f, 1f);
		return new Color(x.r+(y.r-x.r)*t, x.g+(y.g-x.g)*t, x.b+(y.b-x.b)*t, x.a+(y.a-x.a)*t);
	}
	public static implicit operator Color(Color32 c){ return new Color(c.r/255f, c.g/255f, c.b/255f, c.a/255f); }
	public override string ToString(){ return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
}

public struct Color32 {
	public byte r, g, b, a;
	public Color32(byte r, byte g, byte b, byte a){ this.r=r; this.g=g; this.b=b; this.a=a; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height){ this.x=x; this.y=y; this.width=width; this.height=height; }
	public bool Contains(Vector2 p){ return p.x>=x && p.x<x+width && p.y>=y && p.y<y+height; }
}

public static class Mathf {
	public const float Deg2Rad=(float)(Math.PI/180);
	public static float Lerp(float a, float b, float t){ return a+(b-a)*Clamp(t, 0f, 1f); }
	public static float Clamp(float v, float min, float max){ return v<min ? min : v>max ? max : v; }
	public static int Clamp(int v, int min, int max){ return v<min ? min : v>max ? max : v; }
	public static float Repeat(float t, float length){ return Clamp(t-Floor(t/length)*length, 0f, length); }
	public static float Sign(float f){ return f>=0 ? 1 : -1; }
	public static float Floor(float f){ return (float)Math.Floor(f); }
	public static float Abs(float f){ return Math.Abs(f); }
	public static float Round(float f){ return (float)Math.Round(f); }
	public static float Sin(float f){ return (float)Math.Sin(f); }
	public static float Cos(float f){ return (float)Math.Cos(f); }
}

public static class Random {
	static System.Random source=new System.Random();
	/// <summary>
	/// Never returns max in this stub, since NextDouble stays below 1; Unity's float Range includes
	/// both ends.
	/// </summary>
	public static float Range(float min, float max){ return min+(float)source.NextDouble()*(max-min); }
}
}
