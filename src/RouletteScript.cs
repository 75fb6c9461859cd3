/*
 * Runs a bonus wheel that stakes the current stage's clear reward. Start deducts the reward from
 * the coin total. Update scrolls the caption across the screen, spins the wheel and slows it after
 * the player presses shot. When the wheel stops, RotationChk maps its angle to a multiplier. The
 * coroutines then show the result panel, and OK_PanelClick_2 credits the multiplied amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RouletteScript : MonoBehaviour {

	public GameObject roulette;
	public GameObject shotBtn;
	public GameObject okPanel;
	public GameObject ngPanel;
	public GameObject endPanel;
	public Text coinText;
	public Text telopText;
	bool rltStart = false;
	bool rltStop = false;
	/// <summary>
	/// X position of the caption, which moves from 1300 to -1300.
	/// </summary>
	float telopPos = 1300f;
	float speed = 0;
	/// <summary>
	/// Successful spins remaining before the end panel appears.
	/// </summary>
	int renCount = 1;
	/// <summary>
	/// Holds the stage reward read when the component is created, and later the multiplied amount.
	/// </summary>
	int getCoin = StageScript.ClearCoinGet();
	int win =0;

	void Start () {
		shotBtn.SetActive(false);
		okPanel.SetActive(false);
		ngPanel.SetActive(false);
		endPanel.SetActive(false);

		coinText.text = getCoin.ToString();
		// The reward is deducted now, and the clamped total is saved; OK_PanelClick_2 adds the
		// final amount back.
		StageScript.CoinTotalSet(-getCoin);
		PlayerPrefs.Save();

		RouletteStart();
	}
	
	void Update () {
		if (rltStart) {
			telopText.transform.localPosition = new Vector3(telopPos, 0f, 0f);
			telopPos -= 10f;
			// The caption moves 10 per frame and reaches exactly 0 after 130 frames. At that point
			// the wheel starts spinning at 15.5 to 18.5 degrees per frame.
			if (telopPos == 0f) {
				speed = Random.Range(15.5f, 18.5f);
				SoundScript.RltStart_Start();
			}
			else if (telopPos < 0f) {
				// Past center the caption moves another 10, so 20 per frame. The shot button
				// appears once it leaves at -1300.
				telopPos -= 10f;
				if (telopPos <= -1300f) {
					rltStart =false;
					shotBtn.SetActive(true);
				}
			}
		}

		roulette.transform.Rotate(0f, 0f, speed);
		if (rltStop && speed > 0) {
			// Each frame keeps 97.5% of the speed. A spin of 17 degrees per frame falls below 0.5
			// after about 140 frames and then stops.
			speed *= 0.975f;
			if (speed < 0.5f) {
				// Speed is set to exactly 0, so the speed > 0 check stops this branch from running
				// the result coroutine a second time.
				speed = 0f;
				if (RotationChk()) {
					StartCoroutine(RouletteOK());
				}
				else {
					StartCoroutine(RouletteNG());
				}
			}
		}
	}

	void RouletteStart() {
		SoundScript.RltBGM_Start();
		okPanel.SetActive(false);
		telopPos = 1300f;
		rltStart = true;
		rltStop = false;
	}

	public void Shot_Click() {
		StartCoroutine(RouletteStop());
	}

	IEnumerator RouletteStop() {
		SoundScript.RltShot_Start();
		shotBtn.SetActive(false);

		// The wheel keeps its full speed for 0.5 seconds after the shot before it starts to slow.
		yield return new WaitForSeconds(0.5f);

		rltStop = true;
	}

	IEnumerator RouletteOK() {
		SoundScript.RltSccs_Start();

		yield return new WaitForSeconds(0.5f);

		// Applies the multiplier from RotationChk. For example, a reward of 500 stopping at 45
		// degrees gives 500 × 3 = 1500.
		getCoin *= win;
		coinText.text = getCoin.ToString();

		yield return new WaitForSeconds(0.5f);

		// With renCount starting at 1, the first success goes straight to the end panel.
		if (--renCount == 0) {
			endPanel.SetActive(true);
		}
		else {
			okPanel.SetActive(true);
		}
	}

	IEnumerator RouletteNG() {
		SoundScript.RltFail_Start();

		yield return new WaitForSeconds(0.5f);

		getCoin = 0;
		coinText.text = getCoin.ToString();

		yield return new WaitForSeconds(0.5f);

		ngPanel.SetActive(true);
	}

	public void OK_PanelClick_1() {
		RouletteStart();
	}

	public void OK_PanelClick_2() {
		// Adds back the final amount deducted in Start and saves.
		StageScript.CoinTotalSet(getCoin);
		PlayerPrefs.Save();
		SoundScript.BGM_Stop();
		SceneManager.LoadScene("main2");
	}

	public void NG_PanelClick_1() {
		SoundScript.BGM_Stop();
		SceneManager.LoadScene("main2");
	}

	bool RotationChk() {
		Quaternion rot = roulette.transform.rotation;

		// eulerAngles.z lies in [0, 360), read in 40-degree bands. The 100 band wraps around from
		// 340 to 20 degrees.
		if (rot.eulerAngles.z < 20) {
			win = 100;
		}
		else if (rot.eulerAngles.z < 60) {
			win = 3;
		}
		else if (rot.eulerAngles.z < 100) {
			win = 2;
		}
		else if (rot.eulerAngles.z < 140) {
			win = 20;
		}
		else if (rot.eulerAngles.z < 180) {
			win = 10;
		}
		else if (rot.eulerAngles.z < 220) {
			win = 2;
		}
		else if (rot.eulerAngles.z < 260) {
			win = 50;
		}
		else if (rot.eulerAngles.z < 300) {
			win = 5;
		}
		else if (rot.eulerAngles.z < 340) {
			win = 2;
		}
		else {
			win = 100;
		}

		return true;
	}

}
