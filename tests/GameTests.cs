/*
 * Plays the game end to end through SceneTest. Each test writes saved progress, builds the scene,
 * feeds player commands such as taps at coordinates, waits in seconds, play, pause and theme, and
 * then checks global state, pieces and console output. Angles come through the wrapped
 * eulerAngles, so a clockwise quarter turn from 0 reads as 270.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest {
	[Fact]
	public void StartReadsTheSavedLevelAndTheme(){
		// Saved progress is key=value lines: level 2 and theme 1 must reach the menu, the theme
		// object and the line material's wire colour.
		Start("lastLv=2\ngammaId=1\n");
		Assert.Equal(State.menu, Globals.gameState);
		Assert.Equal(2, Globals.lastLv);
		Assert.Same(Globals.data.gamma[1], Globals.gamma);
		Assert.Equal(Globals.gamma.wire0, Globals.game.lineMaterial.GetColor("_Color"));
		Assert.True(Globals.menu.levelButtons[2].interactable);
	}

	[Fact]
	public void PlayFadesInTheLevelAndTakesTapsFromFourSeconds(){
		Start("");
		Run("level 1", "wait 2");
		Assert.Equal(0, Globals.game.levelContainer.childCount);
		Run("play", "wait 2");
		Assert.Equal("Level: 1", Find("LevelName").GetComponent<Text>().text);
		Assert.Equal(1, Globals.menu.fadePlane.alpha, 3);
		// A tap two seconds after play leaves the diode at 90. The one at four seconds turns it to
		// 0 and links it to starter S1.
		Run("tap 0 0");
		Diode diode=Only<Diode>();
		Assert.Equal(90, diode.transform.eulerAngles.z, 3);
		Run("wait 2", "tap 0 0");
		Assert.Equal(0, diode.transform.eulerAngles.z, 3);
		Assert.Same(Find("S1").GetComponent<NodeStarter>().output, diode.outputs[0].assignedInput);
	}

	[Fact]
	public void TapTurnsAPieceAQuarterTurnClockwiseAndRelinksIt(){
		Play("lastLv=1\n");
		Transistor transistor=Only<Transistor>();
		Run("tap 0 0");
		// One clockwise quarter turn gives -90, which wraps to 270. Output 2 then links to starter
		// A.
		Assert.Equal(270, transistor.transform.eulerAngles.z, 3);
		Assert.Same(Find("A").GetComponent<NodeStarter>().output, transistor.outputs[2].assignedInput);
	}

	[Fact]
	public void DiodePassesTheCurrentToTheFinishAfterOneTurn(){
		Play("");
		// At 0.3 seconds the wire is only part filled and the finish is off. By 0.6 the fill
		// reaches 1 and the state becomes finish.
		Run("tap 0 0", "tap -1 0", "wait 0.3");
		GameObject wire=Only<Diode>().wire;
		Assert.InRange(Fill(wire), 0.3f, 0.99f);
		Assert.False(Only<NodeFinish>().activated);
		Run("wait 0.3");
		Assert.True(Fill(wire)>=1);
		Assert.True(Only<NodeFinish>().activated);
		Assert.Equal(State.finish, Globals.gameState);
	}

	[Fact]
	public void CurrentReachingAnotherStarterIsAShortCircuit(){
		Play("");
		GameObject level=Globals.game.levelContainer.GetChild(0).gameObject;
		// A short circuit gives gameOver. Five seconds later a new level object is built with S3
		// reset.
		Run("tap 0 -1", "wait 0.6");
		Assert.Equal(State.gameOver, Globals.gameState);
		Run("wait 5");
		Assert.Equal(State.game, Globals.gameState);
		Assert.NotSame(level, Globals.game.levelContainer.GetChild(0).gameObject);
		Assert.False(Find("S3").GetComponent<NodeStarter>().started);
	}

	[Fact]
	public void TransistorPassesOnlyWhenAGateWasPoweredFirst(){
		Play("lastLv=1\n");
		Run("tap 0 -1", "tap -1 0", "wait 0.6");
		Assert.Equal(Globals.gamma.wire1, Only<Transistor>().lineR.GetComponent<SpriteRenderer>().color);
		Assert.True(Only<NodeFinish>().activated);
	}

	[Fact]
	public void DeadEndLeavesNoChancesAndTheLevelReloadsWithTheRotations(){
		Play("lastLv=1\n");
		// No path remains, so No Chances is printed. The reload three seconds later keeps the
		// TConductor at 270 and the gate line.
		Run("tap 0 1", "tap -1 0", "tap 0 -1", "wait 0.3");
		Assert.Contains("No Chances", output.ToString());
		Assert.False(Only<NodeFinish>().activated);
		Run("wait 3");
		Assert.Equal(State.game, Globals.gameState);
		Assert.False(Find("A").GetComponent<NodeStarter>().started);
		Assert.Equal(270, Only<TConductor>().transform.eulerAngles.z, 3);
		Assert.True(Only<Transistor>().lineL.activeSelf);
	}

	[Fact]
	public void TConductorShowsOnlyItsLinkedOutputsAndTheGateLineFollows(){
		Play("lastLv=1\n");
		TConductor t=Only<TConductor>();
		Transistor transistor=Only<Transistor>();
		// These are the visible outputs before each of four taps. Four quarter turns bring the
		// piece back round.
		foreach(int linked in new[] { 1, 1, 0, 1 }){
			Output[] shown=t.outputs.Where(o => o.gameObject.activeSelf).ToArray();
			Assert.Equal(linked, shown.Length);
			Assert.All(shown, o => Assert.Same(transistor.outputs[3], o.assignedInput));
			Assert.Equal(linked==1, transistor.lineL.activeSelf);
			Run("tap 0 1");
		}
	}

	[Fact]
	public void TeslaPowersOnlyTheDetectorInRange(){
		Play("lastLv=2\n");
		Run("tap -2 0", "wait 0.2");
		Assert.NotNull(Find("Detector1").GetComponent<TeslaDetector>().output.starter);
		Assert.Null(Find("Detector2").GetComponent<TeslaDetector>().output.starter);
		Assert.True(Only<NodeFinish>().activated);
	}

	[Fact]
	public void WinningLoadsTheNextLevelAndTheLastShowsTheWinScreen(){
		Play("lastLv=1\n");
		// Winning level 1 saves lastLv 2. Winning level 2 shows the win screen and resets lastLv
		// to 0.
		Run("tap 0 -1", "tap -1 0", "wait 2");
		Assert.Contains("Interstitial ad shown", output.ToString());
		Assert.Equal(2, PlayerPrefs.GetInt("lastLv"));
		Assert.True(Globals.menu.levelButtons[2].interactable);
		Run("wait 5", "tap -2 0", "wait 1.5");
		Assert.True(Globals.menu.scr_Win.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("lastLv"));
	}

	[Fact]
	public void RestartReloadsTheLevelAndNextSkipsToTheFollowingOne(){
		Play("");
		// Unlike the dead-end reload, restart drops the tap's rotation, so the diode is back at
		// 90.
		Run("tap 0 0", "restart", "wait 5.2");
		Assert.Equal(90, Only<Diode>().transform.eulerAngles.z, 3);
		Run("next", "wait 5.2");
		Assert.Equal(1, Globals.lastLv);
		Only<Transistor>();
	}

	[Fact]
	public void PauseStopsAFillingWireAndThemeRecoloursEverySwitcher(){
		Play("lastLv=1\n");
		// While paused the fill stays put for a second. Unpausing lets it finish.
		Run("tap 0 -1", "tap -1 0", "wait 0.2", "pause 1");
		float fill=Fill(Only<Transistor>().wire);
		Run("wait 1");
		Assert.Equal(fill, Fill(Only<Transistor>().wire));
		Run("pause 0", "wait 0.5");
		Assert.True(Only<NodeFinish>().activated);
		Run("theme 1");
		Assert.All(Object.FindObjectsOfType<GammaSwitcher>().Where(s => s.colorID=="starter0"),
			s => Assert.Equal(Globals.data.gamma[1].starter0, s.GetComponent<SpriteRenderer>().color));
		Assert.Equal(Globals.data.gamma[1].main, Find("Background").GetComponent<Image>().color);
		Assert.Equal(1, PlayerPrefs.GetInt("gammaId"));
	}

	[Fact]
	public void UIButtonGrowsWhilePressedUnlessInputIsBlocked(){
		Play("");
		Transform image=Find("Restart").GetComponent<UIButton>().image.transform;
		// The tap at (7, 4.25) is aimed at Restart. Its image grows, eases back to 1 within a
		// second, and stays at 1 while the blocker is on.
		Run("tap 7 4.25");
		Assert.True(image.localScale.x>1.05f);
		Run("wait 1");
		Assert.Equal(1, image.localScale.x, 2);
		Globals.menu.inputBlocker.SetActive(true);
		Run("tap 7 4.25");
		Assert.Equal(1, image.localScale.x, 2);
	}

	[Fact]
	public void VkButtonStaysOnlyUnderARussianLanguage(){
		// Restored in finally so later tests in the same process see the old value even if an
		// assertion fails.
		string lang=System.Environment.GetEnvironmentVariable("LANG");
		try {
			System.Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
			Start("");
			Assert.NotNull(Find("VK"));
			System.Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
			Start("");
			Assert.Null(Find("VK"));
		} finally {
			System.Environment.SetEnvironmentVariable("LANG", lang);
		}
	}

	[Fact]
	public void KeyPPrintsTheOutputsOfTheCurrentTree(){
		Play("");
		Run("tap 0 0", "tap -1 0", "wait 0.1");
		// Only what key P prints is kept.
		output.GetStringBuilder().Clear();
		Run("key P");
		string printed=output.ToString();
		Assert.Contains("out (Output)", printed);
		Assert.Contains("S1", printed);
		Assert.Contains("Diode", printed);
	}
}
