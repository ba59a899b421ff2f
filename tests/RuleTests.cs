// The rules the jobs rest on, where a fault would hide.
using UnityEngine;
using System;
using System.IO;
using Xunit;

public class RuleTests {
	[Fact]
	public void pointsStopAtZeroAndContinueRefillsThreeMinutesOn() {
		Score score = Play.game();
		Play.clear();
		// Taking more than the 200 points returns false and leaves the score clamped at zero, with
		// all six digits reading 0.
		Assert.False(score.addPoint(-201));
		Assert.Equal(0, score.GetPoint());
		Assert.Equal("000000", Play.digits("ScorePanel"));

		// Saved 4 minutes ago with 0 points, on a boss cell whose boss lives.
		File.WriteAllText(PlayerPrefs.path, "num\t" + DateTime.Now.AddMinutes(-4) + ",0,0,0,9,9,1,0,0,1,15,\n");
		// The written save is kept, and (240, 460) continues it.
		Play.start("title", true);
		Play.click(240, 460);
		Play.wait(0.2f);
		// Zero points saved four minutes ago must come back as 100, and the living boss must come
		// back with its EnemyStr sign.
		Assert.Equal(100, Play.find<Score>("Score").GetPoint());
		Assert.Equal(1, Play.find<RandCamera>("TerrainCamera").getBossNum());
		Assert.True(GameObject.Find("EnemyStr").renderer.enabled);
	}

	[Fact]
	public void brokenSaveStartsNewGame() {
		// A save that does not parse must fall back to a new game: 200 points and 100 coins.
		File.WriteAllText(PlayerPrefs.path, "num\tbroken,save\n");
		Play.start("title", true);
		Play.click(240, 460);
		Play.wait(0.2f);
		Assert.Equal(200, Play.find<Score>("Score").GetPoint());
		Assert.Equal(100, Play.count("Coin"));
	}

	[Fact]
	public void comboCountsNewTensAndEndsAfterKeepTime() {
		Play.game();
		Play.clear();
		ComboPanel combo = Play.find<ComboPanel>("ComboPanel");
		NumberPanel[] panels = Play.find<NumberOwner>("ComboPanel").panels;
		Assert.Equal(0, combo.setPoint(9));
		// For 9, only the last of the three digit panels shows, so leading zeros stay hidden.
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(panels, panel => panel.renderer.enabled));
		Assert.Equal(1, combo.setPoint(1));
		Assert.Equal(0, combo.setPoint(1));
		Assert.Equal(2, combo.setPoint(12));
		// After 3.1 s with no new points every panel is hidden, and the next setPoint(9) counts
		// from the start again.
		Play.wait(3.1f);
		Assert.DoesNotContain(true, Array.ConvertAll(panels, panel => panel.renderer.enabled));
		Assert.Equal(0, combo.setPoint(9));
		Assert.Equal(3, Play.find<NumberOwner>("ComboPanel").renderScore(105));
		Assert.Equal("105", Play.digits("ComboPanel"));
	}

	[Fact]
	public void boardFindsNextBossAndWraps() {
		Play.game();
		CellMaker cells = Play.find<CellMaker>("Cells");
		Assert.Equal(50, cells.Count());
		Assert.Equal(9, cells.nextBossNo(0, true));
		Assert.Equal(0, cells.nextBossNo(9, false));
		Assert.Equal(10, cells.nextBossNo(9, true));
		// Cell numbers go past the 50 cells: 51 must carry the same item as 1, and a search from
		// 58 still finds a boss.
		Assert.Equal(1, cells.nextBossNo(58, true));
		Assert.Equal(15, cells.getItem(109));
		Assert.Equal(1, cells.getItemNum(59));
		Assert.Equal(cells.getItem(1), cells.getItem(51));
		Assert.InRange(cells.getItem(51), 0, 3);
	}

	[Fact]
	public void stoneDiaSendsNoDicePoints() {
		Score score = Play.game();
		Play.clear();
		GameObject dia = Play.pocket(score.Balls[6]);
		((Dia)dia.GetComponent("Dia")).changeStone(true);
		Play.wait(2.5f);
		// A stone dia that reaches the pocket is destroyed, but the board string stays at no:0.
		Assert.False(dia);
		Assert.StartsWith("no:0 ", Play.find<RandCamera>("TerrainCamera").getString());
	}
}
