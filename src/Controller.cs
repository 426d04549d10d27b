/*
 * Runs one match scene: it fills in team names and flags, reveals the play button after an intro,
 * and drives the pause, camera, grass and sprint controls. The match outcome arrives through
 * static flags on VariableManager, which Awake clears and Update polls. The first flag seen opens
 * its popup, saves progress on a win and asks FGAdManager for an interstitial. Sprint state is
 * shared back through VariableManager.Sprint. The level number and the highest unlocked level are
 * read from PlayerPrefs in Start and written on a win and on next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{

    public Sprite[] CNames;
    public Sprite[] Cflags;
    public Sprite[] grassimages;
    public GameObject ControlCanvas;
    public GameObject PausePopup;
    public GameObject TimeAndPause;
    public GameObject Cam;
    public GameObject Sprintfill;
    public GameObject CName, CFlag, CName2, CFlag2, CName3, CFlag3, CName4, CFlag4;
    public GameObject StartAnimation;
    public GameObject GameCam;
    public GameObject Playbtn;
    public GameObject Buttonsound;
    public ScorerTimeHUD TimeObj;
    public GameObject YOUWINPOPUP;
    public GameObject YOULOSEPOPUP;
    public GameObject MATCHTIEPOPUP;
    public GameObject GrassObj;
    public GameObject GrassImage;
    public GameObject StartAnim1;
    public GameObject StartAnim2;
    /// <summary>
    /// Both are 1-based and read from PlayerPrefs in Start.
    /// </summary>
    int LevelNumber, levelunlock;
    public Texture[] grasstextures;
    int grassIndex;
    private float time_count = 60f;
    /// <summary>
    /// Latches after the first result, so only one outcome popup can open per scene even if another
    /// flag is set later.
    /// </summary>
    private bool once = true;
    bool Sprintbool;
    /// <summary>
    /// Sprint meter running from about 0 to 1, also used directly as the UI fill amount.
    /// </summary>
    float SprintValue = 1f;
    int camcount = 1;

    // Use this for initialization
    void Awake()
    {
        // Clears results left by a previous match, since static flags outlive the scene.
        VariableManager.youwin = false;
        VariableManager.youloose = false;
        VariableManager.matchtie = false;
        // ChangeCamera multiplies its x offsets by this value.
        VariableManager.HalfTime = 1;
    }
    void Start()
    {
        // Undoes the slowed time and paused audio that Pause may have left behind when the scene
        // was reloaded.
        Time.timeScale = 1;
        AudioListener.pause = false;
        LevelNumber = PlayerPrefs.GetInt("level3", 1);
        levelunlock = PlayerPrefs.GetInt("levelunlock3", 1);
        // Stored values are 1-based, so CountrySelected 3 picks index 2; the player's team goes to
        // the 2 and 3 slots, and the level's opponent goes to the plain and 4 slots.
        CName2.GetComponent<Image>().sprite = CNames[VariableManager.CountrySelected - 1];
        CFlag2.GetComponent<Image>().sprite = Cflags[VariableManager.CountrySelected - 1];
        CName.GetComponent<Image>().sprite = CNames[LevelNumber - 1];
        CFlag.GetComponent<Image>().sprite = Cflags[LevelNumber - 1];
        CName3.GetComponent<Image>().sprite = CNames[VariableManager.CountrySelected - 1];
        CFlag3.GetComponent<Image>().sprite = Cflags[VariableManager.CountrySelected - 1];
        CName4.GetComponent<Image>().sprite = CNames[LevelNumber - 1];
        CFlag4.GetComponent<Image>().sprite = Cflags[LevelNumber - 1];
        // After 5 s the second intro animation and the play button appear.
        Invoke("GameStart", 5);


    }


    void GameStart()
    {
        StartAnim1.SetActive(false);
        StartAnim2.SetActive(true);
        Playbtn.SetActive(true);
    }


    /// <summary>
    /// c == 1 steps forward and any other value steps back. The index wraps within 0..4, so
    /// grassIndex = 4 forward gives 0, and both texture arrays need at least five entries.
    /// </summary>
    public void GrassChange(int c)
    {
        if (c == 1)
        {
            if (grassIndex < 4)
            {
                grassIndex++;
            }
            else { grassIndex = 0; }
        }
        else
        {
            if (grassIndex > 0)
            {
                grassIndex--;
            }
            else { grassIndex = 4; }
        }


        GrassObj.GetComponent<MeshRenderer>().material.mainTexture = grasstextures[grassIndex];
        GrassImage.GetComponent<Image>().sprite = grassimages[grassIndex];
    }



    // Update is called once per frame
    void Update()
    {
        if (VariableManager.youwin && once)
        {
            YOUWIN();
            once = false;
        }
        if (VariableManager.youloose && once)
        {
            YOULOSE();
            once = false;
        }
        if (VariableManager.matchtie && once)
        {
            MATCHTIE();
            once = false;
        }
        // Holding O sprints from the keyboard; releasing it stops the sprint.
        if (Input.GetKeyDown(KeyCode.O))
        {
            Sprint();
        }
        if (Input.GetKeyUp(KeyCode.O))
        {

            SprintOff();
        }
        // The meter drains at 0.1 per second, so a full meter lasts about 10 s, and refills at
        // 0.02 per second, so an empty one takes about 50 s. An empty meter ends the sprint.
        if (Sprintbool)
        {
            if (SprintValue > 0)
            {
                SprintValue -= Time.deltaTime * 0.1f;
            }
            else
            {
                SprintOff();
            }
        }
        else
        {
            if (SprintValue < 1)
                SprintValue += Time.deltaTime * 0.02f;
        }
        Sprintfill.GetComponent<Image>().fillAmount = SprintValue;
    }

    public void Play()
    {
        ButtonSound();
        // Switches from the intro view to the game camera and controls, and hides the banner
        // during play.
        GameCam.GetComponent<Camera>().enabled = true;
        StartAnimation.SetActive(false);
        ControlCanvas.SetActive(true);
        TimeAndPause.SetActive(true);
        Playbtn.SetActive(false);
        FGAdManager.instance.HideBanner();
    }
    public void Sprint()
    {
        // An empty meter refuses to start a sprint; Update ends a sprint that drains to zero.
        if (SprintValue > 0)
        {
            Sprintbool = true;
            VariableManager.Sprint = true;
        }
    }

    public void SprintOff()
    {
        Sprintbool = false;
        VariableManager.Sprint = false;
    }

    public void ChangeCamera()
    {
        ButtonSound();
        if (camcount == 1)
        {
            // Cycles through three offsets, 1 to 2 to 3 and back; with HalfTime 1 the first press
            // moves the camera to (-15, 10, 0).
            Cam.GetComponent<Camera_Script>().targetOffsetPos = new Vector3(-15 * VariableManager.HalfTime, 10, 0);
            camcount = 2;
        }
        else if (camcount == 2)
        {
            Cam.GetComponent<Camera_Script>().targetOffsetPos = new Vector3(-10 * VariableManager.HalfTime, 5, 0);
            camcount = 3;
        }
        else if (camcount == 3)
        {
            Cam.GetComponent<Camera_Script>().targetOffsetPos = new Vector3(-20 * VariableManager.HalfTime, 15, 0);
            camcount = 1;
        }


    }

    public void MoreGames()
    {
        FGAdManager.instance.MoreGames();
    }
    public void Pause()
    {
        ButtonSound();
        AudioListener.pause = true;
        ControlCanvas.SetActive(false);
        PausePopup.SetActive(true);
        // A tiny scale rather than 0 keeps time from stopping fully while the pause popup is up.
        Time.timeScale = 0.0001f;
        TimeAndPause.SetActive(false);
        FGAdManager.instance.ShowInterstatial();

    }

    public void Resume()
    {
        ButtonSound();
        Time.timeScale = 1f;
        ControlCanvas.SetActive(true);
        PausePopup.SetActive(false);
        TimeAndPause.SetActive(true);
        AudioListener.pause = false;

    }

    void YOULOSE()
    {
        TimeAndPause.SetActive(false);
        YOULOSEPOPUP.SetActive(true);
        StartAnimation.SetActive(true);
        ControlCanvas.SetActive(false);
        GameCam.GetComponent<Camera>().enabled = false;
        FGAdManager.instance.ShowInterstatial();
        VariableManager.youloose = false;
    }
    void YOUWIN()
    {
        TimeAndPause.SetActive(false);
        YOUWINPOPUP.SetActive(true);
        StartAnimation.SetActive(true);
        ControlCanvas.SetActive(false);
        GameCam.GetComponent<Camera>().enabled = false;
        if (!VariableManager.QuickPlay)
        {
            // Only winning the highest unlocked level raises the unlock: with level 3 and unlock 3
            // it becomes 4, while replaying level 2 leaves it unchanged; quick play never unlocks.
            if (LevelNumber == levelunlock)
            {
                PlayerPrefs.SetInt("levelunlock3", levelunlock + 1);
            }
        }
        FGAdManager.instance.ShowInterstatial();
        VariableManager.youwin = false;
    }
    void MATCHTIE()
    {
        TimeAndPause.SetActive(false);
        MATCHTIEPOPUP.SetActive(true);
        StartAnimation.SetActive(true);
        ControlCanvas.SetActive(false);
        GameCam.GetComponent<Camera>().enabled = false;
        FGAdManager.instance.ShowInterstatial();
        VariableManager.matchtie = false;
    }

    public void NextLevel()
    {
        // Scene 5 is loaded for the next match, with level3 advanced by one for the next Start to
        // read.
        Application.LoadLevel(5);
        // GetInt here has no default, so a missing key yields 0 and the stored level becomes 1.
        PlayerPrefs.SetInt("level3", PlayerPrefs.GetInt("level3") + 1);
    }

    public void Menu()
    {
        Application.LoadLevel(2);
        // Menu and Restart also try a Unity Ads video, which FGAdManager shows only when it is
        // ready.
        FGAdManager.instance.ShowUnityAD();
    }

    public void Restart()
    {
        Application.LoadLevel(5);
        FGAdManager.instance.ShowUnityAD();
    }

    public void RateUs()
    {
        FGAdManager.instance.RateUs();
    }
    public void ButtonSound()
    {
        Buttonsound.GetComponent<AudioSource>().Play();
    }
}
