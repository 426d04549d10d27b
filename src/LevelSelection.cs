/*
 * Start reads the unlock keys for level and versus mode and enables that many buttons in each
 * grid. It also puts the rewarded-video button on the first locked button and scrolls the grid
 * towards the newest unlocked row. The mode methods set VariableManager.LevelMode, which the
 * keeper scene reads in Awake, and slide the buttons in. Play saves the chosen 1-based level under
 * "level" and loads scene 3 asynchronously while Update fills the loading bar. A finished rewarded
 * video plays the next locked level of the mode chosen when the ad was requested and saves it as
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Menu for the level, versus and time modes; it unlocks buttons from saved progress and loads the
/// keeper round.
/// </summary>
public class LevelSelection : MonoBehaviour {

	public GameObject[] level;
	public GameObject[] locks;
	public GameObject[] level2;
	public GameObject[] locks2;
	public GameObject loadingfill;
	public GameObject loadingpanel;
	public GameObject levelselection;
	public GameObject Buttonsound;
	public GameObject modeSelection;
	public GameObject videobtn;
	public GameObject popup;
	public GameObject container;
	public GameObject CSelection;
	public GameObject vsSelection;
	public GameObject videobtn2;
	private int levelunlock;
	private int levelunlock2;
	private AsyncOperation asyncop;
	private bool isLoading;
	/// <summary>
	/// Start time of the next button slide; each mode method resets it.
	/// </summary>
	private float t=0.2f;
	/// <summary>
	/// Kept from ShowRewardedAd so that the later ad callback knows which mode's unlock to raise.
	/// </summary>
	private int rewardMode=1;

	void Start () {
		Time.timeScale=1f;
		AudioListener.pause=false;
		levelunlock = PlayerPrefs.GetInt ("levelunlock", 1);
		levelunlock2 = PlayerPrefs.GetInt ("levelunlock2", 1);



		// Buttons are 0-based, so levelunlock 3 enables indices 0 to 2. The arrays need at least
		// levelunlock entries.
		for (int i = 0; i<levelunlock; i++) {
			locks [i].SetActive (false);
			level [i].GetComponent<Button> ().enabled = true;
		}

		for (int i = 0; i<levelunlock2; i++) {
			locks2 [i].SetActive (false);
			level2 [i].GetComponent<Button> ().enabled = true;
		}

		// Index levelunlock2 is the first locked button, so with 3 unlocked the video button sits
		// on the fourth. With all 16 open it is hidden.
		if (levelunlock2 < 16) {
			videobtn2.transform.SetParent (level2 [levelunlock2].transform);
			videobtn2.transform.localPosition = new Vector3 (0, 0, 0);
		} else {
			videobtn2.SetActive (false);
		}

		if (levelunlock < 20) {
			videobtn.transform.SetParent (level [levelunlock].transform);
			videobtn.transform.localPosition = new Vector3 (0, 0, 0);
		}
		else{
			videobtn.SetActive (false);
		}



		// Container position adjustments for completed levels

		if (levelunlock > 5) {
			container.transform.localPosition = new Vector3 (19, -180, 0);

		}
		if (levelunlock > 10) {
			container.transform.localPosition = new Vector3 (19, 170, 0);

		}
		if (levelunlock > 15) {
			container.transform.localPosition = new Vector3 (19, 530, 0);

		}




		FGAdManager.instance.ShowBanner ();
	}
	

	void Update () {
		if (isLoading) {
			// Fills the bar from the load's progress and snaps it to full once the load is done.
			if (asyncop.isDone) {
				loadingfill.GetComponent<Image> ().fillAmount = 1;
			} else {
				loadingfill.GetComponent<Image> ().fillAmount = asyncop.progress;
			}
		}
	}

	public void Play(int a){
		Buttonsound.GetComponent<AudioSource> ().Play ();
		// The keeper scene's Awake reads this key. Scene 3 starts loading at once, and the
		// interstitial is requested while it loads.
		PlayerPrefs.SetInt ("level", a);

		asyncop = Application.LoadLevelAsync(3);
		loadingpanel.SetActive (true);
		levelselection.SetActive (false);
		isLoading = true;
		print (a);

		FGAdManager.instance.ShowInterstatial ();
	}

	public void LevelsMode(){

		// Each button starts its slide 0.1 s after the previous one, so the first starts at 0.1 s
		// and the fifth at 0.5 s.
		t= 0.1f;
		modeSelection.SetActive (false);
		levelselection.SetActive (true);

		// Container position adjustments for completed levels

		if (levelunlock > 5) {
			container.transform.localPosition = new Vector3 (19, -180, 0);

		}
		if (levelunlock > 10) {
			container.transform.localPosition = new Vector3 (19, 170, 0);

		}
		if (levelunlock > 15) {
			container.transform.localPosition = new Vector3 (19, 530, 0);

		}


		for(int i=0; i<level.Length; i++) {
			iTween.MoveTo(level[i], iTween.Hash("x", 0, "islocal", true,"time",t,"easeType",iTween.EaseType.easeInBack));

			t= t+.1f;  
		}
		VariableManager.LevelMode = 1;
	}


	public void VsMode(){

		t= 0.1f;
		modeSelection.SetActive (false);
		vsSelection.SetActive (true);

		for(int i=0; i<level2.Length; i++) {
			iTween.MoveTo(level2[i], iTween.Hash("x", 0, "islocal", true,"time",t,"easeType",iTween.EaseType.easeInBack));

			t= t+.1f;  
		}
		VariableManager.LevelMode = 2;
	}



	public void TimeMode(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
		// Time mode loads scene 4 with the same loading bar and sets no level key here.
		asyncop = Application.LoadLevelAsync(4);
		loadingpanel.SetActive (true);
		modeSelection.SetActive (false);
		isLoading = true;

	}
	public void Backtomoods(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
		// Buttons jump to local x 373 at once so the next mode method can slide them back to 0.
		// The delay method hides both grids 0.1 s later.
		for(int i=0; i<level.Length; i++) {
			iTween.MoveTo(level[i], iTween.Hash("x", 373, "islocal", true,"time",0,"easeType",iTween.EaseType.linear));
		} 
		modeSelection.SetActive (true);
		Invoke ("delay", 0.1f);
	}

	public void Backtomoods2(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
		for(int i=0; i<level2.Length; i++) {
			iTween.MoveTo(level2[i], iTween.Hash("x", 373, "islocal", true,"time",0,"easeType",iTween.EaseType.linear));
		} 
		modeSelection.SetActive (true);
		Invoke ("delay", 0.1f);
	}

	void delay(){
		levelselection.SetActive (false);
		vsSelection.SetActive (false);
	}
	public void Back(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
		CSelection.SetActive (true);
		modeSelection.SetActive (false);
		FGAdManager.instance.ShowUnityAD ();
	}
	public void Sound(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
	}


	public void ShowRewardedAd(int a)
	{
		rewardMode = a;
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo", new ShowOptions {resultCallback = HandleShowResult});
		}
		else
		{
			popup.SetActive (true);
			Invoke ("active_false", 1f);

		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			unlock_Level ();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
	void active_false()
	{
		popup.SetActive (false);
	}
	/// <summary>
	/// rewardMode 1 is level mode and 2 is versus. The next level is played and its unlock saved
	/// together.
	/// </summary>
	void unlock_Level(){
		if (rewardMode == 1) {
			// Play uses levelunlock as read in Start, so with levelunlock 4, level 5 is loaded and
			// 5 is stored.
			Play (levelunlock + 1);
			PlayerPrefs.SetInt ("levelunlock", levelunlock + 1);
		}
		if (rewardMode == 2) {
			Play (levelunlock2 + 1);
			PlayerPrefs.SetInt ("levelunlock2", levelunlock2 + 1);

		}
	}
}
