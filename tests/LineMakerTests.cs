/*
 * Drives the line editor. Taps add points, move sets the pointer, a right tap ends the line, key S
 * writes an OBJ file and key Q ends the line being drawn.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LineMakerTests : SceneTest {
	[Fact]
	public void TapsDrawAMitredStripThatSIsSavesAndQRemoves(){
		Scenes.BuildEditor();
		string file=Path.Combine(Path.GetTempPath(), "line-maker-test");
		Scenes.drawLine.levelName.text=file;
		Run("tap 0.1 0.1", "tap 2 0", "move 3 2", "wait 0.1");
		// 63.4 is atan(2) in degrees: the rise from (2, 0) to (3, 2).
		Assert.StartsWith("63.4", Find("Angle").GetComponent<Text>().text);
		Run("move 2.05 1.9", "wait 0.1", "rtap 2 2");
		PathLine line=Only<PathLine>();
		Vector3[] v=line.GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(6, v.Length);
		// At the corner (2, 0) the edges, 0.1 either side, meet on the mitre.
		Assert.Equal(0, Vector2.Distance(new Vector2(1.9f, 0.1f), v[2]), 4);
		Assert.Equal(0, Vector2.Distance(new Vector2(2.1f, -0.1f), v[3]), 4);
		Assert.Equal(0, Vector2.Distance(new Vector2(2, 2), line.outputs[1].transform.position), 4);
		Assert.Same(line.outputs[0], line.outputs[1].boundPoint);
		Run("key S", "key Q", "wait 0.1");
		string[] obj=File.ReadAllLines(file+".obj");
		File.Delete(file+".obj");
		Assert.Equal(6, obj.Count(l => l.StartsWith("v ")));
		Assert.Equal(6, obj.Count(l => l.StartsWith("vt ")));
		// OBJ counts from 1, so these are array vertices 2, 4 and 3.
		Assert.Contains("f 3/3 5/5 4/4", obj);
		Assert.Null(Find("Drawing Line"));
	}

	[Fact]
	public void StraightOnIsSquareAndRightTapOrQEndOnlyTheLineBeingDrawn(){
		Scenes.BuildEditor();
		Run("rtap 0 0");
		Assert.DoesNotContain("cannot do", output.ToString());
		Run("tap 0 0", "tap 2 0", "move 4 0", "wait 0.1", "rtap 4 0", "rtap 4 0");
		PathLine line=Only<PathLine>();
		Vector3[] v=line.GetComponent<MeshFilter>().mesh.vertices;
		// Running straight on leaves the edges square at y ±0.1.
		Assert.Equal(0, Vector2.Distance(new Vector2(2, 0.1f), v[2]), 4);
		Assert.Equal(0, Vector2.Distance(new Vector2(2, -0.1f), v[3]), 4);
		Assert.Equal(2, line.GetComponentsInChildren<Output>(true).Length);
		Assert.Equal(4, line.length, 4);
		Run("tap 0 1", "tap 2 1", "key Q", "wait 0.1", "tap 0 3", "tap 2 3");
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PathLine>().Length);
	}
}
