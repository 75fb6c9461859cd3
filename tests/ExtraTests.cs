/*
 * Plays through the game with the console commands and checks the printed screen and the saved
 * prefs. The scenes covered are the roulette after a stage clear, puzzle pieces bought with coins,
 * shop purchases with Store.Paid toggled, and the four-word unlock on the complete screen. Booting
 * again checks that these states survive a reload from prefs.txt.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExtraTests
{
	/// <summary>
	/// Starts a fresh game and clears stage 1 of level 1, which leaves the clear panel open for the
	/// reward tests.
	/// </summary>
	static Play Cleared()
	{
		Play play = new Play();
		play.Enter("Level 1", "Stage 1");
		play.Clear();
		return play;
	}

	[Fact]
	public void RewardedVideoAfterAClearOpensTheRoulette()
	{
		Play play = Cleared();
		Assert.Contains("ad: video played", play.Do("tap OK_PanelClick_2"));
		Assert.Contains("== roulette", play.Screen);
	}

	[Fact]
	public void RouletteMultipliesTheStakeByTheAngle()
	{
		Play play = Cleared();
		play.Do("tap OK_PanelClick_2");
		Assert.Contains("coinText \"50\"", play.Screen);
		// The stake of 50 shows on screen, but the saved Coin is still 0 until the spin is
		// settled.
		Assert.Contains("Coin=0", play.Prefs);
		Assert.DoesNotContain("shotBtn", play.Do("wait 3"));
		// The shot button is absent after 3 s and appears by 3.5 s.
		Assert.Contains("shotBtn (button)", play.Do("wait 0.5"));
		play.Do("tap shotBtn");
		play.Do("wait 5");
		float angle = Host.Roots.First(o => o.name == "roulette").transform.rotation.eulerAngles.z;
		// Counts the edges that the final angle has reached. For example, 150 degrees passes 20,
		// 60, 100 and 140, giving band 4, whose multiplier is 10, so 50 × 10 = 500 coins.
		int band = new[] { 20, 60, 100, 140, 180, 220, 260, 300, 340, 360 }.Count(edge => angle >= edge);
		int coins = 50 * new[] { 100, 3, 2, 20, 10, 2, 50, 5, 2, 100 }[band];
		Assert.Contains($"coinText \"{coins}\"", play.Screen);
		Assert.Contains("== main2", play.Do("tap OK_PanelClick_2"));
		Assert.Contains($"coinText \"{coins}\"", play.Screen);
		Assert.Contains($"Coin={coins}", play.Prefs);
	}

	[Fact]
	public void PuzzlePiecesAreBoughtWithEnoughCoinsAndStayBought()
	{
		// Starts with 8400 coins and pieces 2 to 159 owned, leaving only pieces 0 and 1 locked.
		Play play = new Play(new[] { "Coin=8400" }.Concat(Enumerable.Range(2, 158).Select(i => $"Puzzle{i}=1")));
		play.Menu("PazzleClick");
		Assert.Contains(" 2 [piece2]", play.Screen);
		play.Tap(" 1 [lock] (tap)");
		Assert.Contains("priceText \"必要Coin : 500\"", play.Screen);
		play.Do("tap buyBtn");
		Assert.Contains(" 1 [piece1]", play.Screen);
		Assert.Contains("coinText \"7900\"", play.Screen);
		play.Tap(" 0 [lock] (tap)");
		Assert.Contains("buyBtn (button, off)", play.Screen);
		Assert.Contains("cannot tap", play.Do("tap buyBtn"));
		play.Do("tap NgClick");

		play.Boot();
		play.Menu("PazzleClick");
		Assert.Contains(" 1 [piece1]", play.Screen);
		Assert.Contains(" 0 [lock] (tap)", play.Screen);
		// Piece 0 is still locked, so no completion button appears. With all 160 pieces owned it
		// does.
		Assert.DoesNotContain("CmpClick", play.Do("wait 1"));

		play = new Play(Enumerable.Range(0, 160).Select(i => $"Puzzle{i}=1"));
		play.Menu("PazzleClick");
		Assert.Contains("CmpClick (button)", play.Do("wait 1"));
	}

	[Fact]
	public void ShopAddsCoinsOnlyForPaidPurchases()
	{
		Play play = new Play();
		play.Menu("ShopClick");
		Assert.Contains("store: coin_pack_1 unpaid", play.Do("tap Shop1"));
		Assert.Contains("coinText \"0\"", play.Screen);
		// Store.Paid is static and shared by every test, so the finally block resets it even if
		// the assertion fails.
		Store.Paid = true;
		try {
			Assert.Contains("coinText \"250000\"", play.Do("tap Shop2"));
		} finally {
			Store.Paid = false;
		}
		Assert.Contains("Coin=250000", play.Prefs);
		Assert.Contains("== menu", play.Do("tap BackClick"));
	}

	[Fact]
	public void CompleteUnlocksForGoodOnlyWithTheFourWords()
	{
		Play play = new Play();
		play.Menu("CompClick");
		string[] words = { "saigomade", "asonndekurete", "arigatou", "gozaimasyu" };
		// The fourth word typed here, "gozaimasu", differs from the one accepted later, so the
		// check must fail.
		for (int i = 0; i < 4; i++) play.Do($"type pass{i + 1} {(i == 3 ? "gozaimasu" : words[i])}");
		Assert.Contains("NG_Click", play.Do("tap PassCheck"));
		Assert.DoesNotContain("Complete=", play.Prefs);
		play.Do("tap NG_Click");
		play.Do("type pass4 gozaimasyu");
		Assert.Contains("OK_Click", play.Do("tap PassCheck"));
		Assert.Contains("Complete=1", play.Prefs);
		Assert.Contains("ad: banner hidden", play.Do("tap OK_Click"));
		Assert.Contains("bouFly1 [stick man] velocity (4, 4, 0)", play.Screen);
		Assert.DoesNotContain("PassCheck", play.Screen);
		Assert.Contains("ad: banner shown", play.Do("tap Comp_Click"));
		Assert.Contains("== menu", play.Screen);

		// After a reboot the completion is read back from prefs: bouFly1 is already moving and the
		// password panel stays hidden.
		play.Boot();
		Assert.Contains("velocity (4, 4, 0)", play.Menu("CompClick"));
		Assert.DoesNotContain("PassCheck", play.Screen);
	}
}
