/*
 * Shares a game image plus a text and link through the SocialConnector plugin. The coroutine reads
 * the bundled image from streaming assets with WWW and writes it to the temporary cache. The
 * plugin then receives that file's path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;

public class ShareScript : MonoBehaviour {

	public void ShareClick (){
		StartCoroutine(Share());
	}

	public void OnShareClick() {
		StartCoroutine(Share());
	}

	IEnumerator Share() {
		string apkPath = Application.streamingAssetsPath + "/512.png";
		// WWW is used because streaming assets inside an Android package cannot be read with File
		// APIs.
		WWW www = new WWW(apkPath);
        yield return www;

        string imagePath = Application.temporaryCachePath + "/shareimage.png";
        // The plugin gets a real file path, so the image bytes are copied to the cache first.
        File.WriteAllBytes(imagePath, www.bytes);
        www.Dispose();

        string subject = "棒人間探しゲーム４！\n";
        string url = "https://play.google.com/store/apps/details?id=com.Welrito.BouFind4";
        SocialConnector.SocialConnector.Share(subject, url, imagePath);

		yield return new WaitForSeconds(0.1f);
	}
}
