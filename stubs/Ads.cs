// Stand-ins for the ad SDKs, Nend (NendUnityPlugin) and Google Mobile Ads, which cannot be had here.
// Banners print when shown or hidden; a video, once loaded, plays to its end at once, prints and raises its events.
using System;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : UnityEngine.Component
	{
		public void Show() => Console.WriteLine("ad: banner shown");
		public void Hide() => Console.WriteLine("ad: banner hidden");
	}
}

namespace NendUnityPlugin.AD.Video
{
	public class NendAdVideo { }

	public class NendAdRewardedItem { }

	public class NendAdRewardedVideo : NendAdVideo
	{
		bool loaded, released;
		public event Action<NendAdVideo> AdLoaded, AdFailedToPlay, AdShown, AdStarted, AdStopped, AdCompleted, AdClicked, InformationClicked, AdClosed;
		public event Action<NendAdVideo, int> AdFailedToLoad;
		public event Action<NendAdVideo, NendAdRewardedItem> Rewarded;

		public static NendAdRewardedVideo NewVideoAd(string spotId, string apiKey) => new NendAdRewardedVideo();

		public bool IsLoaded() => loaded;
		public void Release() => released = true;

		/// <summary>
		/// Load reports AdLoaded before it returns, whereas the real SDK loads over the network and
		/// reports later.
		/// </summary>
		public void Load()
		{
			if (released) return;
			loaded = true;
			AdLoaded?.Invoke(this);
		}

		/// <summary>
		/// The whole playback, reward and close happen inside this call, whereas the real video
		/// plays over time.
		/// </summary>
		public void Show()
		{
			if (released || !loaded) return;
			loaded = false;
			Console.WriteLine("ad: video played");
			AdShown?.Invoke(this);
			AdStarted?.Invoke(this);
			AdCompleted?.Invoke(this);
			Rewarded?.Invoke(this, new NendAdRewardedItem());
			AdClosed?.Invoke(this);
		}
	}
}

namespace GoogleMobileAds
{
	static class MobileAds { }
}

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class Reward : EventArgs { }

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) => Show();
		public void Show() => Console.WriteLine("ad: AdMob banner shown");
		public void Hide() => Console.WriteLine("ad: AdMob banner hidden");
	}

	public class RewardBasedVideoAd
	{
		bool loaded;
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<Reward> OnAdRewarded;

		public bool IsLoaded() => loaded;

		/// <summary>
		/// The request and ad unit id are ignored, and OnAdLoaded fires at once instead of after a
		/// network load.
		/// </summary>
		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("ad: AdMob video played");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
