/*
 * Checks the two ad SDKs through their stubs as the game drives them: the AdMob banner is hidden
 * and shown again, and its rewarded video ends in the roulette scene one frame later. The Nend
 * video can be shown twice in a row and likewise leads to the roulette. It also checks that
 * booting again leaves the shared AdMob video with one reward handler.
 */
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests
{
	[Fact]
	public void AdMobBannerHidesAndShowsAndItsVideoRewardsWithTheRoulette()
	{
		Play play = new Play();
		Assert.Contains("ad: AdMob banner shown", play.Screen);
		Assert.Contains("ad: AdMob banner hidden", play.Capture(AdMobScript.BannerHide));
		Assert.Contains("ad: AdMob banner shown", play.Capture(AdMobScript.BannerShow));
		Assert.Contains("ad: AdMob video played", play.Capture(AdMobScript.RewardShow));
		Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
		Host.Frame();
		Assert.Equal("roulette", Host.Scene);
		// The load scene again: its Start adds no second set of handlers to the shared video.
		play.Boot();
		// Reads the event's compiler-made backing field to count its handlers. A second load scene
		// that subscribed again would leave two.
		FieldInfo rewarded = typeof(RewardBasedVideoAd).GetField("OnAdRewarded", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Single(((Delegate)rewarded.GetValue(RewardBasedVideoAd.Instance)).GetInvocationList());
	}

	[Fact]
	public void NendVideoReloadedOnCloseCanBeShownAgain()
	{
		Play play = new Play();
		play.Enter("Level 1", "Stage 1");
		string shown = play.Capture(() => { NendScript.RewardShow(); NendScript.RewardShow(); });
		Assert.Equal(2, shown.Split("ad: video played").Length - 1);
		Host.Frame();
		Assert.Equal("roulette", Host.Scene);
	}
}
