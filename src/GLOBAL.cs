/*
 * Static game state shared across scripts; only totalCredit has logic, saving itself and possibly
 * unlocking a theme on each assignment.
 */
using UnityEngine;

public class GLOBAL{
	public static float CurrentWin;
	public static int selectedLine;
	public static int selectedbetIndex;
	public static int selectedbet;
	public static int selectedTheme;
	public static int freeSpin;
	public static int autoSpin;

	public static bool isSceneLoading;
	private static long totalcredit = 0;
	public static long totalCredit{
		get{
			return totalcredit;
		}
		// Unlocks at most one theme per assignment: with 0 unlocked, setting 4000000 meets
		// THEME_PRICES[0] of 500000 and stores 1.
		set{
			totalcredit = value;
			PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING,(int)totalcredit);
			int UnlockedTheme = PlayerPrefs.GetInt(CONSTANT.UNLOCKE_THEME_STRING);
			if(UnlockedTheme<3 && totalcredit >= CONSTANT.THEME_PRICES[UnlockedTheme]){
				UnlockedTheme = UnlockedTheme<4?UnlockedTheme+1:UnlockedTheme;
				PlayerPrefs.SetInt(CONSTANT.UNLOCKE_THEME_STRING,UnlockedTheme);
			}
		}
	}
}
