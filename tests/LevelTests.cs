/*
 * Plays levels through Play's typed commands and checks the board, score, hp and timer bars,
 * special blocks, missions and stage events, using the shown text and the scripts' fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play {
	static int Blocks(string shown) {
		// Counts every cell that is not '.', so empty cells never count; a full board of seven
		// columns by eight rows gives 56.
		return Board(shown).Values.Count(c => c != '.');
	}

	static float Scale(string shown, string bar, int axis) {
		// Takes the third space-separated word of the object's line and returns its
		// comma-separated number at axis, parsed with the invariant culture so the decimal point
		// reads the same in any locale.
		return float.Parse(Line(shown, bar).Split(' ')[2].Split(',')[axis], System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void ColumnsFillTheBoardAndRefillItsGaps() {
		Start(1);
		var shown = Run("show");
		var board = Board(shown);
		Assert.Equal(8 * 7, Blocks(shown));
		Assert.Equal(7, board.Keys.Max(k => k.y));
		// Clearing a group of two or more must refill its gaps, so the board differs yet holds 56
		// blocks again.
		Assert.True(ClearLargest() >= 2);
		Assert.NotEqual(board, Board(Run("show")));
		Assert.Equal(8 * 7, Blocks(Run("show")));
	}

	[Fact]
	public void AChainClearsItsColourAndScores() {
		Start(1);
		var groups = Groups(Board(Run("show")));
		var lone = groups.Last()[0];
		Assert.Single(groups.Last());
		Run($"click {lone.x} {lone.y}", "wait 1", "click -3 -1", "wait 1");
		var shown = Run("show");
		Assert.Equal("scrB: \"0\"", Line(shown, "scrB"));
		Assert.Equal(8 * 7, Blocks(shown));
		var group = groups[0];
		shown = Run($"click {group[0].x} {group[0].y}", "wait 0.3", "show");
		// A group of 4 gives 4 * 100 + 1000 = 1400 points; a group of 12 gives 1200 + 3000 = 4200.
		int points = group.Count * 100 + (group.Count >= 10 ? 3000 : 1000);
		Assert.Equal($"scrB: \"{points}\"", Line(shown, "scrB"));
		Assert.Equal($"num(Clone): \"{points}\"", Line(shown, "num(Clone)"));
		Assert.Equal($"chain2: \"{group.Count}\"", Line(shown, "chain2"));
		Assert.Equal($"chain: \"{group.Count}\"", Line(shown, "chain"));
		Assert.NotNull(Line(shown, group.Count >= 10 ? "seC2(Clone)" : "se(Clone)"));
		// The hp bar's x scale drops by points / 30000, so 1400 points leave about 0.95, compared
		// to two decimals.
		Assert.Equal(1 - points / 30000f, Scale(shown, "hpBar", 0), 2);
		Assert.Null(Line(Run("wait 0.5", "show"), "num(Clone)"));
	}

	[Fact]
	public void HpBarAndBossArtFollowHp() {
		Start(1);
		string shown = Run("show");
		Assert.Equal("body: [b1]", Line(shown, "body"));
		// Clears groups until the hp bar's x scale is at most 0.69; the cloth art changes at once,
		// the body art a second later.
		while (Scale(shown, "hpBar", 0) > 0.69f) {
			ClearLargest();
			shown = Run("show");
		}
		Assert.Equal("cloth: [c2]", Line(shown, "cloth"));
		Assert.Equal("body: [b2]", Line(Run("wait 1", "show"), "body"));
	}

	[Fact]
	public void TimerCountsDownWithTicksAtTheEnd() {
		Start(1);
		var shown = Run("wait 53", "show");
		// 12 / 120 = 0.1 of the time bar's y scale should be left, compared to two decimals.
		Assert.Equal(12 / 120f, Scale(shown, "timeBar", 1), 2);
		Assert.Null(Line(shown, "seCnt(Clone)"));
		Assert.NotNull(Line(Run("wait 1.5", "show"), "seCnt(Clone)"));
		Assert.StartsWith("seCnt(Clone) x5", Line(Run("wait 4", "show"), "seCnt(Clone)"));
	}

	[Fact]
	public void RainbowBlockChangesColourAndTimeBlockAddsTime() {
		Start(1);
		bool rainbowDone = false, timeDone = false;
		// Up to 200 passes: each tests a time or rainbow block once one shows, else clears the
		// largest group to bring in new blocks.
		for (int i = 0; i < 200 && !(rainbowDone && timeDone); i++) {
			var shown = Run("show");
			var board = Board(shown);
			var time = board.FirstOrDefault(c => c.Value == 'T').Key;
			var rainbow = board.FirstOrDefault(c => c.Value == 'W').Key;
			if (!timeDone && board.ContainsValue('T')) {
				var after = Run($"click {time.x} {time.y}", "wait 1", "show");
				Assert.InRange(Scale(after, "timeBar", 1) - Scale(shown, "timeBar", 1), 0.05f, 0.09f); // +10, less the second waited
				Assert.NotEqual('T', Board(after)[time]);
				timeDone = true;
			} else if (!rainbowDone && board.ContainsValue('W')) {
				Assert.Equal('B', Board(Run($"click {rainbow.x} {rainbow.y}", "wait 1", "show"))[rainbow]);
				Assert.Equal('Y', Board(Run($"click {rainbow.x} {rainbow.y}", "wait 1", "show"))[rainbow]);
				rainbowDone = true;
			} else {
				ClearLargest();
			}
		}
		Assert.True(rainbowDone && timeDone);
	}

	[Fact]
	public void AMissionDoneGivesItsRewardAndSetsTheNext() {
		Start(2);
		var click = (clickScript)Object.FindObjectsOfType(typeof(clickScript))[0];
		var shown = Run("show");
		Assert.NotNull(Line(shown, "miso1"));
		Assert.NotNull(Line(shown, "miso1g"));
		// the player finds a group that the first target asks for
		var group = Groups(Board(shown))[0];
		// The colour's place in RBYGP plus one, so a Y group sets 3.
		click.miso1c = "RBYGP".IndexOf(Board(shown)[group[0]]) + 1;
		click.miso1n = group.Count;
		click.miso2.renderer.enabled = click.miso3.renderer.enabled = false;
		click.misoMiso = 1; // counted at any mission level
		int points = clickScript.point;
		float time = clickScript.timeTest;
		Run($"click {group[0].x} {group[0].y}", "wait 1");
		Assert.Equal(1, click.missionCnt);
		// The reward is either at least 100000 points or more than 25 seconds, and either one
		// passes.
		Assert.True(clickScript.point >= points + 100000 || clickScript.timeTest > time + 25);
		Assert.True(click.miso1.renderer.enabled);
	}

	[Fact]
	public void StageEventsTurnBlocksToStoneColourAndMagic() {
		Start(7);
		string shown = "";
		// Waits 10 seconds at a time, at most 15 times, until all three effects have shown.
		for (int i = 0; i < 15 && !(shown.Contains("effStone") && shown.Contains("effMagic") && shown.Contains("effColor")); i++) shown = Run("wait 10", "show");
		Assert.NotNull(Line(shown, "effColor(Clone)"));
		Assert.NotNull(Line(shown, "effStone(Clone)"));
		Assert.NotNull(Line(shown, "effMagic(Clone)"));
		Assert.Contains('X', Board(shown).Values);
		Assert.Contains('M', Board(shown).Values);
	}
}
