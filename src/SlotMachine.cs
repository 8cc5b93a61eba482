/*
 * Runs a slot round: a spin charges the bet, spins the reels, stops them one after another, reads
 * a 4 by 5 symbol grid and pays bonus, scatter and line wins. Control passes through coroutines
 * and Invoke: SpinSlotMachine starts WaitForStopSlot, StopAllReel ends in CheckingForWin, which
 * either opens the theme's bonus game or calls PrformSpinOverActions, and CheckForNextSpin then
 * chains free or auto spins or hands the spin button back. The sameObjects list is shared scratch
 * space that each power count, line check and animation call fills or clears, so their order
 * matters. Credit, bet, lines and spin counts live in GLOBAL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;

public class SlotMachine : MonoBehaviour
{
    public static SlotMachine instance;
    public Transform[] allReel;
    private float speed;
    public float reelStopTime;
    public GameObject topCollider;
    public GameObject buttomBG;
    public tk2dTextMesh txtTotalWin;
    public tk2dTextMesh txttotalCredits;
    public tk2dTextMesh txtFreeSpin;
    public GameObject DoubleUpBtn;
    public GameObject SpinBtn;
    public List<GameObject> GamePlays;
    public GameObject GamePanel;
    public bool IsGameSceneactive;
    public List<SpriteRenderer> MenuSpriteList;
    public GameObject instructionPanel;
    public Transform[] popups;
    public ParticleSystem[] coinParticles;
    public bool isDoubleUpActivated;
    public float interval;
    public bool intervalOn;
    public float timer;
    public bool timerOn;
    
    private static System.Action<bool> cs; 
    private int reelNo;
    /// <summary>
    /// Symbol types by [row, reel]; row 0 is the lowest snapped row of each reel.
    /// </summary>
    private int[,] slotObjects = new int[4,5];
    private int currrentObjectId;
    private int totalMatches;
    private List<GameObject> sameObjects;
    private string imgPath;
    private bool isBonusActive;
    /// <summary>
    /// animationtime is in seconds and sets the bonus game delay and the waits before chained
    /// spins.
    /// </summary>
    private int animationtime;
    private bool isPopupAnimated;
    private bool isPopupDisplayed;    
    private float scoreToDisplay;
    /// <summary>
    /// enter and timerenter let each ad timer raise its flag only once until it is reset.
    /// </summary>
    public bool enter = true;
    public bool timerenter = true;

    void OnEnable()
    {
        instance = this;
        Application.targetFrameRate = 60;
        InitVariables();        
        topCollider.SetActive(false);
        ChangeTransformAccordingToTheme();
        DisplayCredit();
        IsGameSceneactive = true;
        isBonusActive = false;
        isPopupAnimated = false;
        isPopupDisplayed = false;
        isDoubleUpActivated = false;
        animationtime = 5;
    }

    void OnDisable()
    {
        IsGameSceneactive = false;
    }
	// Use this for initialization
	void Start ()
    {
        // Caches both ad types so PlayPopUpAnimation and OnInstruction can show them later.
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }
	
	// Update is called once per frame
	void Update ()
    {
        interval += Time.deltaTime;
        // After 180 s of play the next popup shows an interstitial; after 600 s a rewarded video.
        if (interval > 180 && enter)
        {
            intervalOn = true;
            enter = false;
        }
        timer += Time.deltaTime;
        if (timer > 600 && timerenter)
        {
            timerOn = true;
            Debug.Log("intervalOn  " + timerOn);
            timerenter = false;
        }
        // Back only works while IsGameSceneactive, which is cleared during spins, the bonus game
        // and panels.
        if (Input.GetKeyDown(KeyCode.Escape) && IsGameSceneactive)
        {
            print("In Slot Update");
            GuiManager.instance.OnBack();
        }
	}   

    void InitVariables()
    {
        GLOBAL.CurrentWin = 0;
        sameObjects = new List<GameObject>();
        speed = 0.7f;
        for (int i = 0; i < allReel.Length; i++)
        {
            // Each reel is a little faster than the one before: 0.7, 0.75, 0.8, 0.85, 0.9,
            // numbered from 1.
            allReel[i].GetComponent<Reel>().reelSpeed = speed + (i * 0.05f);
            allReel[i].GetComponent<Reel>().currentReelNumber = i + 1;
            allReel[i].GetComponent<Reel>().InitializeObjects();
        }
    }

    void ChangeTransformAccordingToTheme()
    {
        imgPath = "Theme" + GLOBAL.selectedTheme + "/";
        // Each sprite is replaced by the same-named one from the theme folder; Resources.Load
        // gives null when no such asset exists, leaving the renderer empty.
        Sprite sp = Resources.Load(imgPath + "" + transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
        transform.GetComponent<SpriteRenderer>().sprite = sp;        
        sp = Resources.Load(imgPath + "" + buttomBG.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
        buttomBG.GetComponent<SpriteRenderer>().sprite = sp;

        imgPath = "Theme" + GLOBAL.selectedTheme + "/";
        imgPath = imgPath + "Buttons/";
        foreach (SpriteRenderer obj in MenuSpriteList)
        {
            obj.sprite = Resources.Load(imgPath + "" + obj.sprite.name, typeof(Sprite)) as Sprite;
        }
    }

    public void SpinSlotMachine()
    {
        // Free spins skip the credit check because they are not charged.
        if (GLOBAL.freeSpin <= 0 && !isEnoughCredit())
        {
            enableSpinBtn();
            print("Not Enough Money");
            displayInappPanel();
            return;
        }

        SoundManager.instance.PlayRollingSound();
        LineManager.instance.DisableAllLines();
        // Only paid spins feed the progress bar.
        if (GLOBAL.freeSpin <= 0)
        {
            ProgressBar.instance.WinningProgress();
        }
        // Charges the bet or uses up a free or auto spin before the reels move.
        CalculateCredit();
        DoubleUpBtn.SetActive(false);
        MenuController.Instance.AutoSpinMenu.SetActive(false);
        disableSpinBtn();

        for (int i = 0; i < allReel.Length; i++)
        {
            allReel[i].GetComponent<Reel>().isStop = false;
            allReel[i].GetComponent<Reel>().reelSpeed = speed + (i * 0.05f);
            allReel[i].GetComponent<Reel>().SpinReel();
        }

        StartCoroutine("WaitForStopSlot");
    }
    
    bool isEnoughCredit()
    {
        // Example: 500 credit with 20 lines at 25 passes and leaves 0; a spin that would go below
        // zero is refused.
        if (GLOBAL.totalCredit - (GLOBAL.selectedLine * GLOBAL.selectedbet) < 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Calculate the total credit of user by subtracting or adding/ subtracting Free spin or Auto spin headers
    /// </summary>
    private void CalculateCredit()
    {
        // The win is cleared first so the DisplayCredit call below adds nothing to the credit.
        GLOBAL.CurrentWin = 0;
        if (GLOBAL.freeSpin > 0)
        {
            txtFreeSpin.gameObject.SetActive(true);
            // The label shows the count before this spin is taken, so 3 left reads 3 and leaves 2.
            txtFreeSpin.text = "Enjoy " + GLOBAL.freeSpin + " Free spin";
            GLOBAL.freeSpin--;
        }
        else if (GLOBAL.autoSpin > 0)
        {
            txtFreeSpin.gameObject.SetActive(true);
            txtFreeSpin.text = GLOBAL.autoSpin + " Auto Spin";
            GLOBAL.totalCredit -= (GLOBAL.selectedLine * GLOBAL.selectedbet);
            GLOBAL.autoSpin--;
        }
        else
        {
            txtFreeSpin.gameObject.SetActive(false);
            GLOBAL.totalCredit -= (GLOBAL.selectedLine * GLOBAL.selectedbet);
        }
        DisplayCredit();
    }
    /// <summary>
    /// Stop the Slot Machine, and remove all header for auto spin or free spin
    /// </summary>
    public void StopSlotMachine()
    {
        MenuController.Instance.StopBtn.SetActive(false);
        // Zeroing the count makes WaitForAutoSpin hand the button back instead of spinning after
        // its wait.
        GLOBAL.autoSpin = 0;
    }
    /// <summary>
    /// Get all the reel object of a reel and fill it in array object for future reference
    /// </summary>
    private void SetAllCurrentReelObjects()
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // objectList index i is row i after the stop snapping, so each grid cell matches a
                // symbol's height.
                slotObjects[i, j] = allReel[j].GetComponent<Reel>().objectList[i].GetComponent<ReelObject>().objectType;
            }
        }
    }
    /// <summary>
    /// checking for the winning on the basis of Power objects
    /// </summary>
    private void CheckingForWin()
    {
        // A bonus pays nothing here: after the popup the theme's bonus game opens, and the scatter
        // and line checks are not run from this call.
        if (GetTotalPowerObjectFromSlot((int)CONSTANT.OBJECT_TYPE.BONUS) >= 3)
        {
            // sameObjects still holds the bonus symbols counted just above, so they animate.
            if (sameObjects.Count >= 3)
            {
                PlayPowerAnimation();                
            }
            SoundManager.instance.PlayPopupSound(1);
            StartCoroutine(PlayPopUpAnimation(popups[1]));
            isBonusActive = true;            
            Invoke("displayGamePlay", animationtime);
            return;
        }
        PrformSpinOverActions();
    }
    /// <summary>
    /// Including free spin, pushing line number of gameobject for animations, ,calculate win
    /// </summary>
    public void PrformSpinOverActions()
    {
        SoundManager.instance.PlayGamePlaySound();
        isBonusActive = false;

        // Three or more scatters anywhere in the counted rows add free spins.
        if (GetTotalPowerObjectFromSlot((int)CONSTANT.OBJECT_TYPE.SCATTER) >= 3)
        {
            if (sameObjects.Count >= 3)
            {
                PlayPowerAnimation();
            }
            GLOBAL.freeSpin += CONSTANT.TOTAL_FREE_SPIN;
            SoundManager.instance.PlayPopupSound(0);
            StartCoroutine(PlayPopUpAnimation(popups[0]));
        }
        
        for (int i = 0; i < 3; i++)
        {
            currrentObjectId = slotObjects[i, 0];
            sameObjects.RemoveRange(0, sameObjects.Count);
            for (int patternIndex = 0; patternIndex < GLOBAL.selectedLine; patternIndex++)
            {
                totalMatches = 0;
                // Only a payline that starts on this row is scanned. Symbols above the wild never
                // start a line.
                if (LinePattern.allLinePattern[patternIndex][0] == i && (currrentObjectId <= (int)CONSTANT.OBJECT_TYPE.WILD))
                {
                    CheckForObjectInPattern(patternIndex);
                }
                // A line pays from 3 matches onwards, counting the wild as a match.
                if (totalMatches >= 3)
                {
                    // Example: one symbol on reels 1 to 3 of a line with a different one on reel 4
                    // gives 3 matches, paid as the bet times the points PointManager gives for 3
                    // of that type.
                    calculateScore();
                    LineManager.instance.EnableLine(patternIndex);
                    // A new line win clears the flag that hides the double-up button.
                    isDoubleUpActivated = false;
                }
                else
                {
                    sameObjects.RemoveRange(0, sameObjects.Count);
                }
            }
        }
        LineManager.instance.TurnBasedLineDisplay();
        GuiManager.instance.StoreGameMoney();
        // Called once per round, so the total of all lines is credited together.
        DisplayCredit();
        MenuController.Instance.StopBtn.SetActive(false);
        if (isBonusActive)
        {
            // After a bonus the next spin waits animationtime seconds.
            Invoke("CheckForNextSpin", animationtime);
        }
        else
        {
            CheckForNextSpin();
        }
    }

    public void CheckForNextSpin()
    {
        // Free spins take priority over auto spins; with neither, the button returns here only if
        // no popup is running, otherwise PlayPopUpAnimation returns it when it ends.
        if (GLOBAL.freeSpin > 0)
        {
            StartCoroutine("WaitForFreeSpin");
        }
        else if (GLOBAL.autoSpin > 0)
        {
            StartCoroutine("WaitForAutoSpin");
            MenuController.Instance.StopBtn.SetActive(true);
        }
        else if(! isPopupAnimated)
        {
            enableSpinBtn();
        }
    }
    /// <summary>
    /// Wait for free spin time and spinning of slot machine 
    /// </summary>
    IEnumerator WaitForFreeSpin()
    {
        // With a popup running the wait is 10 s for a win over 30 times the bet and 6 s otherwise;
        // without one it is 5 s after a win and 1.1 s after none.
        float speenTime = isPopupAnimated ? ((GLOBAL.CurrentWin / GLOBAL.selectedbet) > 30 ? (animationtime * 2) : animationtime + 1) : ((GLOBAL.CurrentWin) > 0 ? ( animationtime ) : 1.1f) ;
        yield return new WaitForSeconds(speenTime);
        instance.SpinSlotMachine();
        LineManager.instance.DisableAllLines();
    }
    /// <summary>
    /// Wait for auto spin time and spinning of slot machine 
    /// </summary>
    IEnumerator WaitForAutoSpin()
    {
        float speenTime = isPopupAnimated ? (animationtime + 1) : ((GLOBAL.CurrentWin) > 0 ? (animationtime) : 1.1f);
        yield return new WaitForSeconds(speenTime);
        // Checked again after the wait because StopSlotMachine may have zeroed the count
        // meanwhile.
        if (GLOBAL.autoSpin > 0)
        {
            instance.SpinSlotMachine();
            LineManager.instance.DisableAllLines();
        }
        else
        {
            MenuController.Instance.StopBtn.SetActive(false);
            enableSpinBtn();
        }
    }
    /// <summary>
    /// Play power objects animation.
    /// </summary>
    void PlayPowerAnimation()
    {
        // Enables the Animator on each collected symbol and passes the theme number to its
        // CurrentTheme parameter.
        foreach (GameObject obj in sameObjects)
        {
            obj.transform.GetComponent<Animator>().enabled = true;
            obj.transform.GetComponent<Animator>().SetInteger("CurrentTheme", GLOBAL.selectedTheme);
        }                
    }
    /// <summary>
    /// Calculates the score according to the object type using PointManager class.
    /// </summary>
    void calculateScore()
    {
        // Only symbols below the wild pay; a line led by the wild still animates but adds nothing.
        if (currrentObjectId < (int)CONSTANT.OBJECT_TYPE.WILD)
        {
            GLOBAL.CurrentWin += GLOBAL.selectedbet * PointManager.getPointsForObjets(totalMatches, (CONSTANT.OBJECT_TYPE)currrentObjectId);
        }
        // This also clears sameObjects for the next pattern.
        PlayAnimationForSameObject();
    }

    /// <summary>
    /// Total value of power object from slot.
    /// </summary>
    /// <returns>The total power object from slot.</returns>
    private int GetTotalPowerObjectFromSlot(int objectNo)
    {
        // Refills the shared list, so its count is the number of matching symbols.
        sameObjects.RemoveRange(0, sameObjects.Count);
        for (int i = 0; i < 5; i++)
        {
            CheckInReelForPower(i, objectNo);
        }
        return sameObjects.Count;
    }

    void CheckInReelForPower(int reelNo, int objectNo)
    {
        // The last list entry, which after the stop sits at the spawn height one space above the
        // reel, is not counted.
        for (int i = 0; i < (allReel[reelNo].GetComponent<Reel>().objectList.Count - 1); i++)
        {
            GameObject obj = allReel[reelNo].GetComponent<Reel>().objectList[i].gameObject;
            if (obj.GetComponent<ReelObject>().objectType == objectNo)
            {
                sameObjects.Add(obj);
            }
        }
    }

    void CheckForObjectInPattern(int patternIndex)
    {
        for (int j = 0; j < 5; j++)
        {
            // A wild on any reel counts as a match; the first cell always matches, since it set
            // currrentObjectId.
            if (slotObjects[LinePattern.allLinePattern[patternIndex][j], j] == currrentObjectId || slotObjects[LinePattern.allLinePattern[patternIndex][j], j] == (int)CONSTANT.OBJECT_TYPE.WILD)
            {
                totalMatches++;
                sameObjects.Add(allReel[j].GetComponent<Reel>().objectList[LinePattern.allLinePattern[patternIndex][j]]);
            }
            else
            {
                // Matches must run unbroken from reel 1, so the count ends at the first miss.
                return;
            }
        }
    }
    /// <summary>
    /// Displaying animation of pool visible when 3+ matches occur
    /// </summary>
    void PlayAnimationForSameObject()
    {
        foreach (GameObject obj in sameObjects)
        {
            // Normal symbols pulse through PlayObjectAnimation; the wild and power symbols use
            // their Animator.
            if (obj.GetComponent<ReelObject>().objectType < (int)CONSTANT.OBJECT_TYPE.WILD )
            {               
                StartCoroutine(PlayObjectAnimation(obj.transform));                
            }
            else
            {
                obj.transform.GetComponent<Animator>().enabled = true;
                obj.transform.GetComponent<Animator>().SetInteger("CurrentTheme", GLOBAL.selectedTheme);                
            }
        }
        sameObjects.RemoveRange(0, sameObjects.Count);
    }

    IEnumerator WaitForStopSlot()
    {
        // Reels spin for CONSTANT.SPIN_SLOT_TIME before the staggered stop begins.
        yield return new WaitForSeconds(CONSTANT.SPIN_SLOT_TIME);
        reelNo = 0;
        reelStopTime = 0.5f;
        StartCoroutine("StopAllReel");
    }

    IEnumerator StopAllReel()
    {
        // Each call stops one reel and schedules the next with a delay 0.1 s longer: waits of 0.5,
        // 0.6, 0.7, 0.8 and 0.9 s stop the reels 0.5, 1.1, 1.8, 2.6 and 3.5 s in.
        yield return new WaitForSeconds(reelStopTime);
        allReel[reelNo].GetComponent<Reel>().isStop = true;
        reelNo++;
        if (reelNo < allReel.Length)
        {
            reelStopTime += 0.1f;
            StartCoroutine("StopAllReel");
        }
        // Only the call that stops the fifth reel evaluates the round, after 0.9 × 1.2 = 1.08 s,
        // to give the last reel time to brake and snap.
        if (reelNo == 5)
        {
            SoundManager.instance.StopRollingSound();
            yield return new WaitForSeconds(reelStopTime * 1.2f);
            SetAllCurrentReelObjects();
            CheckingForWin();
        }
    }

    public IEnumerator PlayObjectAnimation(Transform targetTransform)
    {
        float myTime = 1.5f;
        float i = 0f;
        // Each half runs for about 0.75 s, as i rises by 2 / 1.5 per second up to 1.
        float rate = 2f / myTime;
        
        Vector3 fromScale = targetTransform.localScale;
        Vector3 toScale = new Vector3(1.1f, 1.1f, 1.1f);

        while (i < 1)
        {
            // A destroyed symbol ends the pulse, which is how it stops once the reel spins the
            // symbol away.
            if (! targetTransform)
            {
                break;
            }
            i += rate * Time.deltaTime;            
            targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
            yield return 0;
        }

        i = 0f;
        rate = 2f / myTime;
        fromScale = toScale;
        toScale = new Vector3(1, 1, 1);

        while (i < 1)
        {
            if (!targetTransform)
            {
                break;
            }
            i += rate * Time.deltaTime;
            targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
            yield return 0;
        }

        if (targetTransform)
        {
            // Restarts itself, so the pulse repeats until the symbol is destroyed.
            StartCoroutine(PlayObjectAnimation(targetTransform));
        }
    }

    public IEnumerator PlayPopUpAnimation(Transform targetTransform)
    {
        if(timerOn)
        {
            print("heyzap video ad");
            Chartboost.showRewardedVideo(CBLocation.Default);
        }
        // Showing the interstitial restarts the 180 s count and reopens its flag.
        if (intervalOn)
        {
            Chartboost.showInterstitial(CBLocation.Default);
            interval = 0;
            intervalOn = false;
            enter = true;
        }

        isPopupAnimated = true;
        targetTransform.gameObject.SetActive(true);
        // Grows from 0.1 to 1.2 in 0.25 s at a rate of 4 per second, then holds for 3 s with coins
        // before hiding.
        targetTransform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        float myTime = 0.5f;
        float i = 0f;
        float rate = 2f / myTime;

        Vector3 fromScale = targetTransform.localScale;
        Vector3 toScale = new Vector3(1.2f, 1.2f, 1.2f);

        while (i < 1)
        {
            if (!targetTransform)
            {
                break;
            }
            i += rate * Time.deltaTime;
            targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
            yield return 0;
        }
        DisplayCoinParticle();
        yield return new WaitForSeconds(3);
        targetTransform.gameObject.SetActive(false);
        StopParticle();
        isPopupAnimated = false;
        // Lets the big-win popup follow a scatter or bonus popup, unless DisplayPopUp already ran
        // since the last DisplayCredit.
        if (!isPopupDisplayed)
        {
            DisplayPopUp();
        }

        if (GLOBAL.CurrentWin > 0 && !isDoubleUpActivated && !isPopupAnimated)
        {
            DoubleUpBtn.SetActive(true);
        }
        // Gives the button back only when no free or auto spin will follow.
        if (GLOBAL.freeSpin == 0 && GLOBAL.autoSpin == 0)
        {
            enableSpinBtn();
        }
    }
    void StopParticle()
    {
        for (int i = 0; i < coinParticles.Length; i++)
        {
            coinParticles[i].Stop();
        }
    }
    void DisplayCoinParticle()
    {
        // Plays one randomly chosen coin system; StopParticle stops them all.
        coinParticles[Random.Range(0, coinParticles.Length)].Play();
    }
    // Displaying Credit.
    void DisplayCredit()
    {
        isPopupDisplayed = false;
        // The win goes onto the credit at once; with a win the labels then count up to it.
        GLOBAL.totalCredit += (long)GLOBAL.CurrentWin;
        if (GLOBAL.CurrentWin > 0)
        {
            DoubleUpBtn.SetActive(true);
            // During free spins the big-win popup is not started here.
            if (GLOBAL.freeSpin == 0)
            {
                DisplayPopUp();
            }
            scoreToDisplay = 0;
            StartCoroutine(IncreaseCredit());            
        }
        else
        {
            txtTotalWin.text = "" + GLOBAL.CurrentWin;
            txttotalCredits.text = "" + GLOBAL.totalCredit;            
        }
    }
    IEnumerator IncreaseCredit()
    {
        yield return new WaitForSeconds(0.05f);
        // The counter rises by one fiftieth of the win every 0.05 s, so it takes about 2.5 s. The
        // credit already holds the win; its label shows it once the counter reaches the total.
        txtTotalWin.text = "" + (scoreToDisplay += (GLOBAL.CurrentWin / 50));
        if (scoreToDisplay < GLOBAL.CurrentWin )
        {           
            StartCoroutine(IncreaseCredit());
        }
        else
        {
            txtTotalWin.text = "" + GLOBAL.CurrentWin;
            txttotalCredits.text = "" + GLOBAL.totalCredit;
            // The credit goes to the leaderboard only on iPhone with a signed-in player.
            if (Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser.authenticated)
            {                
                ReportScore(GLOBAL.totalCredit, "com.slot.credit");
            }
        }
    }

    void DisplayPopUp()
    {
        // Example: a bet of 10 and a win of 1200 give 120, which shows popups[3]; 30 or less shows
        // none yet still marks the popup as done.
        int Multiplier = (int)GLOBAL.CurrentWin / GLOBAL.selectedbet;
        if (Multiplier > 200)
        {
            SoundManager.instance.PlayPopupSound(2);
            StartCoroutine(PlayPopUpAnimation(popups[2]));
        }

        else if (Multiplier > 100)
        {
            SoundManager.instance.PlayPopupSound(3);
            StartCoroutine(PlayPopUpAnimation(popups[3]));
        }

        else if (Multiplier > 50)
        {
            SoundManager.instance.PlayPopupSound(4);
            StartCoroutine(PlayPopUpAnimation(popups[4]));
        }

        else if (Multiplier > 30)
        {
            SoundManager.instance.PlayPopupSound(5);
            StartCoroutine(PlayPopUpAnimation(popups[5]));
        }
        isPopupDisplayed = true;
    }
    /// <summary>
    /// Disables the spinning button and all other menu header until job is done.
    /// </summary>
    void disableSpinBtn()
    {
        SpinBtn.collider.enabled = false;
        // Dims the buttons to 0.6 alpha with their colliders off; clearing IsGameSceneactive also
        // blocks the back key.
        SpinBtn.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.6f);

        IsGameSceneactive = false;
        
        foreach (GameObject obj in MenuController.Instance.menuButtons)
        {
            obj.collider.enabled = false;
            obj.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.6f);
        }
    }
    /// <summary>
    /// Enables the spinning btn and other header when job is done.
    /// </summary>
    void enableSpinBtn()
    {
        if (GLOBAL.CurrentWin > 0 && !isDoubleUpActivated)
        {
            DoubleUpBtn.SetActive(true);
        }
        txtFreeSpin.text = "";
        SpinBtn.collider.enabled = true;
        SpinBtn.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1f);

        IsGameSceneactive = true;
        
        foreach (GameObject obj in MenuController.Instance.menuButtons)
        {
            obj.collider.enabled = true;
            obj.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        }
        // A full progress bar pays out each time the button comes back.
        ProgressBar.instance.CheckForFilledProgressBar();
    }
    /// <summary>
    /// Displays the bonus game play of the selected theme.
    /// </summary>
    void displayGamePlay()
    {
        SoundManager.instance.PlayBonusGamePlaySound();
        IsGameSceneactive = false;
        // Themes are numbered from 1, so the bonus game list is indexed by theme minus one.
        GamePlays[GLOBAL.selectedTheme - 1].SetActive(true);
    }
    /// <summary>
    /// Display an InApp Panel
    /// </summary>
    void displayInappPanel()
    {
        IsGameSceneactive = false;
        InAppManager.Instance.gameObject.SetActive(true);
    }
    /// <summary>
    /// Shows the Instruction.
    /// </summary>
    public void OnInstruction()
    {
        SoundManager.instance.PlayButtonClickSound();
        IsGameSceneactive = false;
        instructionPanel.SetActive(true);
        SoundManager.instance.PlayInstructionSceneSound();
        // An interstitial is requested each time the instructions open.
        Chartboost.showInterstitial(CBLocation.Default);
    }

    static void ReportScore(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        // Only the callback's success flag is logged.
        Social.ReportScore(score, leaderboardID, success =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }
}
