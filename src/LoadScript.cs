using UnityEngine;
using UnityEngine.SceneManagement;

//-------------------------------
//ロードシーン
//-------------------------------
public class LoadScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//Titleシーンへ移行（すぐに移行するので、ほぼ画面表示されない）
		SceneManager.LoadScene("title");
	}
}
