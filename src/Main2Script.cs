/*
 * Builds the stage list for the level selected in StageScript. The scroll content is sized for one
 * panel per stage, each panel's prefab is picked from that stage's status, and the view scrolls
 * toward the last selected stage. The counter shows clears against Level6StageGet until that many
 * are cleared, then against LevelAllStageGet. Clicking an enabled panel stores its stage number
 * and loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//-------------------------------
//ステージセレクションシーン
//-------------------------------
public class Main2Script : MonoBehaviour {

	public Text clearText;
	public Text coinText;
	public GameObject pnlPref_1;
	public GameObject pnlPref_2;
	public GameObject pnlPref_3;
	/// <summary>
	/// Read from StageScript when the component is constructed, before Start runs.
	/// </summary>
	private readonly int PANEL_COUNT= StageScript.StageMaxGet();

	// Use this for initialization
	void Start () {
		//プレイヤーのステージクリア状況取得
		int clearCount = StageScript.StageClearGet ();
		coinText.text = StageScript.CoinTotalGet ().ToString ();
		if (clearCount >= StageScript.Level6StageGet ()) {
			clearText.text = clearCount.ToString () + " / " + StageScript.LevelAllStageGet ().ToString();
		} else {
			clearText.text = clearCount.ToString () + " / " + StageScript.Level6StageGet ().ToString();
		}
		// The content height is (panel height + spacing) × stage count; for example, 200 and 20
		// with 20 stages gives 4400.
		RectTransform rtScrollContent = GameObject.FindWithTag ("Content").GetComponent<RectTransform>();
		//縦配置コンポーネント取得
		float spacingPanel = rtScrollContent.GetComponent<VerticalLayoutGroup> ().spacing;
		//パネルの縦幅取得
		float heightPanel= pnlPref_1.GetComponent<LayoutElement> ().preferredHeight;
		//表示するパネルの数分スクロールビューの高さを調整
		rtScrollContent.sizeDelta = new Vector2 (0, (heightPanel + spacingPanel) * PANEL_COUNT);
		//コンテント内にパネルを配置
		for (int i = 0; i < PANEL_COUNT; i++) {
			//パネルの番号
			int no = i + 1;
			//パネルをコンテントの子オブジェクトとして作成
			GameObject panel;
			// Statuses 1 and 2 have their own prefabs. Any other value gets the third prefab with
			// its button disabled, so the listener added below never fires.
			switch (StageScript.StageStatusGet(StageScript.LevelSelectGet() , no)) {
			case 1:
				panel = Instantiate (pnlPref_1);
				break;
			case 2:
				panel = Instantiate (pnlPref_2);
				break;
			default:
				panel = Instantiate (pnlPref_3);
				panel.transform.GetComponentInChildren<Button> ().enabled = false;
				break;				
			}
			panel.transform.SetParent (rtScrollContent, false);
			//パネルにテキスト設定
			panel.transform.GetComponentInChildren<Text> ().text = "Stage " + no.ToString ();

			// no is declared inside the loop, so each closure keeps its own stage number.
			panel.transform.GetComponentInChildren<Button> ().onClick.AddListener (() => OnClick (no));
		}
		ScrollRect scrollRect = GameObject.FindWithTag ("Scroll").GetComponent<ScrollRect> ();
		scrollRect.verticalNormalizedPosition = ScrollPos ();
		SoundScript.MenuBGM_Start ();
	}

	/// <summary>
	/// Maps the selected stage to a normalized scroll position, where 1 is the top. It moves about
	/// 0.1 per two stages; for example, stage 6 gives 0.8, stage 15 alone gives 0.3, and 20 or
	/// above gives 0.
	/// </summary>
	private float ScrollPos ()
	{
		float result;
		int stageNo = StageScript.StageSelectGet ();
		if (stageNo < 3) {
			result = 1f;
		} else if (stageNo < 5) {
			result = 0.9f;
		} else if (stageNo < 7) {
			result = 0.8f;
		} else if (stageNo < 9) {
			result = 0.7f;
		} else if (stageNo < 11) {
			result = 0.6f;
		} else if (stageNo < 13) {
			result = 0.5f;
		} else if (stageNo < 15) {
			result = 0.4f;
		} else if (stageNo < 16) {
			result = 0.3f;
		} else if (stageNo < 18) {
			result = 0.2f;
		} else if (stageNo < 20) {
			result = 0.1f;
		} else {
			result = 0f;
		}
		return result;
	}

	public void OnClick(int no ){
		SoundScript.GO_Start ();
		StageScript.StageSelectSet (no);
		SceneManager.LoadScene ("game");
	}

	public void BackClick()
	{
		SoundScript.Back_Start ();
		// Resets the stage selection to 1 before returning to the level list.
		StageScript.StageSelectSet (1);
		SceneManager.LoadScene ("main");
	}
}
