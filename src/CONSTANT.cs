/*
 * Shared static tables and PlayerPrefs key strings for the slot game. GLOBAL and GuiManager use
 * the money and unlocked-theme keys to save and restore progress, and GLOBAL compares credit
 * against THEME_PRICES to unlock themes.
 */
using UnityEngine;

public class CONSTANT {
	
	public static int[][] betList = {new int[]{ 100,150,250,500,1000 }, new int[]{ 100,250,500,1500,2000 }, new int[]{ 100,500,1000,2000,3000 }, new int[]{ 100,800,1500,2500,4000 }};

	public static int[][] DIAMOND_PRICES = {new int[]{10000, 20000,50000 }, new int[]{20000,50000,75000}, new int[]{50000,75000,100000}, new int[]{75000,100000,150000}};
	public static int[] PROGRESS_PRICES = {10000,20000,40000,80000};
	/// <summary>
	/// Indexed by the stored unlocked-theme count in GLOBAL.totalCredit's setter, which reads it
	/// only while that count is below 3, so each of the three entries can be reached.
	/// </summary>
	public static int[] THEME_PRICES = {500000,2000000,4000000};
	public static string[] CURRENT_DIAMOND_STRING = {"CurrentDiamondForTheme1","CurrentDiamondForTheme2","CurrentDiamondForTheme3","CurrentDiamondForTheme4"};
	public static string[] CURRENT_DIAMOND_SCALE_STRING = {"CurrentDiamondScaleForTheme1","CurrentDiamondScaleForTheme2","CurrentDiamondScaleForTheme3","CurrentDiamondScaleForTheme4"};
	/// <summary>
	/// OBJECT1 is 0 and the rest count up from it, so WILD is 9, SCATTER 10 and BONUS 11.
	/// </summary>
	public enum OBJECT_TYPE{
		OBJECT1=0, OBJECT2, OBJECT3, OBJECT4, OBJECT5, OBJECT6 , OBJECT7 , OBJECT8 , OBJECT9 ,WILD , SCATTER, BONUS
	}
	public const float SPIN_SLOT_TIME = 0.5f;
	public const int TOTAL_FREE_SPIN = 5;

	public const string GAME_MONEY_STRING = "GameMoneyForSlot";
	public const string UNLOCKE_THEME_STRING = "UnlockedThemesForSlot";
	public const string IS_SOUND_FOR_SLOT_STRING = "IsSoundOnForSlot";
}
