/*
 * Runs one stage of a tile-picking round. Start loads the stage data through StageScript, lays out
 * a grid where a few randomly placed target tiles sit among other tiles, and then runs a
 * countdown. Clicks on targets fill the row of check marks, and clicks on other tiles use up one
 * of three lives. While gameStart or gameEnd is set, clicks and the timer in Update do nothing.
 * Finding every target runs GameClear. Losing all lives or running out of time runs GameFail,
 * whose panel can buy a continue that Update picks up through continueFlag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//---------------------------------------------------------------------
//	ゲーム画面
//---------------------------------------------------------------------
public class GameScript : MonoBehaviour
{
	public GameObject canvas, back1, itemPrefab, chkPrefab;
	public Sprite[] chkSprites;
	private bool[] okFlag = new bool[9];
	/// <summary>
	/// One check-mark slot per target in StageTargetGet. okCount indexes the next slot to mark, so
	/// the array size of nine caps how many targets a stage can show.
	/// </summary>
	private GameObject[] okObj = new GameObject[9];
	private int okCount;
	/// <summary>
	/// Remaining lives. HazClick decrements it and then uses it as the index of the icon to hide,
	/// so icons disappear from the right end. Update resets it to 3 on a continue.
	/// </summary>
	private int htCount = 3;
	private GameObject[] htObj = new GameObject[3];
	public GameObject pt1Prefab, pt2Prefab;
	public Text stageText, timeText;
	private float time;
	/// <summary>
	/// gameStart is true during the countdown, and gameEnd is true once the round is won or lost.
	/// nextStage records whether StageClear reported a level change. continueFlag hands a paid
	/// continue from the fail panel to Update.
	/// </summary>
	private bool gameStart, gameEnd, nextStage = false, continueFlag = false;
	public GameObject stPanel;
	public Text stText;
	public GameObject okPanel;
	public Text coinText, nextText;
	public GameObject ngPanel;
	public GameObject coinBtn, backNormal;
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < 9; i++) {
			okFlag [i] = false;
		}
		okPanel.SetActive (false);
		ngPanel.SetActive (false);
		if (StageScript.LevelSelectGet () >= 5) {
			backNormal.SetActive (false);
		}

		//---
		StageScript.StageDataGet (StageScript.LevelSelectGet (), StageScript.StageSelectGet ());
		// StageDataGet must run first, because the time, item count and target count read here
		// come from the stage it loads.
		time = StageScript.StageTimeGet ();
		stageText.text = "Stage " + StageScript.StageSelectGet ().ToString ();
		timeText.text = "時間 : " + time.ToString ("F2");
		BouDraw (StageScript.StageItemGet ());
		// The countdown sets gameStart, so no click or timer tick counts until it finishes.
		StartCoroutine ("GameStart");
	}

	//枡の表示
	private void BouDraw (int count)
	{
		// Sprites come from Stripes/NN/, with the stage number padded to two digits; for example,
		// stage 7 loads Stripes/07/00 as the background.
		string path = "Stripes/" + StageScript.StageSelectGet ().ToString ().PadLeft (2, '0') + "/";
		Sprite backSprite = Resources.Load<Sprite> (path + "00");
		back1.GetComponent<Image> ().sprite = backSprite;
		//「あ」列をランダム数値順に並べる
		int[] aPos = Enumerable.Range (0, count).OrderBy (n => System.Guid.NewGuid ()).Take (StageScript.StageTargetGet ()).ToArray ();
		// aPos holds the grid indexes of the targets, picked by ordering 0..count-1 by random
		// GUIDs and taking StageTargetGet of them. Sorting lets the layout loop match them in one
		// pass with a single cursor; for example, count 15 and 3 targets might give {2, 9, 13}.
		System.Array.Sort (aPos);
		//「あ」列のスプライトをランダムにリスト
		int[] aNum = Enumerable.Range (1, 10).OrderBy (n => System.Guid.NewGuid ()).Take (StageScript.StageTargetGet ()).ToArray ();
		//「は」列のスプライトをランダムにリスト
		int[] bNum = Enumerable.Range (1, 20).OrderBy (n => System.Guid.NewGuid ()).Take (20).ToArray ();
		// Cursor into both aPos and aNum, counting the targets already placed.
		int target = 0;
		for (int i = 0; i < count; i++) {
			float offsetX = -360f;
			float offsetY = -126f;
			// Five columns 180 apart from x -360, and rows 180 apart going down from y -126; index
			// 7 is column 2, row 1, which lands at (0, -306).
			float x = offsetX + (i % 5) * 180;
			float y = offsetY - (i / 5) * 180;
			//The position to spawn the object
			Vector2 spawnPosition = (new Vector2 (x, y));
			GameObject itemObj = Instantiate (itemPrefab, spawnPosition, Quaternion.AngleAxis (0, Vector3.forward));
			// The bound check comes first, so aPos is never indexed past its end once every target
			// is placed.
			if ((target < StageScript.StageTargetGet ()) && (i == aPos [target])) {
				string f_name = "a-" + aNum [target].ToString ().PadLeft (2, '0');
				Sprite aSprite = Resources.Load<Sprite> (path + f_name);
				itemObj.GetComponent<Image> ().sprite = aSprite;
				target++;
				EventTrigger trigger = itemObj.AddComponent<EventTrigger> ();
				EventTrigger.Entry entry = new EventTrigger.Entry ();
				entry.eventID = EventTriggerType.PointerClick;
				// The lambda captures this iteration's itemObj, so each tile passes itself to the
				// handler.
				entry.callback.AddListener ((eventdata) => AtaClick (itemObj));
				trigger.triggers.Add (entry);
			} else {
				// These tiles take their sprite number from bNum by grid index rather than by a
				// separate counter.
				string f_name = "b-" + bNum [i].ToString ().PadLeft (2, '0');
				Sprite bSprite = Resources.Load<Sprite> (path + f_name);
				itemObj.GetComponent<Image> ().sprite = bSprite;
				EventTrigger trigger = itemObj.AddComponent<EventTrigger> ();
				EventTrigger.Entry entry = new EventTrigger.Entry ();
				entry.eventID = EventTriggerType.PointerClick;
				entry.callback.AddListener ((eventdata) => HazClick (itemObj));
				trigger.triggers.Add (entry);
			}
			// Passing false keeps the spawn coordinates as positions relative to the canvas.
			itemObj.transform.SetParent (canvas.transform, false);
		}
		// Target marks start at x -482 and the three life icons at x 282, both at y 774 and spaced
		// 100 apart.
		for (int i = 0; i < StageScript.StageTargetGet (); i++) {
			Vector2 spawnPosition = (new Vector2 ((-482 + i * 100), 774));
			okObj [i] = Instantiate (chkPrefab, spawnPosition, Quaternion.AngleAxis (0, Vector3.forward));
			// Index 2 shows an unfound target; AtaClick swaps in index 3.
			okObj [i].GetComponent<Image> ().sprite = chkSprites [2];
			okObj [i].name = "ok" + i.ToString ();
			okObj [i].transform.SetParent (canvas.transform, false);
		}
		for (int i = 0; i < htCount; i++) {
			Vector2 spawnPosition = (new Vector2 ((282 + i * 100), 774));
			htObj [i] = Instantiate (chkPrefab, spawnPosition, Quaternion.AngleAxis (0, Vector3.forward));
			htObj [i].GetComponent<Image> ().sprite = chkSprites [1];
			htObj [i].name = "ht" + i.ToString ();
			htObj [i].transform.SetParent (canvas.transform, false);
		}
	}

	//あを選択した時の処理
	public void AtaClick (GameObject obj)
	{
		if (gameStart)
			return;
		if (gameEnd)
			return;
		// The slot marked is the one at okCount, not one tied to the clicked tile, so the row
		// fills left to right in click order.
		okObj [okCount].GetComponent<Image> ().sprite = chkSprites [3];
		okCount++;
		RectTransform rt = obj.GetComponent<RectTransform> ();
		var spawnPosition = rt.anchoredPosition;
		// An overlay using chkSprites[0] is spawned at the clicked tile's anchored position; the
		// tile itself stays.
		GameObject pObj = Instantiate (itemPrefab, spawnPosition, Quaternion.AngleAxis (0, Vector3.forward));
		pObj.GetComponent<Image> ().sprite = chkSprites [0];
		pObj.transform.SetParent (canvas.transform, false);
		SoundScript.OK_Start ();
		// Reaching StageTargetGet starts GameClear, which sets gameEnd and so blocks further
		// clicks.
		if (okCount >= StageScript.StageTargetGet ())
			StartCoroutine (GameClear ());
	}

	//はを選択した時の処理
	public void HazClick (GameObject obj)
	{
		if (gameStart)
			return;
		if (gameEnd)
			return;
		// At zero lives nothing here changes, but the NG sound below still plays.
		if (htCount > 0) {
			htCount--;
			// Alpha 0 hides the icon without destroying it, so Update can show it again on a
			// continue by restoring alpha.
			htObj [htCount].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
			Vector2 spawnPosition = (new Vector2 ((282 + htCount * 100), 774));
			GameObject ptObj = Instantiate (pt1Prefab, spawnPosition, Quaternion.AngleAxis (0, Vector3.forward));
			ptObj.transform.SetParent (canvas.transform, false);
			Destroy (ptObj, 2.0f);
			RectTransform rt = obj.GetComponent<RectTransform> ();
			spawnPosition = rt.anchoredPosition;
			GameObject pObj = Instantiate (itemPrefab, spawnPosition, Quaternion.AngleAxis (0, Vector3.forward));
			pObj.GetComponent<Image> ().sprite = chkSprites [4];
			pObj.transform.SetParent (canvas.transform, false);
			// Losing the third life ends the round even if time remains.
			if (htCount == 0)
				StartCoroutine (GameFail ());
		}
		SoundScript.NG_Start ();
	}

	private void Update ()
	{
		// This runs before the gameStart and gameEnd checks, because gameEnd is still set from
		// GameFail when a continue arrives. The timer and the three life icons are restored and
		// the countdown reruns, while okCount and the found targets are kept.
		if (continueFlag) {
			continueFlag = false;
			ngPanel.SetActive (false);
			gameEnd = false;
			time = StageScript.StageTimeGet ();
			timeText.text = "時間 : " + time.ToString ("F2");
			htCount = 3;
			for (int i = 0; i < htCount; i++) {
				htObj [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			}
			StartCoroutine ("GameStart");
		}
		if (gameStart)
			return;
		if (gameEnd)
			return;
		time -= Time.deltaTime;
		// Clamping to exactly 0 makes the equality test below dependable and keeps the display
		// from going negative.
		if ((time <= 0))
			time = 0;
		timeText.text = "時間 : " + time.ToString ("F2");

		if (time == 0) {
			// GameFail sets gameEnd before its first yield, so this fires on only one frame.
			StartCoroutine (GameFail ());
		}
	}

	private IEnumerator GameStart ()
	{
		gameStart = true;
		SoundScript.BGM_Stop ();
		stText.text = string.Empty;
		// Moves the panel to the end of its parent's children so it draws above its siblings.
		stPanel.transform.SetAsLastSibling ();
		stPanel.SetActive (true);
		// The countdown is one blank second followed by 3, 2 and 1, each held for a second, four
		// seconds in all.
		yield return new WaitForSeconds (1f);
		stText.fontSize = 300;
		stText.text = "3";
		SoundScript.CNT_Start ();
		yield return new WaitForSeconds (1f);
		stText.text = "2";
		SoundScript.CNT_Start ();
		yield return new WaitForSeconds (1f);
		stText.text = "1";
		SoundScript.CNT_Start ();
		yield return new WaitForSeconds (1f);
		stPanel.SetActive (false);
		gameStart = false;
		SoundScript.GameBGM_Start ();
	}

	private IEnumerator GameClear ()
	{
		gameEnd = true;
		// The music fades from 0.1 to 0.05 to 0 over one second before it stops.
		yield return new WaitForSeconds (0.5f);
		SoundScript.BGM_Volume (0.1f);
		yield return new WaitForSeconds (0.3f);
		SoundScript.BGM_Volume (0.05f);
		yield return new WaitForSeconds (0.2f);
		SoundScript.BGM_Volume (0f);
		SoundScript.BGM_Stop ();
		// Results 1 and 2 set nextStage, so OK_PanelClick_1 returns to the level list. Any other
		// value leaves the message blank and leads back to the stage list.
		switch (StageScript.StageClear ()) {
		case 1:
			nextText.text = "Go To Next Level!!";
			nextStage = true;
			break;
		case 2:
			nextText.text = "Congratulations!!";
			nextStage = true;
			break;
		default:
			nextText.text = string.Empty;
			break;
		}
		coinText.text = StageScript.ClearCoinGet ().ToString () + "Coinゲット";
		okPanel.transform.SetAsLastSibling ();
		okPanel.SetActive (true);
		SoundScript.Coin_Start ();
	}

	private IEnumerator GameFail ()
	{
		gameEnd = true;
		stText.text = "終了";
		stText.fontSize = 200;
		stPanel.transform.SetAsLastSibling ();
		stPanel.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		SoundScript.BGM_Volume (0.1f);
		yield return new WaitForSeconds (0.3f);
		SoundScript.BGM_Volume (0.05f);
		yield return new WaitForSeconds (0.2f);
		SoundScript.BGM_Volume (0f);
		SoundScript.BGM_Stop ();
		stPanel.SetActive (false);
		// A continue costs 3000 coins, as NG_PanelClick_2 shows, so the button is made
		// non-interactive below that total.
		if (StageScript.CoinTotalGet () < 3000) {
			coinBtn.GetComponent<Button> ().interactable = false;
		}
		ngPanel.transform.SetAsLastSibling ();
		ngPanel.SetActive (true);
	}

	public void OK_PanelClick_1 ()
	{
		SoundScript.BGM_Stop ();
		SoundScript.Click_Start ();
		// After a level change, the stage selection is reset to 1 before the level list loads.
		if (nextStage) {
			StageScript.StageSelectSet (1);
			SceneManager.LoadScene ("main");
		} else {
			SceneManager.LoadScene ("main2");
		}
	}

	public void OK_PanelClick_2 ()
	{
		SoundScript.BGM_Stop ();
		// Asks for a rewarded video. If one is loaded, its reward callback calls RewardContinue.
		NendScript.RewardShow ();              
	}

	public void NG_PanelClick_1 ()
	{
		SoundScript.BGM_Stop ();
		SoundScript.Click_Start ();
		SceneManager.LoadScene ("main2");
	}

	public void NG_PanelClick_2 ()
	{
		SoundScript.BGM_Stop ();
		SoundScript.Coin_Start ();
		// The continue itself happens on the next Update, which sees continueFlag.
		StageScript.CoinTotalSet (-3000);
		//コンティニーフラグを立てる
		continueFlag = true;
	}

	/// <summary>
	/// Static, so the ad reward callback can call it without a GameScript instance.
	/// </summary>
	public static void RewardContinue ()
	{
		SceneManager.LoadScene ("roulette");
	}

	public void BackClick ()
	{
		SoundScript.BGM_Stop ();
		SoundScript.Back_Start ();
		SceneManager.LoadScene ("main2");
	}
}
