/*
 * Lets the player draw a thick polyline with the mouse and builds it as a flat triangle-strip mesh
 * on a new GameObject. StartDrawing creates the object with a four-vertex quad. While a line is
 * open, UpdateDrawing rewrites the last four vertices so the strip follows the pointer.
 * ContinueDrawing commits the current end as a corner by adding a vertex pair and rebuilding
 * triangles, normals and uv; each corner is mitred by intersecting the previous segment's edge
 * lines with the new ones in GetCross. StopDrawing adds two linked end points and returns the mesh
 * for SaveMesh, while StopAndCancel drops the live end instead. All steps share go,
 * pathLine.length and one vertex layout: even indices on one edge, odd on the other.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable ]
public class DrawLine : MonoBehaviour {

	
	/// <summary>
	/// Set as the full strip width; Start halves it into the offset from the centre line to each
	/// edge, so 1 puts the edges 0.5 either side.
	/// </summary>
	public float width;
	public Material mat;
	/// <summary>
	/// The line being drawn or, after it ends, the last one drawn; every mesh step and
	/// DeletLastLine act on it.
	/// </summary>
	GameObject go ;
	bool isDrawing  ;
	/// <summary>
	/// Set once a corner has been committed; until then UpdateDrawing keeps the start pair square
	/// instead of mitred.
	/// </summary>
	bool isContinue ;
	public Text levelName;
	public Text labAngle;

	Vector2 startPos ;
	/// <summary>
	/// The line's first and last points; StopDrawing places the p0 and p1 end points there.
	/// </summary>
	Vector2 srcLinePoint;
	Vector2 destLinePoint;

	Vector2 oldLine0Src;
	Vector2 oldLine0Dest;

	Vector2 oldLine1Src;
	Vector2 oldLine1Dest;

	/// <summary>
	/// Pointer position at the last commit; mouseIsMoved turns true once the pointer leaves it.
	/// </summary>
	Vector2 mouseOldPos;
	bool mouseIsMoved;

	PathLine pathLine;
	/// <summary>
	/// Mesh returned by the last StopDrawing, which SaveMesh writes out.
	/// </summary>
	Mesh tempMesh;
	// Use this for initialization
	void  Start () {

		width /= 2;
		// Crosses a horizontal and a vertical segment: k is -50 / -100 = 0.5, so (5, 0) is
		// printed.
		print ( GetCross ( new Vector2 (0, 0),new Vector2 (10, 0), new Vector2 (5, 5), new Vector2 (5, -5)));

	}
	
	// Update is called once per frame
	void Update () {
		if(isDrawing == true ){
			UpdateDrawing();
		}

		if( Input.GetKeyDown(KeyCode.S)){
			SaveMesh();
		}

		if( Input.GetKeyDown(KeyCode.Q)){
			DeletLastLine();
		}
	}
	/// <summary>
	/// While the left button is held, each call either opens a line or commits a corner at the
	/// pointer; a right click closes an open line.
	/// </summary>
	public void Drawing(){
		if(Input.GetMouseButton(0)){
			if( isDrawing == false){
				StartDrawing();
			}else{
				ContinueDrawing();

			} 
		}
		
		if(Input.GetMouseButtonDown(1) && isDrawing){
			tempMesh =  StopDrawing();
		}
	}
	public void EndDrawing (){
		tempMesh =  StopDrawing();
	}
	public void UpadateDrawing(){
		if(isDrawing == true ){
			UpdateDrawing();
		}
	}

	public void StartDrawing(){

		isDrawing = true;
		isContinue = false;
		startPos =  Sys.MouseWorldPos( true);

		srcLinePoint = startPos;
		// The new object gets a renderer, a PathLine that collects length and end points, and a
		// MeshFilter whose mesh the other methods edit in place.
		go = new GameObject();
		go.name = "Drawing Line";
		go.AddComponent( typeof(MeshRenderer) );
		pathLine = go.AddComponent<PathLine>();
		go.GetComponent<Renderer>().material = mat;
		go.AddComponent( typeof(LinePlacer) );
		GammaSwitcher switcher = go.AddComponent<GammaSwitcher>();
		switcher.colorID = "null";
		MeshFilter meshFilter = go.AddComponent<MeshFilter>();
		Mesh mesh  = meshFilter.mesh = new Mesh();

		// A placeholder quad: UpdateDrawing overwrites all four vertices on its next run, so only
		// the count and the pair layout matter. Normals point along -Z.
		mesh.vertices = new Vector3[]  { 
			new Vector3 (0, 0,  0) ,
			new Vector3 (width, 0,  0) , 		
			new Vector3 (0, 1,  0) , 
			new Vector3 (width, 1, 0) } ;
		mesh.triangles = new int[] {
			0, 2, 1,
			2, 3, 1} ;
		mesh.normals = new Vector3[] {
			-Vector3.forward,-Vector3.forward,-Vector3.forward,
			-Vector3.forward} ;
		mesh.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (1, 0),
			new Vector2 (0, 1),
			new Vector2 (1, 1) } ;

	}


	public  void ContinueDrawing(){
		isContinue = true;
		Vector2 endPos =  Sys.MouseWorldPos( true);
		// The committed segment runs from startPos to the pointer; its length joins the total used
		// for uv, and the next segment starts here.
		pathLine.length += Vector2.Distance( endPos , startPos);
		startPos =  Sys.MouseWorldPos( true);


		// Resetting mouseIsMoved keeps the new joint square until the pointer moves off the
		// corner.
		mouseOldPos = endPos;
		mouseIsMoved = false;
		int sign = (int)Mathf.Sign( endPos.x - startPos.x);
		Vector2 dir = (endPos - startPos).normalized;

		float angle = Vector2.Angle( Vector2.up , dir) * sign;
		MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		Mesh mesh  = meshFilter.mesh;
		// Two more slots for the new end pair; they stay at the origin until UpdateDrawing places
		// them.
		Vector3 [] vertices = new Vector3[mesh.vertices.Length + 2];
		int j = 0;
		for ( ; j < mesh.vertices.Length ; j++)
			vertices [j] = mesh.vertices [j] ;
		
		
		oldLine0Src = new Vector2 (vertices[j - 4].x, vertices[j - 4].y);
		oldLine0Dest = new Vector2 (vertices[j - 2].x, vertices[j - 2].y);

		oldLine1Src = new Vector2 (vertices[j - 1].x, vertices[j - 1].y);
		oldLine1Dest = new Vector2 (vertices[j - 3].x, vertices[j - 3].y);

		// Vertices are set before triangles so that the new indices, which reach the added pair,
		// are in range.
		mesh.vertices = vertices;
		// A strip of n vertices has n-2 triangles; even and odd steps swap their order to keep one
		// winding, e.g. 6 vertices give (0,2,1), (2,3,1), (2,4,3), (4,5,3).
		int [] triangles = new int[(vertices.Length - 2) * 3] ;
		int k = 0;
		j = 0 ;
		for ( ; j < vertices.Length - 2; j++) {
			if (j % 2 == 0) {
				triangles [k] = j;
				triangles [k + 1] = j + 2;
				triangles [k + 2] = j + 1;


			} else {
				triangles [k] = j + 1;
				triangles [k + 1] = j + 2;
				triangles [k + 2] = j;
			}
			k += 3;
		}
		mesh.triangles = triangles;
		Vector3 [] normals = new Vector3[mesh.vertices.Length]  ;
		j = 0;
		for ( ; j < vertices.Length; j++) {
			normals[j] = -Vector3.forward;
		}
		mesh.normals = normals;
		Vector2 [] uv = new Vector2[mesh.vertices.Length]  ;
		float prevD = 0;
		j = 0;
		// U is 0 on one edge and 1 on the other. V adds each segment's share of pathLine.length,
		// measured between the middles of its end pairs, e.g. a 1-unit step on a length-4 path adds
		// 0.25. The last pair is pinned to 1 so the texture ends exactly at the tip.
		for ( ; j < mesh.vertices.Length; j++) {
			float dX ;
			float dY ;
			if (j % 2 == 0) {
				dX = 0;
				dY = 0;
				if (j > 0)
					dY = prevD + Vector2.Distance ((mesh.vertices [j] + mesh.vertices [j + 1]) / 2, (mesh.vertices [j - 2] + mesh.vertices [j - 1]) / 2) / pathLine.length;
				if (j == mesh.vertices.Length - 2)
					dY = 1;
			} else {
				dX = 1;
				dY = 0;
				if (j - 1 > 0) {
					dY = prevD + Vector2.Distance ((mesh.vertices [j - 1] + mesh.vertices [j]) / 2, (mesh.vertices [j - 3] + mesh.vertices [j - 2]) / 2) / pathLine.length;
					// prevD advances only on odd indices, so both vertices of a pair get the same
					// V.
					prevD = dY;
				}
				if (j == mesh.vertices.Length - 1)
					dY = 1;
			}
			uv [j] = new Vector2 (dX,dY);
		}
		mesh.uv = uv;

	}
	public  Mesh  StopDrawing(){
		isDrawing = false;
		Vector2 endPos =  Sys.MouseWorldPos(true);
		// The last segment, from the final corner to the pointer, completes pathLine.length before
		// uv is recomputed with it.
		pathLine.length += Vector2.Distance( endPos , startPos);

		destLinePoint = endPos;
		// Two child end points at the first and last point, each bound to the other, become the
		// line's outputs with ids 0 and 1.
		var point0 = new GameObject (); 
		point0.name = "p0" ;
		point0.transform.position = srcLinePoint;
		point0.transform.parent = go.transform ;

		Output output0 = point0.AddComponent<Output>();
		output0.id = 0;
		var point1 = new GameObject (); 
		point1.name = "p1" ;
		point1.transform.position = destLinePoint;
		point1.transform.parent = go.transform ;
		Output output1 = point1.AddComponent<Output>();
		output1.id = 1;
		output0.boundPoint = output1;
		output1.boundPoint = output0;



		pathLine.outputs = new Output[2] {output0 , output1};




		MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		Mesh mesh  = meshFilter.mesh;

		Vector3 [] vertices = mesh.vertices;
		int [] triangles = mesh.triangles;

		// The vertices are kept, so the live end left by the last UpdateDrawing becomes the line's
		// end; only normals and uv are rebuilt against the final length.
		Vector3 [] normals = new Vector3[mesh.vertices.Length]  ;
		for (int j = 0; j < vertices.Length; j++) {
			normals[j] = -Vector3.forward;
		}
		mesh.normals = normals;
		Vector2 [] uv = new Vector2[mesh.vertices.Length]  ;
		float prevD = 0;
		for (int j = 0; j < mesh.vertices.Length; j++) {
			float dX ;
			float dY ;
			if (j % 2 == 0) {
				dX = 0;
				dY = 0;
				if (j > 0)
					dY = prevD + Vector2.Distance ((mesh.vertices [j] + mesh.vertices [j + 1]) / 2, (mesh.vertices [j - 2] + mesh.vertices [j - 1]) / 2) / pathLine.length;
				if (j == mesh.vertices.Length - 2)
					dY = 1;
			} else {
				dX = 1;
				dY = 0;
				if (j - 1 > 0) {
					dY = prevD + Vector2.Distance ((mesh.vertices [j - 1] + mesh.vertices [j]) / 2, (mesh.vertices [j - 3] + mesh.vertices [j - 2]) / 2) / pathLine.length;
					prevD = dY;
				}
				if (j == mesh.vertices.Length - 1)
					dY = 1;
			}
			uv [j] = new Vector2 (dX,dY);
		}
		mesh.uv = uv;
		return mesh;

	}
	public void StopAndCancel(){
		isDrawing = false;
		Vector2 endPos =  Sys.MouseWorldPos( true);
		MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		Mesh mesh  = meshFilter.mesh;
		// Drops the last pair, the live end, so the line ends at its last committed corner; the
		// length is not extended and no end points are added. With only one segment, 2 vertices
		// and no triangles remain.
		Vector3 [] opVertices = new Vector3[mesh.vertices.Length-2];

		for (int i = 0;	i < opVertices.Length  ; i++){
				opVertices [i] = mesh.vertices[i];
		}
		
		mesh.vertices = opVertices;
		int [] triangles = new int[(opVertices.Length - 2) * 3] ;
		int k = 0;
		for (int i = 0 ; i < opVertices.Length - 2 ; i++) {
			if (i % 2 == 0) {
				triangles [k] = i;
				triangles [k + 1] = i + 2;
				triangles [k + 2] = i + 1;

				
			} else {
				triangles [k] = i + 1;
				triangles [k + 1] = i + 2;
				triangles [k + 2] = i;
			}
			k += 3;
		}
		mesh.triangles = triangles;


		Vector3 [] normals = new Vector3[mesh.vertices.Length]  ;
		for (int j = 0; j < opVertices.Length; j++) {
			normals[j] = -Vector3.forward;
		}
		mesh.normals = normals;
		Vector2 [] uv = new Vector2[mesh.vertices.Length]  ;
		float prevD = 0;
		for (int j = 0; j < mesh.vertices.Length; j++) {
			float dX ;
			float dY ;
			if (j % 2 == 0) {
				dX = 0;
				dY = 0;
				if (j > 0)
					dY = prevD + Vector2.Distance ((mesh.vertices [j] + mesh.vertices [j + 1]) / 2, (mesh.vertices [j - 2] + mesh.vertices [j - 1]) / 2) / pathLine.length;
				if (j == mesh.vertices.Length - 2)
					dY = 1;
			} else {
				dX = 1;
				dY = 0;
				if (j - 1 > 0) {
					dY = prevD + Vector2.Distance ((mesh.vertices [j - 1] + mesh.vertices [j]) / 2, (mesh.vertices [j - 3] + mesh.vertices [j - 2]) / 2) / pathLine.length;
					prevD = dY;
				}
				if (j == mesh.vertices.Length - 1)
					dY = 1;
			}
			uv [j] = new Vector2 (dX,dY);
		}
		mesh.uv = uv;
	}

	/// <summary>
	/// Intersects the infinite line through src0 and dest0 with the one through src1 and dest1: k
	/// is the fraction along the first line where they meet, so the result is src0 + k·(dest0 −
	/// src0) and may lie outside both segments.
	/// </summary>
	public Vector2 GetCross( Vector2 src0 , Vector2 dest0,Vector2 src1,Vector2 dest1){
		float k = ((dest1.x - src1.x) * (src0.y - src1.y) - (dest1.y -src1.y) * (src0.x - src1.x))/ ((dest1.y - src1.y) * (dest0.x - src0.x) - (dest1.x - src1.x) * (dest0.y - src0.y));
		// Parallel edges never cross (a zero divisor); the join stays square, at src1, where a straight
		// continuation starts.
		if (float.IsNaN (k) || float.IsInfinity (k)) return src1;
		float p = ((dest0.x - src0.x) * (src0.y - src1.y) - (dest0.y -src0.y) * (src0.x - src1.x))/ ((dest1.y - src1.y) * (dest0.x - src0.x) - (dest1.x - src1.x) * (dest0.y - src0.y));
		float resX = src0.x + k* (dest0.x - src0.x);
		float resY = src0.y + k* (dest0.y - src0.y);
		return new Vector2 (resX , resY);
	}
	public void UpdateDrawing (){

		Vector2 endPos =  Sys.MouseWorldPos( true);
		// Vector2.Angle is unsigned, from 0 to 180; the sign of the x step turns it into a
		// clockwise angle from up, so a step right gives 90 and a step left -90. Mathf.Sign(0) is
		// 1, so a vertical step counts as rightward.
		int sign = (int)Mathf.Sign( endPos.x - startPos.x);
		Vector2 dir = (endPos - startPos).normalized;
		float angle = (Vector2.Angle( Vector2.up , dir) )*sign;
		// The label shows 45 plus the remainder of |angle-90| over 45, a value from 45 up to 90;
		// angle 30 gives 60/45 = 1.33, angleRns 0, text 60.
		float angleRns = Mathf.Floor (Mathf.Abs((angle -90 ) / 45)) - 1 ;
		labAngle.text = (( Mathf.Abs((angle -90 ) / 45) -angleRns) * 45 ).ToString();
		MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		if(mouseOldPos != endPos){
			mouseIsMoved = true;
		}

		Vector3 [] vertices =  new Vector3[meshFilter.mesh.vertices.Length] ;
		int i = 0;
		// All but the last four vertices are kept; i stops at count-4, where the live segment's
		// start and end pairs are rebuilt.
		for ( ; i < meshFilter.mesh.vertices.Length -4; i++) vertices[i] = meshFilter.mesh.vertices[i];
		// Offsets at angle-90 and angle+90 lie perpendicular to the step, width away; a rightward
		// step (angle 90) puts the P0 points at y+width and the P1 points at y-width.
		Vector2 _srcP0 = new Vector2 ( startPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle-90))*width , startPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle-90))*width);
		Vector2 _destP0 = new Vector2 ( endPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle-90))*width , endPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle-90))*width);
		Vector2 _srcP1 = new Vector2 ( startPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle+90))*width , startPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle+90))*width);
		Vector2 _destP1 = new Vector2 ( endPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle+90))*width , endPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle+90))*width);

		// Intersecting the previous segment's edges with the new segment's edges makes a mitred
		// join, so the strip keeps its width at the bend. Parallel edges, with no crossing, stay square
		// to the new direction.
		Vector2 res0 = GetCross(oldLine0Src , oldLine0Dest , _srcP0,_destP0);
		Vector2 res1 = GetCross(oldLine1Src , oldLine1Dest , _srcP1,_destP1);
		// The start pair overwrites the previous segment's end pair, which shares its indices; it
		// is mitred only after a corner exists and the pointer has moved.
		if(isContinue && mouseIsMoved){
			vertices[i] = new Vector3(res0.x , res0.y ,0);
			vertices[i + 1] = new Vector3(res1.x , res1.y ,0);
			
		}else{
			vertices[i] = new Vector3 (startPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle-90))*width , startPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle-90))*width , 0);
			vertices[i+1] = new Vector3 (startPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle+90))*width , startPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle+90))*width,0 );
		}
		vertices[i+2] = new Vector3 (endPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle-90))*width , endPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle-90))*width,0);
		vertices[i+3] = new Vector3 (endPos.x + Mathf.Sin( Mathf.Deg2Rad * (angle+90))*width , endPos.y + Mathf.Cos(Mathf.Deg2Rad * (angle+90))*width,0 );

		meshFilter.mesh.vertices = vertices;

	}
	/// <summary>
	/// Maps the pointer to units centred on the screen, with 10 units across the screen height,
	/// rounded to a quarter unit; on a 1080-pixel screen, 60 pixels right of centre is 60/108·4 =
	/// 2.22, which rounds to 2 and gives x 0.5.
	/// </summary>
	public Vector2 MouseWorldPos(){
		Vector2 screenPos = Input.mousePosition - (Vector3)new Vector2 (Screen.width / 2f , Screen.height / 2f) ;
		float scaleValue = Screen.height / 10f ;
		Vector2  worldPosition = new Vector2 (Mathf.Round(screenPos.x / scaleValue *4)*0.25f, Mathf.Round(screenPos.y /scaleValue*4) *0.25f);
		

		return worldPosition ;
	}
	/// <summary>
	/// The same mapping without rounding.
	/// </summary>
	public Vector2 MouseWorldPos1(){
		Vector2 screenPos = Input.mousePosition - (Vector3)new Vector2 (Screen.width / 2f , Screen.height / 2f) ;
		float scaleValue = Screen.height / 10f ;
		Vector2  worldPosition = new Vector2 (screenPos.x / scaleValue , screenPos.y /scaleValue );
		

		return worldPosition ;
	}
	public void DeletLastLine(){
		// Only the most recent line is reachable, through go. A line still being drawn ends with it.
		isDrawing = false;
		Destroy (go);
	}
	// Writes the last finished line to "<levelName>.obj" (Wavefront OBJ: vertices, uv, triangles).
	public void SaveMesh(){
		// Invariant culture keeps '.' as the decimal point in the v and vt lines.
		System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
		System.Text.StringBuilder obj = new System.Text.StringBuilder();
		// tempMesh is assigned only by Drawing and EndDrawing through StopDrawing. Its uv has one
		// entry per vertex, so each corner's vertex and uv numbers are the same index.
		foreach (Vector3 v in tempMesh.vertices)
			obj.AppendLine (string.Format (inv, "v {0} {1} {2}", v.x, v.y, v.z));
		foreach (Vector2 uv in tempMesh.uv)
			obj.AppendLine (string.Format (inv, "vt {0} {1}", uv.x, uv.y));
		int [] triangles = tempMesh.triangles;
		// OBJ indices start at 1; each corner names its vertex and its uv.
		for (int k = 0; k < triangles.Length; k += 3)
			obj.AppendLine (string.Format ("f {0}/{0} {1}/{1} {2}/{2}", triangles [k] + 1, triangles [k + 1] + 1, triangles [k + 2] + 1));
		System.IO.File.WriteAllText (levelName.text + ".obj", obj.ToString ());
		print ("Saved " + levelName.text + ".obj");
	}

}
