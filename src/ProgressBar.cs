/*
 * Keeps a per-theme progress bar that grows after each paid spin and pays a fixed prize once full.
 * Its fill is the x scale of ProgressBg, saved to PlayerPrefs on disable and restored on Start.
 * SlotMachine calls WinningProgress when a paid spin starts and CheckForFilledProgressBar whenever
 * the spin button comes back.
 */
using UnityEngine;
using System.Collections;

public class ProgressBar : MonoBehaviour
{

    public GameObject ProgressBg;
    public static ProgressBar instance;
    public GameObject progressAnimation;
    public GameObject ProgressText;
    
    private float progress;

	void Start ()
    {
        instance = this;
        progressAnimation.SetActive(false);
        setDiamondsAndProgressBar();		
	}
    void OnEnable()
    {
        ProgressText.SetActive(false);
    }
    void OnDisable()
    {
        PlayerPrefs.SetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING[GLOBAL.selectedTheme - 1], ProgressBg.transform.localScale.x);
    }

    /// <summary>
    /// Creates the theme's key with 1 on first use and returns the stored value minus one, so a
    /// fresh theme gives 0.
    /// </summary>
    private int getCurrentDiamond()
    {
        if (!PlayerPrefs.HasKey(CONSTANT.CURRENT_DIAMOND_STRING[GLOBAL.selectedTheme - 1]))
        {
            PlayerPrefs.SetInt(CONSTANT.CURRENT_DIAMOND_STRING[GLOBAL.selectedTheme - 1], 1);
        }

        return PlayerPrefs.GetInt(CONSTANT.CURRENT_DIAMOND_STRING[GLOBAL.selectedTheme - 1]) - 1;

    }

    private void setDiamondsAndProgressBar()
    {
        ProgressBg.transform.localScale = new Vector3(PlayerPrefs.GetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING[GLOBAL.selectedTheme - 1]), 1, 1);        
    }

    public void WinningProgress()
    {
        // Turned off and on so the animation starts over on every spin.
        progressAnimation.SetActive(false);
        progressAnimation.SetActive(true);
        StartCoroutine("IncreseProgress");
    }

    IEnumerator IncreseProgress()
    {
        yield return new WaitForSeconds(1.3f);
        float finalBet = CONSTANT.betList[GLOBAL.selectedTheme - 1][4];
        // The growth is the bet as a share of 25 top bets: with a top bet of 100 and 20 selected,
        // x grows by 20 / 2500 = 0.008.
        progress = GLOBAL.selectedbet / (finalBet * 25);
        ProgressBg.transform.localScale += new Vector3(progress, 0, 0);
        if (progress > 1)
        {
            ProgressBg.transform.localScale = new Vector3(1, 1, 0);
        }
    }

    IEnumerator HideText()
    {
        yield return new WaitForSeconds(1.6f);
        ProgressText.SetActive(false);
    }

    public void CheckForFilledProgressBar()
    {
        if (ProgressBg.transform.localScale.x >= 1)
        {
            GetFilledProgressMoney();           
        }
    }

    private void GetFilledProgressMoney()
    {
         // Emptied before paying, so each filled bar pays once.
         ProgressBg.transform.localScale = new Vector3(0, 1, 0);
         int Profit = CONSTANT.PROGRESS_PRICES[GLOBAL.selectedTheme - 1];
         GLOBAL.totalCredit += Profit;
         ProgressText.GetComponent<tk2dTextMesh>().text = "Congratulation !\n You won \n" + Profit + " coins";
         ProgressText.SetActive(true);
         StartCoroutine(HideText());
    }
}
