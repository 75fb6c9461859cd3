/*
 * Wraps the ad plugin's banner and rewarded video in static members so other scenes' scripts can
 * reach them. Start takes the banner from this GameObject, creates the video ad, wires its events
 * and loads the first ad. The static methods depend on Start having run. Closing an ad loads the
 * next one, and a reward calls GameScript.RewardContinue.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.AD.Video;

public class NendScript : MonoBehaviour
{
	public static NendAdBanner banner;
	private static NendAdRewardedVideo m_RewardedVideoAd;
	private string spotId = "YOUR_SPOT_ID";
	private string apiKey = "YOUR_API_KEY";
	void Start ()
	{
		banner = this.gameObject.GetComponent<NendAdBanner> ();

		m_RewardedVideoAd = NendAdRewardedVideo.NewVideoAd (spotId, apiKey);
		m_RewardedVideoAd.AdLoaded += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.AdFailedToLoad += (NendAdVideo instance, int errorCode) => {
		};
		m_RewardedVideoAd.AdFailedToPlay += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.AdShown += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.AdStarted += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.AdStopped += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.AdCompleted += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.AdClicked += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.InformationClicked += (NendAdVideo instance) => {
		};
		m_RewardedVideoAd.AdClosed += (NendAdVideo instance) => {
			// Reloading after each close keeps an ad ready for the next RewardShow.
			Load ();
		};
		//video.Rewarded をコールすると、ビデオの視聴が完了しています。
		m_RewardedVideoAd.Rewarded += (NendAdVideo instance, NendAdRewardedItem rewardedItem) => {
			GameScript.RewardContinue();
		};
		Load();
	}

	//バナー表示する
	public static void BannerShow ()
	{
		banner.Show ();
	}

	//バナー非表示にする
	public static void BannerHide ()
	{
		banner.Hide ();
	}

	private void OnDestroy ()
	{
		// Releases the video ad when this object is destroyed.
		m_RewardedVideoAd.Release ();
	}

	public void Load()
	{
		m_RewardedVideoAd.Load ();
	}

	public static void RewardShow ()
	{
		// Does nothing unless an ad has finished loading.
		if (m_RewardedVideoAd.IsLoaded ()) {
			m_RewardedVideoAd.Show ();
		}
	}	
}
