/*
 * Keeps one persistent audio object whose clips and sources are reached through static methods.
 * Start loads every clip from Resources by name and caches the object's AudioSource components.
 * Source 0 plays background music and source 1 plays one-shot effects. At least two AudioSource
 * components are needed, and no static method works until Start has run.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {

	public static AudioClip menuBGM;
	public static AudioClip gameBGM;
	public static AudioClip clickSound;
	public static AudioClip backSound;
	public static AudioClip goSound;
	public static AudioClip cntSound;
	public static AudioClip okSound;
	public static AudioClip ngSound;
	public static AudioClip coinSound;
	public static AudioClip kiraSound;
	
	public static AudioClip rltBGM;
	public static AudioClip rltFailSound;
	public static AudioClip rltSccsSound;
	public static AudioClip rltShotSound;
	public static AudioClip rltStartSound;

	public static AudioSource[] source;

	void Start () {
		// Keeps this object and its sources alive across scene loads, so the static references
		// stay valid.
		DontDestroyOnLoad(this);
		source = gameObject.GetComponents<AudioSource>();
		menuBGM = Resources.Load<AudioClip>("MENU");
		gameBGM = Resources.Load<AudioClip>("BGM");
		clickSound = Resources.Load<AudioClip>("Click");
		backSound = Resources.Load<AudioClip>("Back");
		goSound = Resources.Load<AudioClip>("Go");
		cntSound = Resources.Load<AudioClip>("Count");
		okSound = Resources.Load<AudioClip>("OK");
		ngSound = Resources.Load<AudioClip>("NG");
		coinSound = Resources.Load<AudioClip>("Coin");
		kiraSound = Resources.Load<AudioClip>("Kira");
		rltBGM = Resources.Load<AudioClip>("rlt_BGM");
		rltFailSound = Resources.Load<AudioClip>("rlt_Fail");
		rltSccsSound = Resources.Load<AudioClip>("rlt_Sccs");
		rltShotSound = Resources.Load<AudioClip>("rlt_Shot");
		rltStartSound = Resources.Load<AudioClip>("rlt_Start");
	}

	public static void MenuBGM_Start() {

		// Starts only if nothing is playing on source 0, so it does not interrupt music already
		// running, including another track.
		if (!source[0].isPlaying) {
			source[0].clip = menuBGM;
			source[0].volume = 0.8f;
			source[0].Play();
		}
	}

	public static void GameBGM_Start() {
		// Unlike the menu and roulette versions, this always replaces whatever is playing.
		source[0].clip = gameBGM;
		source[0].volume = 0.3f;
		source[0].Play();
	}

	public static void RltBGM_Start() {
		// Music from the previous scene has to stop first, or this call leaves that track playing.
		if (!source[0].isPlaying) {
			source[0].clip = rltBGM;
			source[0].volume = 0.8f;
			source[0].Play();
		}

	}

	public static void BGM_Volume(float vol) {
		source[0].volume = vol;
	}

	public static void BGM_Stop() {
		source[0].Stop();
	}

	public static void Click_Start() {
		// PlayOneShot lets effects overlap on source 1 without changing the music on source 0.
		source[1].PlayOneShot(clickSound);
	}

	public static void Back_Start() {
		source[1].PlayOneShot(backSound);
	}

	public static void GO_Start() {
		source[1].PlayOneShot(goSound);
	}

	public static void CNT_Start() {
		source[1].PlayOneShot(cntSound);
	}

	public static void OK_Start() {
		source[1].PlayOneShot(okSound);
	}

	public static void NG_Start() {
		source[1].PlayOneShot(ngSound);
	}

	public static void Coin_Start() {
		source[1].PlayOneShot(coinSound);
	}

	public static void Kira_Start() {
		source[1].PlayOneShot(kiraSound);
	}

	public static void RltFail_Start() {
		source[1].PlayOneShot(rltFailSound);
	}

	public static void RltSccs_Start() {
		source[1].PlayOneShot(rltSccsSound);
	}

	public static void RltShot_Start() {
		source[1].PlayOneShot(rltShotSound);
	}

	public static void RltStart_Start() {
		source[1].PlayOneShot(rltStartSound);
	}

}
