/*
 * Holds progress and stage settings in static fields shared by every scene. Start loads each
 * stage's status and the coin total from PlayerPrefs, then loads puzzle flags through
 * PuzzleScript.PuzzleInit. The selection setters take 1-based values. StageDataGet fills the
 * target, item, time and coin fields that the getters return, and StageClear uses the selection to
 * record clears and unlock the next stage.
 */
using UnityEngine;

public class StageScript : MonoBehaviour {

	const int LEVEL_MAX = 8;
	const int STAGE_MAX = 25;

	static int[,] stageStatus = new int[LEVEL_MAX, STAGE_MAX];	// Locked,Playable,Cleared;
	static int levelSelect = 0;
	static int stageSelect = 0;

	static int[] Level1_Coin = new int[] {			// コイン取得数設定
		0,  50,  65,  80, 95,110,125,140,155,170,
		185,200,215,230,245,260,275,290,305,320,
		335,350,365,380,395,410,425,440,455,470,
		485,500,515,530,545,560,575,590,605,620,
		635
	};

	static int coinTotal = 0;
	static int stageTarget;
	static int stageItem;
	static float stageTime;
	static int clearCoin;

	void Start () {
		for(int i = 0; i < LEVEL_MAX; i++) {
			for(int j = 0; j < STAGE_MAX; j++) {
				// The key joins the 0-based level and stage digits, so level index 0 and stage
				// index 12 use "Stage012".
				stageStatus[i, j] =  PlayerPrefs.GetInt("Stage" + i.ToString() + j.ToString(), 0);
			}
		}
		if (stageStatus[0, 0] == 0) {
			// The first stage is always playable on a fresh save.
			stageStatus[0, 0] = 1;
		}
		coinTotal = PlayerPrefs.GetInt("Coin", 0);
		
		PuzzleScript.PuzzleInit();
	}

	public static int LevelMaxGet() {
		return LEVEL_MAX;
	}

	public static int StageMaxGet() {
		return STAGE_MAX;
	}

	public static int StageStatusGet(int level, int stage) {
		// Level and stage are 1-based here.
		return stageStatus[level-1, stage-1];
	}

	public static void LevelSelectSet(int level) {
		// Values outside 1 to LEVEL_MAX are ignored, so the previous selection stays.
		if(level > 0 && level <= LEVEL_MAX) {
			levelSelect = level;
		}
	}

	public static int LevelSelectGet() {
		return (levelSelect);
	}

	public static void StageSelectSet(int stage) {
		if(stage > 0 && stage <= STAGE_MAX) {
			stageSelect = stage;
		}
	}

	public static int StageSelectGet() {
		return (stageSelect);
	}

	public static int StageClear () {
		int levelUp = 0;
		int l = levelSelect-1;
		int s = stageSelect-1;

		// Only a first clear changes status and unlocks anything. Replays still earn coins below.
		if(stageStatus[l, s] == 1) {
			stageStatus[l, s] = 2;
			PlayerPrefs.SetInt("Stage" + l.ToString() + s.ToString(), stageStatus[l, s]);

			// Returns 2 after the final stage of the final level, 1 when a level's last stage
			// unlocks the next level's first stage, and 0 otherwise.
			if (l == LEVEL_MAX-1 && s == STAGE_MAX-1) {
				levelUp = 2;
			}
			else if (s == STAGE_MAX-1) {
				l += 1;
				s = 0;
				stageStatus[l, s] = 1;
				PlayerPrefs.SetInt("Stage" + l.ToString() + s.ToString(), stageStatus[l, s]);
				levelUp = 1;
			}
			else {
				s += 1;
				stageStatus[l, s] = 1;
				PlayerPrefs.SetInt("Stage" + l.ToString() + s.ToString(), stageStatus[l, s]);
			}
		}

		// Credits whatever clearCoin StageDataGet last set.
		CoinTotalSet(ClearCoinGet());
		PlayerPrefs.Save();
		return (levelUp);
	}

