/*
 * Checks the menu scene: reading save.dat, which level tiles show from the static cleared flags,
 * selecting tiles, the sound switches and the play button.
 */
using System.IO;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void SaveFileIsReadWhenTheMenuLoads() {
		using (var w = new BinaryWriter(File.Create("save.dat"))) {
			// Writes 30 four-byte integers, 12345, 7, 1 and 27 zeros; once lv1 is selected, the
			// first two show as the high score and best chain.
			foreach (var v in new[] { 12345, 7, 1 }) w.Write(v);
			for (int i = 3; i < 30; i++) w.Write(0);
		}
		Game.Start();
		var shown = Run("click lv1", "show");
		Assert.Equal("highScoreGui: \"12345\"", Line(shown, "highScoreGui"));
		Assert.Equal("maxCombGui: \"7\"", Line(shown, "maxCombGui"));
	}

	[Fact]
	public void TilesOpenAsTheLevelBeforeIsCleared() {
		Game.Start();
		Assert.Null(Line(Run("show"), "lv2"));
		// Marking levels 1 and 5 cleared opens tiles 2, 6 and 10, while 3 stays hidden.
		statusScript.st1n = 1;
		statusScript.st5n = 1;
		Game.Start();
		var shown = Run("show");
		Assert.NotNull(Line(shown, "lv2"));
		Assert.Null(Line(shown, "lv3"));
		Assert.NotNull(Line(shown, "lv6"));
		Assert.NotNull(Line(shown, "lv10"));
	}

	[Fact]
	public void ClickingATileSelectsItsLevel() {
		statusScript.st1n = 1;
		Game.Start();
		Assert.Null(Line(Run("show"), "playGui"));
		var shown = Run("click lv1", "click lv2", "show");
		Assert.Equal("lv1: [lv1t]", Line(shown, "lv1"));
		Assert.Equal("lv2: [lv2tt]", Line(shown, "lv2"));
		Assert.Equal("topGui: [top2n]", Line(shown, "topGui"));
		// Two tile clicks leave two select sounds, both at full volume.
		Assert.Equal("seSe(Clone) x2: sound, volume 1", Line(shown, "seSe(Clone)"));
		Assert.NotNull(Line(shown, "playGui"));
		Assert.Null(Line(Run("wait 5.1", "show"), "seSe(Clone)"));
	}

	[Fact]
	public void SwitchesTurnBgmAndSeOff() {
		Game.Start();
		var shown = Run("click bgm", "click se", "click lv1", "wait 0.1", "show");
		Assert.Equal("bgm: [bgm2]", Line(shown, "bgm"));
		Assert.Equal("se: [se2]", Line(shown, "se"));
		Assert.Equal("seSe(Clone): sound, volume 0", Line(shown, "seSe(Clone)"));
		Assert.Equal("se: [se1]", Line(Run("click se", "show"), "se"));
		// With bgm switched off, the level that starts has its music stopped.
		Assert.Equal("game: music stopped", Line(Run("click playGui", "wait 0.1", "show"), "game"));
	}

	[Fact]
	public void PlayButtonLoadsTheSelectedLevel() {
		Game.Start();
		Assert.StartsWith("scene lv1\n", Run("click lv1", "click playGui", "wait 0.1", "show"));
	}
}
