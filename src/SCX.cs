/*
 * Keeps a high score for each of nine stage indexes and a bitmask of cleared stages, and saves
 * both to PlayerPrefs together with the OPT option string. init loads the saved data once.
 * setHiScore raises a stored score or marks a stage cleared, and it writes back only when one of
 * these changed. When a change first unlocks the endless or omake content, setHiScore shows an
 * announcement. calcRank turns a score into a rank index from 0 (C) to 6 (SSS) using the threshold
 * row for that stage.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using XX;
public class SCX {
	public const string version = "0.91";
	public const bool DEBUG_NO_READ_SCORE = false;
	public const bool DEBUG_NO_WRITE_SCORE = false;
	public const bool DEBUG_ALWAYS_DMG = false;
	public const int rankMax = 7; // S SS SSS + 4段階 (4段階:ランクの基礎単位はAAだろう)
	private static bool initted = false;
	/// <summary>
	/// Holds one slot for each stage index from 0 to 8; omakeOpened() reads slot 8.
	/// </summary>
	private static int[] Ahiscores = new int[]{ 0,0,0,0,0,0,0,0,0 };

	/// <summary>
	/// Each row belongs to one stage, and its six columns are the ascending minimum scores for
	/// ranks B through SSS. A score below column 0 stays at rank 0 (C).
	/// </summary>
	public static int[,] AArankScores = new int[,] {
		{ 1501, 2000, 4500, 7200, 8500,  9000 },
		{ 3001, 5000, 8000,12000,15000, 15800 },
		{ 2101, 3500, 5500, 7000, 8000,  9000 },
		{ 4501, 7000,11000,15000,17500, 18000 },
		{ 4500, 7500,10100,16500,21000, 22800 },
		{ 5401, 7900,12000,15000,16200, 17100 },
		{ 7100,13000,16600,19000,22800, 27000 },
		{23200,30000,36300,41000,50000, 59800 },
		{    1,45000,72000,98700,144000,200000 }
	};
	public static void init() {
		// The guard keeps later calls from reloading saved prefs over the scores already in
		// memory.
		if (SCX.initted) return;
		SCX.initted = true;
		for (int i = 0, I = Ahiscores.Length; i < I; i++) {
			SCX.Ahiscores[i] = 0;
		}
		SCX.readData ();
	}

	public static int getHiScore(int stagenum) {
		return SCX.Ahiscores[stagenum];
	}
	public static void setHiScore(int stagenum, int score, bool cleared) {
		bool ow1 = false;
		if (SCX.Ahiscores[stagenum] < score) {
			// omakeOpened always measures against row 8 of the table, whatever stagenum is. The
			// announcement fires only on the crossing, when the new score reaches AA and the old
			// stored score did not.
			if (GM.isEndless (stagenum) && omakeOpened (score) && !omakeOpened (SCX.Ahiscores [stagenum])) {
				SCX.AnnSetResult ("omake");
			}
			SCX.Ahiscores[stagenum] = score;
			ow1 = true;
		}

		// クリアした場合は必ず設定する
		// クリア済み => クリア済み　の場合は設定をしない
		if (cleared && canGoNext(stagenum) == false) {
			// was_opened is sampled before the bit is set, so the endless announcement appears
			// only on the clear that completes bits 0 to 7.
			bool was_opened = SCX.endlessOpened();
			cleared_bits |= (1 << stagenum);
			ow1 = true;
			if (was_opened == false && SCX.endlessOpened ())
				SCX.AnnSetResult ("endless");
		}

		if (ow1) SCX.writeData ();
	}

	static void AnnSetResult(string key) {
		Announce Ann = Announce.Set (key, 120, LayerMask.NameToLayer ("UIG"));
		Vector3 apos = Ann.transform.localPosition;
		// Moves the announcement 200 pixels left, converted to world units through IN.ppu.
		apos.x -= (200f) / IN.ppu;
		Ann.transform.localPosition = apos;
	}
	/** ステージをクリアしているかどうか */
	public static bool canGoNext(int stagenum) {
		return (cleared_bits & (1 << stagenum)) > 0;
	}

	public static void writeData() {
		PlayerPrefs.SetString ("SC_OPT", OPT.writeOptString());
		PlayerPrefs.SetString ("SC_SCORE", SCX.writeScoreString ());
		PlayerPrefs.Save ();
	}
	public static void readData() {
		OPT.readOptString (PlayerPrefs.GetString ("SC_OPT"));
		SCX.readScoreString (PlayerPrefs.GetString ("SC_SCORE"));
	}
	public static string writeScoreString() {
		// The saved form is the nine scores followed by the cleared mask as the last field; for
		// example, a trailing 5 means stages 0 and 2 are cleared.
		return TX.join(",", Ahiscores) + ","+cleared_bits;
	}
	public static void readScoreString(string s) {
		try {
			string[] A = s.Split (new char[]{ ',' });
			// Input with fewer than two fields, including an empty string, leaves every value
			// unchanged, and any parse exception is swallowed.
			if (A.Length > 1) {
				int I = A.Length;
				cleared_bits = (int)X.Nm (A [I - 1], 0);
				// Reads at most Ahiscores.Length scores and never the last field, because that
				// field is the mask. Negative scores are stored as 0.
				for (int i = 0, t=X.Mn(Ahiscores.Length, I-1); i < t; i++) {
					Ahiscores[i] = (int)(X.Nm (A [i], 0) < 0 ? 0 : X.Nm (A [i], 0));
				}
			}
		} catch{}
	}
	/** 渡された文字列をランクに変換 */
	public static int getStringToRank(string s) {
		switch(s.ToUpper()) {
		default: return 0;
		case "C": return 0;
		case "B": return 1;
		case "A": return 2;
		case "AA": return 3;
		case "S": return 4;
		case "SS": return 5;
		case "SSS": return 6;
		}
	}
	/** スコアルックアップ */
	public static int calcRank(int stagenum, int score) {
		// Starts at SSS (6) and steps down once for each threshold above the score, checking from
		// the top column and stopping at the first threshold that is met. For stage 0 and score
		// 5000, 9000, 8500 and 7200 each lower rt to 3, and 4500 stops the loop, giving 3 (AA).
		int rt = 6;
		for (int i = rt - 1; i >= 0; i--) {
			if (SCX.AArankScores [stagenum, i] > score) {
				rt--;
			} else break;
		}
		return X.Mx (rt, 0);
	}
	/** ステージをクリアしているかどうか */
	public static bool isStageCleared(int i) {
		return (cleared_bits & (1 << i)) > 0;
	}
	public static bool staffrollOpened() {
		return SCX.isStageCleared(7);
	}
	public static bool endlessOpened() {
		// Only bits 0 to 7 count here; the bit for stage 8 is never checked.
		for (int i = 0; i < 8; i++) {
			if ((cleared_bits & (1 << i)) == 0) return false;
		}
		return true;
	}
	public static bool omakeOpened() {
		return SCX.omakeOpened (SCX.Ahiscores[8]);
	}
	public static bool omakeOpened(int score) {
		// On row 8 the AA threshold is column 2, so any score of at least 72000 opens the omake
		// content.
		return SCX.calcRank (8, score) >= SCX.getStringToRank ("AA");
	}
	private static System.Collections.Generic.Dictionary<string, int> bk;
	private static int cleared_bits = 0;
}
