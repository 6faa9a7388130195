/*
 * Plays a round and checks the camera switch, giving up, the time-out results and save, beating
 * the boss, the background cubes and the G key's row wave.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Play {
	[Fact]
	public void CameraButtonAndKeyZSwapTheSecondCamera() {
		Start(1);
		var shown = Run("click c", "show");
		Assert.Equal("cam: depth 1", Line(shown, "cam"));
		Assert.Equal("c: [c1]", Line(shown, "c"));
		shown = Run("key z", "show");
		Assert.Equal("cam: depth -5", Line(shown, "cam"));
		Assert.Equal("c: [c2]", Line(shown, "c"));
	}

	[Fact]
	public void GiveUpEndsTheRoundAtOnce() {
		Start(1);
		var shown = Run("click death", "wait 0.1", "show");
		Assert.Equal("rezaltMenu: [rezaltMenu]", Line(shown, "rezaltMenu"));
		Assert.NotNull(Line(shown, "seMiss(Clone)"));
		var group = Groups(Board(shown))[0];
		// After giving up, clicking a group leaves the board unchanged.
		Assert.Equal(Board(shown), Board(Run($"click {group[0].x} {group[0].y}", "wait 1", "show")));
	}

	[Fact]
	public void TimeOutShowsTheResultsKeepsTheBestAndSaves() {
		Start(1);
		// A stored best above anything the round can reach, so the save must keep 999999.
		statusScript.st1 = 999999;
		int chain = ClearLargest();
		var shown = Run("wait 60", "show");
		// A chain of 5 gives a bonus of 5 * 1000 = 5000 and a total of points + 100000 + 5000;
		// chains of 10 or more use 3000 a block.
		int bonus = chain * (chain >= 10 ? 3000 : 1000), total = clickScript.point + 100000 + bonus;
		Assert.Equal("clickCntGUI: \"1\"", Line(shown, "clickCntGUI"));
		Assert.Equal("clickCntGUIB: \"100000\"", Line(shown, "clickCntGUIB"));
		Assert.Equal($"maxCombGUIB: \"{bonus}\"", Line(shown, "maxCombGUIB"));
		Assert.Equal($"totalGUI: \"{total}\"", Line(shown, "totalGUI"));
		Assert.NotNull(Line(shown, "seMiss(Clone)"));
		// save.dat begins with the best score, the best chain and a third Int32 that is still 0.
		using var save = new BinaryReader(File.OpenRead("save.dat"));
		Assert.Equal(999999, save.ReadInt32());
		Assert.Equal(chain, save.ReadInt32());
		Assert.Equal(0, save.ReadInt32());
	}

	[Fact]
	public void BeatingTheBossSavesAndTheMenuOpensTheNextLevel() {
		Start(1);
		for (int i = 0; i < 60 && Line(Run("show"), "rezaltMenu") == null; i++) ClearLargest();
		var shown = Run("show");
		Assert.NotNull(Line(shown, "se2(Clone)"));
		Assert.NotNull(Line(shown, "eff4(Clone)"));
		int best = statusScript.st1;
		Assert.Equal(1, statusScript.st1n);
		// The statics are cleared so that the menu's high score and open lv2 tile must come back
		// from save.dat.
		statusScript.st1 = statusScript.st1n = 0;
		Assert.StartsWith("scene lv1", Run("click 3 6", "wait 0.1", "show"));
		shown = Run("wait 3", "click menuBack", "wait 0.1", "click lv1", "show");
		Assert.StartsWith("scene menu", shown);
		Assert.Equal($"highScoreGui: \"{best}\"", Line(shown, "highScoreGui"));
		Assert.NotNull(Line(shown, "lv2"));
	}

	[Fact]
	public void BackgroundCubesGoAfterFiveSeconds() {
		Start(1);
		Run("wait 0.5");
		var cubes = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name == "cube(Clone)").ToList();
		Assert.True(cubes.Count > 1);
		Assert.All(cubes, c => Assert.Equal(6f, c.transform.position.y)); // all at the background's height
		var cube = cubes[0];
		Assert.Matches(@"\[t\d\]", Line(Run("show"), "cube(Clone)"));
		Run("wait 5");
		// Five seconds later the first cube has been destroyed.
		Assert.DoesNotContain(cube, Object.FindObjectsOfType(typeof(GameObject)));
	}

	[Fact]
	public void KeyGDropsARowWave() {
		Start(10);
		Assert.Equal(8 * 7, Board(Run("wait 1", "show")).Values.Count(c => c != '.'));
		var shown = Run("key g", "wait 0.6", "show");
		Assert.Equal("num(Clone): \"120\"", Line(shown, "num(Clone)"));
		Assert.Equal(100000 + 120, clickScript.hpTrue); // the boss gets the loss back
		// The wave adds rows until ten rows of seven cells are filled, 70 blocks against 56
		// before.
		Assert.Equal(10 * 7, Board(Run("wait 2", "show")).Values.Count(c => c != '.'));
	}
}
