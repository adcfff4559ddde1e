/*
 * Checks the static GameData store directly: gold and best-score updates with their saved values,
 * the per-level count tables, and the report string built by GetData. Each test sets the static
 * fields it relies on and reads saved values back through Scene.Saved.
 */
using System;
using System.Linq;
using Xunit;

public class GameDataTests {

	[Fact]
	public void GoldIsDeductedOnlyWhenCoveredAndSavedEitherWay() {
		GameData.gold = 0;
		Assert.Equal(5, GameData.AddGold(5));
		Assert.Equal("5", Scene.Saved("Gold"));

		GameData.gold = 7;
		// With 7 gold, asking for 8 returns true and leaves 7, while asking for 7 returns false
		// and leaves 0; both outcomes are saved.
		Assert.True(GameData.MinusGold(8));
		Assert.Equal(7, GameData.gold);
		Assert.Equal("7", Scene.Saved("Gold"));

		Assert.False(GameData.MinusGold(7));
		Assert.Equal(0, GameData.gold);
		Assert.Equal("0", Scene.Saved("Gold"));
	}

	[Fact]
	public void MaxScoreKeepsTheLargerValue() {
		GameData.maxScore = 12;
		Assert.Equal(12, GameData.SetMaxScore(9));
		Assert.Equal("12", Scene.Saved("MaxScore"));
		Assert.Equal(20, GameData.SetMaxScore(20));
	}

	[Theory]
	[InlineData(59, 12, 11, 12)]
	[InlineData(75, 12, 10, 12)]
	public void LevelTablesGiveTheLevelsEntryAndEntry60FromThenOn(int level, int help, int hinder, int small) {
		// Level 59 reads from inside the tables, and 75 lies past 60.
		GameData.Level = level;
		Assert.Equal(help, GameData.GetHelpSmallChickenCount());
		Assert.Equal(hinder, GameData.GetHinderCount());
		Assert.Equal(small, GameData.GetSmallChickenCount());
	}

	[Fact]
	public void GetDataReportsThenZeroesThePerReportCounters() {
		// B is ten seconds in the past, so the elapsed T lands at 10 or 11.
		string begin = DateTime.Now.AddSeconds(-10).ToString("u").Replace("Z", string.Empty);
		GameData.B = begin;
		GameData.E = "3";
		GameData.score = 4;
		GameData.maxScore = 9;
		GameData.DJCZ = 2;
		GameData.M = 1;
		GameData.O = 1;

		string record = GameData.GetData();
		Assert.Contains(",E:3~4,", record);
		Assert.Contains("DJ铲子:2,", record);
		Assert.Contains(",S:9,", record);
		Assert.InRange(GameData.T, 10, 11);
		Assert.Contains(",T:" + GameData.T + ",", record);
		Assert.Equal(0, GameData.DJCZ + GameData.M + GameData.O);
		Assert.Equal(string.Empty, GameData.E);

		// With E cleared, the next report shows only the score after E:, and B, maxScore and T
		// stay as they were.
		Assert.Contains(",E:4,", GameData.GetData());
		Assert.Equal(begin, GameData.B);
		Assert.Equal(9, GameData.maxScore);
		Assert.InRange(GameData.T, 10, 11);
	}
}
