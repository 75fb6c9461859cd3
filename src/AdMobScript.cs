using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


public class AdMobScript : MonoBehaviour {
	
	/// <summary>
	/// Static so the static BannerShow, BannerHide and RewardShow can reach the views without an
	/// instance of this component.
	/// </summary>
	private static BannerView bannerView;
	private static RewardBasedVideoAd rewardView;

	void Start()	{
		RequestBanner();
		RequestReward();
	}
	
	void RequestBanner()	{
		//AdMob アドパブロックIDを入力
		string adMobBannerID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		//バナー作成
		bannerView = new BannerView ( adMobBannerID , AdSize.Banner , AdPosition.Bottom );
		//広告リクエスト
		AdRequest request = new AdRequest.Builder ().Build ();
		//広告読み込み
		bannerView.LoadAd ( request );
	}

	/// <summary>
	/// Shows the banner that Start requested.
	/// </summary>
	public static void BannerShow()	{
		bannerView.Show ();
	}
	
	public static void BannerHide()	{
		bannerView.Hide ();
	}

	/// <summary>
	/// Registers the handlers on the shared instance once, so a scene loaded again adds none, and starts a
	/// load. HandleRewardBasedVideoClosed requests the next video only if none is loaded, so RewardShow has
	/// one ready again.
	/// </summary>
	void RequestReward()	{
		//AdMob アドパブロックIDを入力
		string adMobRewardID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
		if (rewardView == null)	{
			//リワード広告インスタンス取得
			rewardView = RewardBasedVideoAd.Instance;
			//広告読み込み完了時の呼び出すメソッドを登録
			rewardView.OnAdLoaded += HandleRewardBasedVideoLoaded;
			//広告読み込み失敗時の呼び出すメソッドを登録
			rewardView.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			//広告表示開始時の呼び出すメソッドを登録
			rewardView.OnAdOpening += HandleRewardBasedVideoOpened;
			//広告再生開始（ペーリ）時の呼び出すメソッドを登録
			rewardView.OnAdStarted += HandleRewardBasedVideoStarted;
			//広告視聴完了時の呼び出すメソッドを登録
			rewardView.OnAdRewarded += HandleRewardBasedVideoRewarded;
			//広告閉じたタイミング時の呼び出すメソッドを登録
			rewardView.OnAdClosed += HandleRewardBasedVideoClosed;
			//広告によってアプリケーションが中断され、ユーザがアプリケーションを終了するときに呼び出すメソッドを登録
			rewardView.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
		}
		//広告リクエスト
		AdRequest request = new AdRequest.Builder ().Build ();
		//広告読み込み
		rewardView.LoadAd ( request , adMobRewardID );
	}
	
	// 広告読み込み完了
	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)	{
	}

	//広告読み込み失敗
	public void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)	{
	}

	//広告表示開始
	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)	{
	}

	//広告再生開始（ペーリ）
	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)	{
	}

	//広告視聴完了
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)	{
		//コンティニューの処理を記載
		GameScript.RewardContinue();
	}
	
	//広告閉じたタイミング
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)	{
		//AdMob アドパブロックIDを入力
		string adMobRewardID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
		//もし読み込み完了してなければ
		if (!rewardView.IsLoaded ())	{
			//広告リクエスト
			AdRequest request = new AdRequest.Builder ().Build ();
			//広告読み込み
			rewardView.LoadAd ( request , adMobRewardID );
		}
	}

	//広告によってユーザーがアプリケーションを離れたとき
	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)	{
	}

	/// <summary>
	/// Grants nothing itself; GameScript.RewardContinue runs only from the rewarded callback, so
	/// closing the video early gives no continue.
	/// </summary>
	public static void RewardShow()	{
		rewardView.Show ();
	}

}
