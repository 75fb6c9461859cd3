/*
 * Shows the coin total and the clear counter, starts the menu music, and loads the main, puzzle,
 * shop or complete scene from its buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//---------------------------------------------------------------------
//メニュー画面
//---------------------------------------------------------------------
public class MenuScript : MonoBehaviour
{
	public Text clearText;
	public Text coinText;
	void Start ()
	{
		//プレイヤーステージ情報取得
		int clearCount = StageScript.StageClearGet ();
		coinText.text = StageScript.CoinTotalGet ().ToString ();
		// Once the clear count reaches Level6StageGet, the denominator switches to
		// LevelAllStageGet; if Level6StageGet were 80, a count of 79 would show "79 / 80".
		if (clearCount >= StageScript.Level6StageGet ()) {
			clearText.text = clearCount.ToString () + " / " + StageScript.LevelAllStageGet ().ToString ();
		} else {
			clearText.text = clearCount.ToString () + " / " + StageScript.Level6StageGet ().ToString ();
		}
		SoundScript.MenuBGM_Start ();
	}

	public void GameClick ()
	{
		SoundScript.Click_Start ();
		SceneManager.LoadScene ("main");
	}

	public void PazzleClick ()
	{
		SoundScript.Click_Start ();
		SceneManager.LoadScene ("puzzle");
	}

	public void ShopClick ()
	{
		SoundScript.Click_Start ();
		SceneManager.LoadScene ("shop");
	}

	public void CompClick ()
	{
		SoundScript.Click_Start ();
		SceneManager.LoadScene ("complete");
	}
}
