/*
 * Plays stages through Play's helpers and checks the printed screen and the saved prefs file. It
 * covers which levels and stages are playable, cleared or locked, what a clear saves and unlocks,
 * and how wrong taps, continues and the timer end a stage. Cleared(n) writes keys Stage{i / 25}{i
 * % 25} in order, so a count maps to fixed stages.
 */
using Xunit;

public class StageTests
{
	[Fact]
	public void LevelSelectShowsPlayableClearedAndLockedLevels()
	{
		Play play = new Play();
		play.Menu("GameClick");
		Assert.Contains("playable(Clone) \"Level 1\" (button)", play.Screen);
		Assert.Contains("locked(Clone) \"Level 4\" (button, off)", play.Screen);
		Assert.DoesNotContain("EXTRA", play.Screen);
		Assert.Contains("cannot tap", play.Tap("\"Level 2\""));
		Assert.Contains("== main\n", play.Screen);
		Assert.Contains("== menu", play.Do("tap BackClick"));

		// Cleared(100) fills level indexes 0 to 3, so Level 4 shows cleared and the first EXTRA
		// level opens.
		play = new Play(Play.Cleared(100));
		play.Menu("GameClick");
		Assert.Contains("cleared(Clone) \"Level 4\" (button)", play.Screen);
		Assert.Contains("playable(Clone) \"EXTRA 1\" (button)", play.Screen);
		Assert.Contains("locked(Clone) \"EXTRA 2\" (button, off)", play.Screen);
		Assert.Contains("clearText \"100 / 200\"", play.Screen);
	}

	[Fact]
	public void StageSelectScrollsToTheLastStageAndStartsAPlayableOne()
	{
		// Cleared(5) saves Stage00 to Stage04 as cleared and Stage05 as playable, so Stage 6 can
		// start and Stage 7 stays locked.
		Play play = new Play(Play.Cleared(5));
		play.Menu("GameClick");
		play.Tap("\"Level 1\"");
		Assert.Contains("Scroll scroll 1", play.Screen);
		Assert.Contains("cleared(Clone) \"Stage 1\" (button)", play.Screen);
		Assert.Contains("locked(Clone) \"Stage 7\" (button, off)", play.Screen);
		Assert.Contains("cannot tap", play.Tap("\"Stage 7\""));
		Assert.Contains("== game", play.Tap("\"Stage 6\""));
		Assert.Contains("stageText \"Stage 6\"", play.Screen);
		play.Do("tap backNormal");
		// Coming back from the game, the stage list's scroll is reported at 0.8 instead of the 1
		// it opened with.
		Assert.Contains("Scroll scroll 0.8", play.Screen);
		Assert.Contains("== main\n", play.Do("tap BackClick"));
	}

	[Fact]
	public void ClearingAStageSavesItAddsItsCoinsAndUnlocksTheNext()
	{
		Play play = new Play();
		play.Enter("Level 1", "Stage 1");
		// One second into the stage, the countdown shows 3.
		Assert.Contains("stText \"3\"", play.Do("wait 1"));
		play.Clear();
		Assert.Contains("coinText \"50Coinゲット\"", play.Screen);
		Assert.Contains("nextText \"\"", play.Screen);
		Assert.Contains("Coin=50", play.Prefs);
		Assert.Contains("Stage00=2", play.Prefs);
		play.Do("tap OK_PanelClick_1");
		Assert.Contains("cleared(Clone) \"Stage 1\" (button)", play.Screen);
		Assert.Contains("playable(Clone) \"Stage 2\" (button)", play.Screen);
		Assert.Contains("coinText \"50\"", play.Screen);
	}

	[Theory]
	[InlineData(24, "Level 1", "Go To Next Level!!")]
	[InlineData(199, "EXTRA 4", "Congratulations!!")]
	public void TheLastStageOfALevelUnlocksTheNext(int cleared, string name, string message)
	{
		// For 24, the last key is Stage024=1, so Level 1's Stage 25 is open; for 199 it is
		// Stage724=1, the last stage of EXTRA 4.
		Play play = new Play(Play.Cleared(cleared));
		play.Enter(name, "Stage 25");
		play.Clear();
		Assert.Contains($"nextText \"{message}\"", play.Screen);
		play.Do("tap OK_PanelClick_1");
		Assert.Contains("== main\n", play.Screen);
		Assert.Contains($"cleared(Clone) \"{name}\"", play.Screen);
		if (cleared == 24) Assert.Contains("playable(Clone) \"Level 2\"", play.Screen);
	}

	[Fact]
	public void WrongTapsEndTheStageAndContinueCostsCoins()
	{
		Play play = new Play(new[] { "Coin=3500" });
		play.Enter("Level 1", "Stage 1");
		void Fail()
		{
			play.Do("wait 4");
			// Each tap hits the first object whose line holds /b-; after three such taps, ht0 is
			// hidden.
			for (int i = 0; i < 3; i++) play.Tap("/b-");
			Assert.Contains("ht0 [life, hidden]", play.Screen);
			play.Do("wait 1");
		}
		Fail();
		Assert.Contains("coinBtn (button)", play.Screen);
		play.Do("tap coinBtn");
		Assert.DoesNotContain("ngPanel", play.Screen);
		Assert.Contains("ht0 [life]", play.Screen);
		Assert.Contains("timeText \"時間 : 10.00\"", play.Screen);
		// The continue took 3000 of the 3500 coins and brought back the life and a 10-second
		// clock.
		Assert.Contains("Coin=500", play.Prefs);

		Fail();
		Assert.Contains("coinBtn (button, off)", play.Screen);
		Assert.Contains("cannot tap", play.Do("tap coinBtn"));
		Assert.Contains("== main2", play.Do("tap NG_PanelClick_1"));
	}

	[Fact]
	public void TimeUpEndsTheStage()
	{
		Play play = new Play();
		play.Enter("Level 1", "Stage 1");
		play.Do("wait 13.9");
		Assert.DoesNotContain("ngPanel", play.Screen);
		play.Do("wait 1.2");
		Assert.Contains("timeText \"時間 : 0.00\"", play.Screen);
		Assert.Contains("NG_PanelClick_1 (button)", play.Screen);
		Assert.DoesNotContain("Stage00=2", play.Prefs);
	}
}
