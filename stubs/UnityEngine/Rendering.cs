// Stand-in for Unity's Material, Renderer, MeshRenderer, SpriteRenderer, Mesh, MeshFilter,
// AudioSource, AudioClip, CanvasRenderer and CanvasGroup: they keep what the game sets, nothing
// is drawn or played.
using System.Collections.Generic;

namespace UnityEngine {
public class Material : Object {
	Dictionary<string, Color> colors=new Dictionary<string, Color>();
	Dictionary<string, float> floats=new Dictionary<string, float>();
	public Material(){}
	public Material(Material source){
		if(source!=null){
			name=source.name;
			colors=new Dictionary<string, Color>(source.colors);
			floats=new Dictionary<string, float>(source.floats);
		}
	}
	public void SetColor(string property, Color value){ colors[property]=value; }
	public void SetFloat(string property, float value){ floats[property]=value; }
	public Color GetColor(string property){ return colors.GetValueOrDefault(property); }
	public float GetFloat(string property){ return floats.GetValueOrDefault(property); }
	public bool HasProperty(string property){ return colors.ContainsKey(property) || floats.ContainsKey(property); }
}

public class Renderer : Component {
	public Material sharedMaterial;
	bool ownMaterial;
	// Each renderer gets its own copy of the shared material on first use.
	public Material material {
		get {
			if(!ownMaterial){
				sharedMaterial=new Material(sharedMaterial);
				ownMaterial=true;
			}
			return sharedMaterial;
		}
		set { sharedMaterial=value; ownMaterial=false; }
	}
}

public class MeshRenderer : Renderer {}

public class SpriteRenderer : Renderer {
	public Color color=new Color(1, 1, 1);
}

// Arrays are copied on get and set.
public class Mesh : Object {
	Vector3[] vertexArray=new Vector3[0], normalArray=new Vector3[0];
	Vector2[] uvArray=new Vector2[0];
	int[] triangleArray=new int[0];
	public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray=(Vector3[])value.Clone(); } }
	public Vector3[] normals { get { return (Vector3[])normalArray.Clone(); } set { normalArray=(Vector3[])value.Clone(); } }
	public Vector2[] uv { get { return (Vector2[])uvArray.Clone(); } set { uvArray=(Vector2[])value.Clone(); } }
	public int[] triangles { get { return (int[])triangleArray.Clone(); } set { triangleArray=(int[])value.Clone(); } }
}

public class MeshFilter : Component {
	public Mesh mesh;
}

public class AudioClip : Object {}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float pitch=1, volume=1;
	public bool isPlaying;
	public void Play(){ isPlaying=true; }
	public void Stop(){ isPlaying=false; }
}

public class CanvasRenderer : Component {
	float alpha=1;
	public void SetAlpha(float value){ alpha=value; }
	public float GetAlpha(){ return alpha; }
}

public class CanvasGroup : Component {
	public float alpha=1;
}
}

namespace UnityEngine.UI {
public class Image : Behaviour {
	public Color color=new Color(1, 1, 1);
}

public class Text : Behaviour {
	public string text="";
}

// Its onClick is the host's: the example calls what the scene's button would.
public class Button : Behaviour {
	public bool interactable=true;
}
}
