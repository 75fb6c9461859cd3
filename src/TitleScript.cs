/*
 * Title screen handlers. A tap moves to the menu only after Unity's splash screen has finished.
 * The link buttons open store pages and the privacy page in the system handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class TitleScript : MonoBehaviour {


	void Start () {

	}
	
	void Update () {
		
	}
	
	public void Screen_Click() {
		if (SplashScreen.isFinished) {
			SceneManager.LoadScene("menu");
		}
	}

	public void Link1_Click () {
		Application.OpenURL("market://details?id=com.Welrito.BouFind1");
	}

	public void Link2_Click () {
		Application.OpenURL("market://details?id=com.Welrito.BouFind2");
	}

	public void Link3_Click () {
		Application.OpenURL("market://details?id=com.Welrito.BouFind3");
	}

	public void PrivacyClick() {
		Application.OpenURL("https://www.team-welrito.co.jp/app/boufind4/");
	}

}