	public static int StageClearGet() {
		int clearCount=0;

		for(int i = 0; i < LEVEL_MAX; i++) {
			for(int j = 0; j < STAGE_MAX; j++) {
				if(stageStatus[i, j] == 2) {
					clearCount++;
				}
			}
		}
		
		return (clearCount);
	}

	public static int LevelAllStageGet() {
		return 200;
	}

	public static int Level6StageGet() {
		return 100;
	}

	public static bool Level6ClearChk() {
		int clearCount = 0;

		// Covers the first four levels: 4 × 25 = 100 stages, the count Level6StageGet returns.
		for(int i = 0; i < LEVEL_MAX - 4; i++) {
			for(int j = 0; j < STAGE_MAX; j++) {
				if (stageStatus[i, j] != 2) {
					clearCount++;
				}
			}
		}

		return (clearCount == 0);
	}

	public static void CoinTotalSet(int coin) {
		coinTotal += coin;
		// Adds a signed delta, clamps the result at zero and saves at once.
		if (coinTotal < 0) {
			coinTotal = 0;
		}

		PlayerPrefs.SetInt("Coin", coinTotal);
		PlayerPrefs.Save();
	}

	public static int CoinTotalGet() {
		return coinTotal;
	}

	public static void StageDataGet(int level, int stage) {

		switch(level) {
			case 1:
				Level1_DataGet(stage);
				break;
			case 2:
				Level2_DataGet(stage);
				break;
			case 3:
				Level3_DataGet(stage);
				break;
			case 4:
				Level4_DataGet(stage);
				break;
			case 5:
				Level5_DataGet(stage);
				break;
			case 6:
				Level6_DataGet(stage);
				break;
			case 7:
				Level7_DataGet(stage);
				break;
			case 8:
				Level8_DataGet(stage);
				break;
			// Unknown levels leave the previous stage values in place.
			default:
				break;
		}
	}

	public static int StageTargetGet() {
		return stageTarget;
	}
	public static int StageItemGet() {
		return stageItem;
	}
	public static float StageTimeGet() {
		return stageTime;
	}
	public static int ClearCoinGet() {
		return clearCoin;
	}

	static void Level1_DataGet(int stage) {
		stageTarget = 2;
		stageItem = 5;
		stageTime = 10.0f;
		// Indexed directly by stage number. Higher levels scale this base; for example, level 3
		// stage 2 gives 65 × 3 = 195.
		clearCoin = Level1_Coin[stage];
	}
	static void Level2_DataGet(int stage) {
		stageTarget = 3;
		stageItem = 7;
		stageTime = 10.0f;
		clearCoin = Level1_Coin[stage] * 2;
	}
	static void Level3_DataGet(int stage) {
		stageTarget = 5;
		stageItem = 10;
		stageTime = 15.0f;
		clearCoin = Level1_Coin[stage] * 3;
	}
	static void Level4_DataGet(int stage) {
		stageTarget = 7;
		stageItem = 13;
		stageTime = 20.0f;
		clearCoin = Level1_Coin[stage] * 4;
	}
	static void Level5_DataGet(int stage) {
		stageTarget = 2;
		stageItem = 20;
		stageTime = 25.0f;
		clearCoin = Level1_Coin[stage] * 10;
	}
	static void Level6_DataGet(int stage) {
		stageTarget = 3;
		stageItem = 20;
		stageTime = 25.0f;
		clearCoin = Level1_Coin[stage] * 12  ;
	}
	static void Level7_DataGet(int stage) {
		stageTarget = 5;
		stageItem = 20;
		stageTime = 25.0f;
		clearCoin = Level1_Coin[stage] * 15;
	}
	static void Level8_DataGet(int stage) {
		stageTarget = 7;
		stageItem = 20;
		stageTime = 25.0f;
		clearCoin = Level1_Coin[stage] * 20;
	}
}
