/*
 * Shows a completion screen that checks four typed words against fixed answers; a match saves a
 * "Complete" flag, hides the input panel and launches bouFly1, and Start does the same when the
 * flag is already saved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CompleteScript : MonoBehaviour {
	
	public GameObject inPanel;
	public Text pass1;
	public Text pass2;
	public Text pass3;
	public Text pass4;
	
	public GameObject bouFly1;

	public GameObject ngPanel;
	public GameObject okPanel;

	// Use this for initialization
	void Start () {
		//コンプリートボタンクリック時用パネル
		ngPanel.SetActive (false);
		okPanel.SetActive (false);

		//表示する箇所をここに記載
		bouFly1.SetActive (false);

		// The default of 0 keeps the input panel shown until a correct answer has saved 1.
		int complete = PlayerPrefs.GetInt ("Complete", 0);

		if (complete == 1) {
			inPanel.SetActive (false);
			BouFly ();
			NendScript.BannerHide();
		} 
	}

	//※表示する箇所を作る
	public void BouFly()	{
		bouFly1.SetActive (true);
		Rigidbody rigidbody1 = bouFly1.GetComponent<Rigidbody> ();
		// The sum of the two unit vectors times 4 gives about 5.66 units per second diagonally,
		// regardless of mass.
		rigidbody1.AddForce((rigidbody1.transform.up + rigidbody1.transform.right) * 4, ForceMode.VelocityChange);
	}

	public void PassCheck()	{
		string seikai1 = "saigomade";
		string seikai2 = "asonndekurete";
		string seikai3 = "arigatou";
		string seikai4 = "gozaimasyu";



		// All four must match exactly; C# string == is case-sensitive.
		if (pass1.text == seikai1 && pass2.text == seikai2 && pass3.text == seikai3 && pass4.text == seikai4) {
			PlayerPrefs.SetInt ("Complete", 1);
			PlayerPrefs.Save ();
			okPanel.SetActive (true);
		} else {
			ngPanel.SetActive (true);
		}
	}

	public void NG_Click()	{
		ngPanel.SetActive (false);
	}
	
	public void OK_Click()	{
		okPanel.SetActive (false);
		inPanel.SetActive (false);
		BouFly ();
		NendScript.BannerHide();
	}

	public void Comp_Click ()	{
		// Restores the banner that completion hid before returning to the menu.
		NendScript.BannerShow ();
		SceneManager.LoadScene ("menu");
	}

	public void BackClick()	{
		SoundScript.Back_Start ();
		SceneManager.LoadScene ("menu");

	}
}
