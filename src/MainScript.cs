/*
 * Builds the level list. Levels 1 to 4 always get a panel, and later levels appear only once the
 * clear count reaches Level6StageGet. A level's prefab follows the status of its last stage, and a
 * greyed level stays selectable if its first stage has any status other than 0. Clicking stores
 * the level and loads the stage list scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//-------------------------------
//シナリオ選択シーン
//-------------------------------
public class MainScript : MonoBehaviour
{
	public Text clearText;
	public Text coinText;
	public GameObject pnlPref_1;
	public GameObject pnlPref_2;
	public GameObject pnlPref_3;
	/// <summary>
	/// The content height below covers every level, even those not shown yet.
	/// </summary>
	private readonly int PANEL_COUNT = StageScript.LevelMaxGet ();
	/// <summary>
	/// Indexed by level number, so index 0 holds an empty string and level 1 maps to index 1.
	/// </summary>
	private string[] LevelName = { string.Empty, 
		"Level 1", 
		"Level 2", 
		"Level 3", 
		"Level 4",
		"EXTRA 1",
		"EXTRA 2",
		"EXTRA 3",
		"EXTRA 4"
	};

	// Use this for initialization
	void Start ()
	{
		RectTransform rtScrollContent = GameObject.FindWithTag ("Content").GetComponent<RectTransform> ();
		//縦配置コンポーネント取得
		float spacingPanel = rtScrollContent.GetComponent<VerticalLayoutGroup> ().spacing;
		//パネルの縦幅取得
		float heightPanel = pnlPref_1.GetComponent<LayoutElement> ().preferredHeight;
		//表示するパネルの数分スクロールビューの高さを調整
		rtScrollContent.sizeDelta = new Vector2 (0, (heightPanel + spacingPanel) * PANEL_COUNT);

		//プレイヤーのステージクリア状況取得
		int clearCount = StageScript.StageClearGet ();

		//コンテント内にパネルを配置
		for (int i = 0; i < PANEL_COUNT; i++) {
			//パネルの番号
			int no = i + 1;

			if ((no <= 4) || (clearCount >= StageScript.Level6StageGet ())) {
			
				//パネルをコンテントの子オブジェクトとして作成
				GameObject panel;

				// Each level is judged by its final stage, StageMaxGet, so status 1 or 2 there
				// picks that prefab.
				switch (StageScript.StageStatusGet(no, StageScript.StageMaxGet())) {
				case 1:
					panel = Instantiate (pnlPref_1);
					break;
				case 2:
					panel = Instantiate (pnlPref_2);
					break;
				default:
					//プレイ履歴があればグレーアウトせず選択出来る
					if (StageScript.StageStatusGet(no, 1) != 0) {
						panel = Instantiate (pnlPref_1);
					} else {
						panel = Instantiate (pnlPref_3);
						panel.transform.GetComponentInChildren<Button> ().enabled = false;
					}
					break;
				}
				panel.transform.SetParent (rtScrollContent, false);
				//パネルにテキスト設定
				panel.transform.GetComponentInChildren<Text> ().text = LevelName [no];

				panel.transform.GetComponentInChildren<Button> ().onClick.AddListener (() => OnClick (no));
			}
		}
		coinText.text = StageScript.CoinTotalGet ().ToString ();
		if (clearCount >= StageScript.Level6StageGet ()) {
			clearText.text = clearCount.ToString () + " / " + StageScript.LevelAllStageGet ().ToString ();
		} else {
			clearText.text = clearCount.ToString () + " / " + StageScript.Level6StageGet ().ToString ();
		}
		SoundScript.MenuBGM_Start ();
	}

	public void OnClick (int no)
	{
		SoundScript.Click_Start ();
		StageScript.LevelSelectSet (no);
		SceneManager.LoadScene ("main2");
	}

	public void BackClick ()
	{
		SoundScript.Back_Start ();
		StageScript.LevelSelectSet (1);
		// Resets the level selection to 1 on the way back to the menu.
		SceneManager.LoadScene ("menu");
	}
}
