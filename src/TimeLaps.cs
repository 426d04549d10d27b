/*
 * Runs a timed goalkeeper round: a 3-2-1-go intro, then a 60-second countdown that ends on a
 * game-over screen. Update reads goal results from the static VariableManager flags each frame. A
 * save adds a growing time bonus and starts a score bonus that FixedUpdate counts up, while a
 * conceded goal resets both streak multipliers. The ball's top speed rises with the number of
 * saves. Pause, resume, menu, restart and ad buttons call the public methods, and a finished
 * rewarded video reloads the scene and raises the stored level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TimeLaps : MonoBehaviour
{
  

    public GameObject[] lvlfailobj;
    /// <summary>
    /// save is indexed by a random 0 to 3 and fail by 0 to 1, so they need at least four and two
    /// entries; TimePlusSprite needs three, one per time multiplier step.
    /// </summary>
    public GameObject[] save, fail, TimePlusSprite, ScorePlusSprite, DropSprites;
    /// <summary>
    /// Static, so it outlives scene loads; Start puts it back to 60 seconds, Update counts it down
    /// and TimePlus adds to it.
    /// </summary>
    public static float time_count = 60;
    private int LevelNumber, Score, HScore;
    public GameObject cam1, startanim, pausepopup, timeandpause, GameOverPopup;
    public GameObject BallsavedText, Time_text;
    public GameObject three, two, one, go;
    public GameObject Controlles, FootballObjs, popup, Gkeeper, Gkeeper2;
    public GameObject soundlogic;
    public GameObject Buttonsound;
    public GameObject HScore_Text, Score_Text, BallsavedText2,HScore_Text2, Score_Text2, BallObj, DropDown;
    public GameObject newhighest;
    public Animation kick;
    /// <summary>
    /// Needs at least four textures, since Start picks an index from 0 to 3.
    /// </summary>
    public Texture[] Gtextures;

    /// <summary>
    /// once lets the time-up branch in Update run a single time per round; StartEffect re-arms it.
    /// </summary>
    private bool once = true, once1 = true;
    private int scorea, scoreb;
    private int TimeBoastcount;
    /// <summary>
    /// Score bonus step, from 1 to 5: each save in a row adds 10 times this, and a conceded goal
    /// drops it back to 1.
    /// </summary>
    private int scoremutiplier = 1;
    /// <summary>
    /// Time bonus step, from 1 to 3, giving 2, 4, then 6 extra seconds per save.
    /// </summary>
    private int timemultiplier = 1;
    private int saveIndex, failIndex;
    private bool Starttime;
    /// <summary>
    /// The countdown runs only while this is true: it is set at the end of the intro and cleared by
    /// TimeOver.
    /// </summary>
    private bool timecheck;
    /// <summary>
    /// Addscore and doonce drive the score tally in FixedUpdate: ScorePlus sets both, the first
    /// fixed step fixes the target and clears doonce, and Addscore clears once the target is
    /// reached.
    /// </summary>
    private bool Addscore;
    private bool doonce = true;
    private int counter = 1;
    /// <summary>
    /// Duration of the first fail-panel slide in TimeOver; each later panel takes 0.3 s longer.
    /// </summary>
    private float t = 0.5f;
    // Use this for initialization
    void Start()
    {
        // timeScale and the listener pause are global, so this undoes any pause carried over from
        // the previous scene.
        Time.timeScale = 1;
        AudioListener.pause = false;
        time_count = 60;
        VariableManager.goaldone = false;
        VariableManager.goalmiss = false;
        VariableManager.goalstopped = 0;
        VariableManager.showscore = false;
        VariableManager.score = 0;
        StartCoroutine(StartEffect());
        kick["kick"].speed = 0.5f;
        
        // The integer overload of Range excludes its upper bound, so this gives 0 to 3. Both
        // keepers get the same texture, the first one on its third material slot.
        int textureIndex = UnityEngine.Random.Range(0, 4);
        Gkeeper.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = Gtextures[textureIndex];
        Gkeeper2.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Gtextures[textureIndex];
        FGAdManager.instance.HideBanner();
    }
    /// <summary>
    /// Each digit pops in over 0.5 s and stays for 1 s, so play starts about four seconds after
    /// Start. Only then are the camera, controls and countdown enabled.
    /// </summary>
    IEnumerator StartEffect()
    {
        yield return new WaitForSeconds(0f);
        three.GetComponent<AudioSource>().Play();
        iTween.ScaleTo(three, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
        yield return new WaitForSeconds(1.0f);
        three.SetActive(false);
        two.GetComponent<AudioSource>().Play();
        iTween.ScaleTo(two, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
        yield return new WaitForSeconds(1.0f);
        two.SetActive(false);
        one.GetComponent<AudioSource>().Play();
        iTween.ScaleTo(one, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
        yield return new WaitForSeconds(1.0f);
        one.SetActive(false);
        go.GetComponent<AudioSource>().Play();
        iTween.ScaleTo(go, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
        yield return new WaitForSeconds(1.0f);
        go.SetActive(false);
        startanim.SetActive(false);
        cam1.GetComponent<Camera>().enabled = true;
        
        Controlles.SetActive(true);
        timeandpause.SetActive(true);
        soundlogic.SetActive(true);
        once = true;
        timecheck = true;
    }
    // Update is called once per frame
    void Update() {
        if (timecheck)
        {
            if (time_count > 0)
            {
                time_count -= Time.deltaTime;
                // ToString("00") rounds, so 59.6 seconds shows as 60.
                Time_text.GetComponent<Text>().text = time_count.ToString("00");
            }
            else if(once)
                {
                time_count = 0;
                // A level already marked complete skips the game-over screen, but the branch is
                // still used up.
                if (!VariableManager.levelcomplete)
                {
                    print("Timeover");
                    TimeOver();
                    VariableManager.levelfail = true;
                }
                once = false;
                }
        }
        // Reread every frame so that TimeOver compares the latest score with the stored best.
        HScore = PlayerPrefs.GetInt("hscore");
        Score = (int)VariableManager.score;
        BallsavedText.GetComponent<Text>().text = VariableManager.goalstopped.ToString("0");
        // "000" pads to three digits, so 7 shows as 007.
        Score_Text.GetComponent<Text>().text = Score.ToString("000");
        HScore_Text.GetComponent<Text>().text = HScore.ToString("000");
        BallsavedText2.GetComponent<Text>().text = VariableManager.goalstopped.ToString("0");
        HScore_Text2.GetComponent<Text>().text = HScore.ToString("000");

        #region GOALMISS
        // VariableManager.doonce lets each goal result be handled once, and a save wins if both
        // flags are set. TurnOffGoalEffect clears the flags a second later.
        if(VariableManager.goalmiss && VariableManager.doonce)
        {
            saveIndex = UnityEngine.Random.Range(0, 4);
            iTween.MoveTo(DropDown, iTween.Hash("x", 53, "y", -30, "z", 0, "islocal", true, "time", 0.3f, "easeType", iTween.EaseType.easeInOutBack));
            iTween.ScaleTo(save[saveIndex], iTween.Hash("x", 0.6, "y", 0.6, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.linear));
            Invoke("TurnOffGoalEffect", 1);
            print("goal miss");
            ScorePlus();
            TimePlus();
            VariableManager.doonce = false;
        }
        else if(VariableManager.goaldone && VariableManager.doonce)
        {
            failIndex = UnityEngine.Random.Range(0, 2);
            iTween.MoveTo(DropDown, iTween.Hash("x", 53, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
            iTween.ScaleTo(fail[failIndex], iTween.Hash("x", 0.6, "y", 0.6, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.linear));
            Invoke("TurnOffGoalEffect", 1);
            print("goal done");
            VariableManager.doonce = false;

            // Conceding breaks the streak: both multipliers restart at 1 and any visible score
            // bonus sprite is collapsed.
            scoremutiplier = 1;
            timemultiplier = 1;

            for (int g = 0; g < ScorePlusSprite.Length; g++)
            {
                iTween.ScaleTo(ScorePlusSprite[g], iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.easeInBack));
                iTween.MoveTo(ScorePlusSprite[g], iTween.Hash("x", -15, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
            }
        }
        #endregion
        DifficultyIncrease(); 
    }
    void FixedUpdate()
    {
        if(Addscore)
        {
            scorea = (int)VariableManager.score;
            if(doonce)
            {
                // The target is fixed once per bonus: a score of 120 with multiplier 3 gives 150.
                // The multiplier then advances for the next save.
                scoreb = (int)VariableManager.score + (10*scoremutiplier);
                doonce = false;
                if (scoremutiplier < 5)
                {
                    scoremutiplier++;
                }
            }
            if(scorea<scoreb)
            {
                // Counts up at 45 points per second of fixed time, so a 30-point bonus takes about
                // two thirds of a second; the float score can end slightly past the target.
                VariableManager.score = VariableManager.score+Time.deltaTime*45;
                print("score up");
            }
            else
            {
                Addscore = false;
            }

        }
    }

    /// <summary>
    /// Shows the bonus for the current streak; FixedUpdate adds it and then advances the
    /// multiplier, capped at 5. DropSprites and ScorePlusSprite need at least five entries.
    /// </summary>
    void ScorePlus()
    {
        for (int g = 0; g < DropSprites.Length; g++)
        {
            DropSprites[g].SetActive(false);
        }
        // The multiplier is 1-based, so multiplier 1 shows entry 0.
        DropSprites[scoremutiplier-1].SetActive(true);
        iTween.ScaleTo(ScorePlusSprite[scoremutiplier-1], iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.MoveTo(ScorePlusSprite[scoremutiplier-1], iTween.Hash("x", -15, "y", 32, "z", 0, "islocal", true, "time", 1, "easeType", iTween.EaseType.easeInBack));
        
        Addscore = true;
        
        doonce = true;
    }

    void TimePlus()
    {
        // The sprite and the bonus use the multiplier before it is raised: the third save in a row
        // shows entry 2 and adds 6 seconds.
        iTween.ScaleTo(TimePlusSprite[timemultiplier-1], iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(TimePlusSprite[timemultiplier-1], iTween.Hash("x", -15, "y", 32, "z", 0, "islocal", true, "time", 1, "easeType", iTween.EaseType.linear));
        Invoke("TurnOffGoalEffect", 1);

        time_count += 2 * timemultiplier;
        if (timemultiplier < 3)
        {
            timemultiplier++;
        }
    }
    
    /// <summary>
    /// The checks run in rising order and each later match overwrites the earlier one, so 12 saves
    /// set 25 and then 35, ending at 35. With 5 or fewer saves the speed is left unchanged.
    /// </summary>
    void DifficultyIncrease()
    {
        if(VariableManager.goalstopped>5)
        {
            BallObj.GetComponent<ShootAI>()._speedMax = 25;
        }
        if (VariableManager.goalstopped > 10)
        {
            BallObj.GetComponent<ShootAI>()._speedMax = 35;
        }
        if (VariableManager.goalstopped > 15)
        {
            BallObj.GetComponent<ShootAI>()._speedMax = 40;
        }
        if (VariableManager.goalstopped > 20)
        {
            BallObj.GetComponent<ShootAI>()._speedMax = 45;
        }
    }


    /// <summary>
    /// Snaps every result banner and bonus sprite back to zero scale at its start position, then
    /// clears the goal flags to end the current result event.
    /// </summary>
    void TurnOffGoalEffect()
    {
        for (int g = 0; g < save.Length; g++)
        {
            iTween.ScaleTo(save[g], iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
        }
        for (int g = 0; g < fail.Length; g++)
        {
            iTween.ScaleTo(fail[g], iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
        }
        for (int g = 0; g < TimePlusSprite.Length; g++)
        {
            iTween.ScaleTo(TimePlusSprite[g], iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(TimePlusSprite[g], iTween.Hash("x", -15, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
        }
        for (int g = 0; g < ScorePlusSprite.Length; g++)
        {
            iTween.ScaleTo(ScorePlusSprite[g], iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(ScorePlusSprite[g], iTween.Hash("x", -15, "y", 0, "z", 0, "islocal", true, "time", 0, "easeType", iTween.EaseType.linear));
        }
        VariableManager.goalmiss = false;
        VariableManager.goaldone = false;
    }

    public void MoreGames()
    {
        FGAdManager.instance.MoreGames();
    }
    /// <summary>
    /// A timeScale of 0.001 instead of 0 keeps scaled time almost still, so the countdown nearly
    /// stops; audio is paused globally.
    /// </summary>
    public void Pause()
    {
        timeandpause.SetActive(false);
        pausepopup.SetActive(true);
        AudioListener.pause = true;
        Time.timeScale = 0.001f;
        FGAdManager.instance.ShowBanner();
        FGAdManager.instance.ShowInterstatial();

    }
    public void Resume()
    {
        Time.timeScale = 1;
        timeandpause.SetActive(true);
        AudioListener.pause = false;
        pausepopup.SetActive(false);
        FGAdManager.instance.HideBanner();

    }

    /// <summary>
    /// Ends the round: it hides the HUD and controls and stops the countdown. It saves Score as the
    /// new best if it beats HScore, both as last read in Update.
    /// </summary>
    public void TimeOver()
    {
        timeandpause.SetActive(false);
        GameOverPopup.SetActive(true);
        FootballObjs.SetActive(false);
        for (int i = 0; i < lvlfailobj.Length; i++)
        {
            // Slide durations grow by 0.3 s per panel, so three panels take 0.5, 0.8 and 1.1 s.
            // Because t is a field, a later call continues from where the last one stopped.
            iTween.MoveTo(lvlfailobj[i], iTween.Hash("x", 218, "islocal", true, "time", t, "easeType", iTween.EaseType.easeInBack));
            t = t + 0.3f;
        }
        if (HScore < Score)
        {
            PlayerPrefs.SetInt("hscore", Score);
            newhighest.SetActive(true);
        }
        timecheck = false;
        Controlles.SetActive(false);
        VariableManager.showscore = true;
        FGAdManager.instance.ShowInterstatial();
       
    }
    
    public void Menu()
    {
        Application.LoadLevel(1);
    }
    public void Restart()
    {
        Application.LoadLevel(4);
    }
    public void RateUs()
    {
        FGAdManager.instance.RateUs();
    }
    public void Sound()
    {
        Buttonsound.GetComponent<AudioSource>().Play();
    }

    public void ShowRewardedAd()
    {
        // When the placement is not ready, a notice shows for one second instead.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
        }
        else
        {
            popup.SetActive(true);
            Invoke("active_false", 1);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        // Only a finished video grants the reward; skipped or failed views do nothing.
        switch (result)
        {
            case ShowResult.Finished:

                unlock_Level();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    void active_false()
    {
        popup.SetActive(false);

    }
    /// <summary>
    /// Reloads the same build index as Restart and raises the stored level by one. A missing key
    /// reads as 0, so it becomes 1.
    /// </summary>
    void unlock_Level()
    {
        Application.LoadLevel(4);
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
    }
}
