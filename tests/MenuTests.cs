/*
 * Drives the title and menu with typed taps and checks the printed screen. It covers the saved
 * clear count and coins on the menu, the outside links, each menu button's scene and back, and the
 * share output with its cached image.
 */
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartLoadsTheSaveDataAndGoesOnToTheTitle()
	{
		// Cleared(2) saves Stage00 and Stage01 as cleared and Stage02 as playable, so the menu
		// counts 2 cleared stages.
		Play play = new Play(Play.Cleared(2).Append("Coin=1234"));
		Assert.Contains("== title", play.Screen);
		play.Do("tap Screen_Click");
		Assert.Contains("== menu", play.Screen);
		Assert.Contains("clearText \"2 / 100\"", play.Screen);
		Assert.Contains("coinText \"1234\"", play.Screen);
		Assert.Contains("music: MENU", play.Screen);
	}

	[Fact]
	public void TitleLinksOpenTheirPages()
	{
		Play play = new Play();
		Assert.Contains("open: market://details?id=", play.Do("tap Link1_Click"));
		Assert.Contains("open: https://", play.Do("tap PrivacyClick"));
		Assert.Contains("== title", play.Screen);
	}

	[Fact]
	public void MenuButtonsReachTheirScenes()
	{
		Play play = new Play(Play.Cleared(100));
		play.Do("tap Screen_Click");
		Assert.Contains("clearText \"100 / 200\"", play.Screen);
		foreach (var (button, scene) in new[] { ("GameClick", "main"), ("PazzleClick", "puzzle"), ("ShopClick", "shop"), ("CompClick", "complete") }) {
			// The trailing newline keeps "== main" from also matching a longer scene name such as
			// main2.
			Assert.Contains("== " + scene + "\n", play.Do("tap " + button));
			Assert.Contains("== menu", play.Do("tap BackClick"));
		}
	}

	[Fact]
	public void ShareSendsTheImageWithTheTextAndStoreUrl()
	{
		Play play = new Play();
		play.Do("tap Screen_Click");
		string image = Path.Combine(play.Data, "cache", "shareimage.png");
		Assert.Matches(@"share: \S+ https://play.google.com/store/apps/details\?id=\S+ " + image.Replace(".", @"\.") + @" \(68 bytes\)", play.Do("tap ShareClick"));
		Assert.True(File.Exists(image));
	}
}
