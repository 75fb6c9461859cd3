/*
 * Shows the saved coin total and credits fixed coin packs when a purchase completes. Update
 * refreshes the label every frame so purchases show up at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopScript : MonoBehaviour {

	public Text coinText;

	void Start () {
		coinText.text = StageScript.CoinTotalGet().ToString();
	}
	
	void Update() {
		coinText.text = StageScript.CoinTotalGet().ToString();
	}

	public void BackClick() {
		SoundScript.Back_Start();
		SceneManager.LoadScene("menu");
	}

	public void Shop1_PurchaseOK() {
		SoundScript.Coin_Start();
		// CoinTotalSet adds this amount to the total and saves it.
		StageScript.CoinTotalSet(100000);
	}

	public void Shop2_PurchaseOK() {
		SoundScript.Coin_Start();
		StageScript.CoinTotalSet(250000);
	}

	public void Shop3_PurchaseOK() {
		SoundScript.Coin_Start();
		StageScript.CoinTotalSet(400000);
	}

}
