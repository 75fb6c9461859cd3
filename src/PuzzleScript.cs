/*
 * Builds a 10-by-16 grid of puzzle pieces that the player unlocks one by one with coins. Start
 * creates every piece from the prefab and gives each locked piece a pointer-down trigger. The
 * trigger opens the buy panel through OnClick, and OkClick takes the coins and opens the piece.
 * Unlock state is kept in a static array shared across scenes and saved per piece in PlayerPrefs.
 * PuzzleInit must fill that array before Start runs, and the completion panel appears once all 160
 * pieces are open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PuzzleScript : MonoBehaviour {

	public GameObject canvas;
	public GameObject piecePrefab;
	public Sprite[] pieceSprites;
	public Sprite lockSprite;
	public Text coinText;
	public GameObject buyPanel;
	public Text priceText;
	public GameObject buyBtn;
	/// <summary>
	/// The piece whose buy panel is currently open; OkClick reads its index from its name.
	/// </summary>
	GameObject pieceTmp;
	public GameObject cmpPanel;

	/// <summary>
	/// Unlock flag per piece: 0 locked, 1 open. Filled by PuzzleInit and changed only by
	/// PuzzleOpen.
	/// </summary>
	static int[] puzzleStatus = new int[160];
	/// <summary>
	/// Coin price per piece, in the same row-major order as the grid.
	/// </summary>
	static int[] Puzzle_Coin = {
		8000, 500, 500, 500, 500, 500, 500, 500, 7000, 8000,
		7000, 8000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 7000,
		500, 1000, 2000, 2000, 2000, 9000, 9000, 2000, 1000, 500,
		500, 1000, 2000, 3000, 3000, 3000, 3000, 2000, 1000, 500,
		500, 1000, 2000, 3000, 4000, 4000, 8000, 8000, 1000, 500,
		500, 1000, 2000, 3000, 4000, 4000, 3000, 2000, 1000, 500,
		8000, 8000, 2000, 3000, 4000, 4000, 3000, 2000, 1000, 500,
		500, 1000, 2000, 3000, 4000, 4000, 3000, 2000, 1000, 500,
		500, 1000, 2000, 3000, 4000, 4000, 3000, 2000, 1000, 500,
		500, 1000, 2000, 3000, 4000, 8000, 3000, 9000, 7000, 500,
		500, 10000, 10000, 3000, 4000, 8000, 3000, 2000, 1000, 500,
		500, 1000, 10000, 3000, 4000, 4000, 3000, 2000, 1000, 500,
		500, 1000, 2000, 3000, 3000, 3000, 3000, 9000, 8000, 500,
		500, 1000, 2000, 2000, 2000, 2000, 2000, 9000, 7000, 500,
		500, 1000, 1000, 1000, 1000, 7000, 1000, 1000, 1000, 500,
		500, 500, 500, 500, 500, 7000, 7000, 500, 500, 500
	};

	void Start() {
		float startX = -472.5f;
		float startY = 760f;

		buyPanel.SetActive(false);
		cmpPanel.SetActive(false);

		for(int i = 0; i < 160; i++) {
			// Column is i % 10 and row is i / 10. For example, i = 23 gives column 3 and row 2, so
			// the piece sits at x = -472.5 + 315 = -157.5 and y = 760 - 200 = 560.
			float x = startX + (i % 10) * 105;
			float y = startY - (i / 10) * 100;
			Vector2 pos = new Vector2(x, y);

			GameObject piece = Instantiate(piecePrefab, pos, Quaternion.AngleAxis(0.0f, Vector3.forward));
			// The name holds the index so that OnClick and OkClick can parse it back with
			// int.Parse.
			piece.name = i.ToString();
			piece.transform.SetParent(canvas.transform, false);

			// Only locked pieces get a click trigger. Open pieces show their own sprite and never
			// react to clicks.
			if (PuzzleStatusGet(i) == 0) {
				piece.GetComponent<Image>().sprite = lockSprite;
				EventTrigger trigger = piece.AddComponent<EventTrigger>();
				var entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.PointerDown;
				entry.callback.AddListener((eventdata) => { this.OnClick(piece); } );
				trigger.triggers.Add(entry);
			}
			else {
				piece.GetComponent<Image>().sprite = pieceSprites[i];
			}
		}

		coinText.text = StageScript.CoinTotalGet().ToString();

		if (PuzzleClearGet()) {
			StartCoroutine(PuzzleComplete());
		}
    }

	public void OnClick(GameObject piece) {
		int num = int.Parse(piece.name);

		// The trigger stays on a piece after it is bought, so this recheck keeps an open piece
		// from reopening the buy panel.
		if (PuzzleStatusGet(num) == 0) {
			pieceTmp = piece;
			// Moving the panel to the last sibling draws it above all 160 pieces under the same
			// canvas.
			buyPanel.transform.SetAsLastSibling();
			priceText.text = "必要Coin : " + PuzzleCoinGet(num).ToString();

			// The buy button is disabled when the player cannot afford the piece, but the panel
			// still shows the price.
			if (StageScript.CoinTotalGet() < PuzzleCoinGet(num)) {
				buyBtn.GetComponent<Button>().interactable = false;
			}
			else {
				buyBtn.GetComponent<Button>().interactable = true;
			}

			buyPanel.SetActive(true);
		}
	}

	public void OkClick() {
		int num = int.Parse(pieceTmp.name);

		// The balance is checked again because it may have changed since the panel opened. If the
		// player cannot pay, the panel simply stays open.
		if (StageScript.CoinTotalGet() >= PuzzleCoinGet(num)) {
			buyPanel.SetActive(false);
			// CoinTotalSet takes a delta, so passing a negative price deducts it and saves the new
			// total.
			StageScript.CoinTotalSet(-PuzzleCoinGet(num));
			PuzzleOpen(num);
			coinText.text = StageScript.CoinTotalGet().ToString();
			pieceTmp.GetComponent<Image>().sprite = pieceSprites[num];
			SoundScript.Kira_Start();

			if (PuzzleClearGet()) {
				StartCoroutine(PuzzleComplete());
			}
		}
	}

	public void NgClick() {
		buyPanel.SetActive(false);
	}

	public void CmpClick() {
		cmpPanel.SetActive(false);
	}

	public void BackClick() {
		SoundScript.Back_Start();
		SceneManager.LoadScene("menu");
	}

	/// <summary>
	/// Waits one second after the last unlock (or after scene start) before showing the completion
	/// panel on top.
	/// </summary>
	IEnumerator PuzzleComplete() {
		yield return new WaitForSeconds(1.0f);

		cmpPanel.transform.SetAsLastSibling();
		cmpPanel.SetActive(true);
	}

	public static void PuzzleInit() {
		for(int i = 0; i < 160; i++) {
			// Reads the saved flag for each piece from key "Puzzle" plus its index, for example
			// "Puzzle37", defaulting to locked.
			puzzleStatus[i] = PlayerPrefs.GetInt("Puzzle" + i.ToString(), 0);
		}
	}

	public static int PuzzleStatusGet(int no) {
		return puzzleStatus[no];
	}

	public static bool PuzzleClearGet() {
		int clearCount = 0;

		for(int i = 0; i < 160; i++) {
			if (puzzleStatus[i] == 1) {
				clearCount++;
			}
		}

		// True only when all 160 flags equal 1.
		return clearCount == 160;
	}

	public static void PuzzleOpen(int no) {
		puzzleStatus[no] = 1;

		// The flag is saved and flushed right away so an unlock survives a crash or exit.
		PlayerPrefs.SetInt("Puzzle" + no.ToString(), 1);
		PlayerPrefs.Save();
    }

	public static int PuzzleCoinGet(int no) {
		return Puzzle_Coin[no];
	}

}
