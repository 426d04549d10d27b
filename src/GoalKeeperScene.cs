/*
 * Runs one goalkeeper round. Awake reads the saved level and unlock progress and starts the intro
 * for level mode (LevelMode 1) or versus mode (2). Start clears the shared goal flags and sets the
 * ball count and save target for the level, and the intro coroutine then switches on the camera,
 * controls and HUD. Update polls static VariableManager counters and flags that are set elsewhere,
 * shows a save or goal banner when one is flagged, and schedules LevelComplete or TimeOver once
 * the save target is met or the balls run out. The end popups, pause menu and rewarded ad update
 * saved progress in PlayerPrefs and then reload scene 3 or load scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GoalKeeperScene : MonoBehaviour {



	/// <summary>
	/// Panels that slide to local x 218 on the win popup. Each one starts later than the one
	/// before, using the shared t.
	/// </summary>
	public GameObject[]lvlcomplete;
	public GameObject[]lvlfailobj;
	/// <summary>
	/// Banners for a saved ball. Update picks one of the first four at random, so this array needs
	/// at least four entries.
	/// </summary>
	public GameObject[]save;
	/// <summary>
	/// Banners for a conceded goal. Update picks one of the first two at random.
	/// </summary>
	public GameObject[]fail;
	public GameObject cam1;
	public GameObject pausepopup;
	public GameObject timeandpause;
	public GameObject GameOverPopup;
	public GameObject LevelCompletePopup;
	public GameObject WelDone;
	public GameObject BallLeftText;
	public GameObject BallsavedText;
	public GameObject balltosavetext;
	public GameObject firepar;
	public GameObject three;
	public GameObject two;
	public GameObject one;
	public GameObject go;
	public GameObject Controlles;
	public GameObject FootballObjs;
	public GameObject popup;

	public GameObject Gkeeper;
	public GameObject Gkeeper2;
	public GameObject soundlogic;
	public GameObject Buttonsound;

	public GameObject StartAnim1;
	public GameObject StartAnim2;
	/// <summary>
	/// The 1-based level read from the "level" key. It selects the Levelsconditions branch and,
	/// minus one, indexes the AI flag and name sprites.
	/// </summary>
	private int LevelNumber;
	/// <summary>
	/// The number of saves needed to win. Update tests VariableManager.goalstopped for equality
	/// against it.
	/// </summary>
	private int ballstosave;
	private int levelunlock;
	private int levelunlock2;
	/// <summary>
	/// Lets Update schedule only one end-of-round call. It is cleared when LevelComplete or
	/// TimeOver is invoked and set again when either intro ends.
	/// </summary>
	private bool once=true;
	private bool once1=true;



	public Animation kick;
	public Texture[]Gtextures;

	public GameObject Ai_Flag;
	public GameObject My_Flag;
	public GameObject My_Name;
	public GameObject Ai_Name;
	public GameObject Ai_Flag2;
	public GameObject My_Flag2;
	public GameObject My_Name2;
	public GameObject Ai_Name2;
	public GameObject VSObj;
	public Sprite[]Ai_flagList;
	public Sprite[]My_flagList;
	public Sprite[]My_NameList;
	public Sprite[]Ai_NameList;

	private int TimeBoastcount;
	private int saveIndex;
	private int failIndex;
	public static float time_count=60;
	private bool Starttime;
	private bool timecheck;

	/// <summary>
	/// Start time in seconds of the next panel slide. Each panel adds 0.3, so three panels start at
	/// 0.5, 0.8 and 1.1.
	/// </summary>
	private float t=0.5f;


	void Awake()
	{
		// Both unlock keys default to 1, so with nothing saved only the first level of each mode
		// is open.
		LevelNumber=PlayerPrefs.GetInt ("level",1);
		levelunlock=PlayerPrefs.GetInt ("levelunlock",1);
		levelunlock2=PlayerPrefs.GetInt ("levelunlock2",1);
		if(VariableManager.LevelMode==1)
		{
			StartAnim1.SetActive (true);
			StartCoroutine (StartEffect());
		}
		else if(VariableManager.LevelMode==2)
		{
			StartAnim2.SetActive (true);
			VSObj.SetActive (true);
			StartCoroutine (StartEffect2());
			// The AI side is indexed by level and the player's side by the chosen country, both
			// 1-based. For level 3 and country 5 the sprites come from Ai_flagList[2] and
			// My_flagList[4], and the same sprites go to both sets of intro objects.
			Ai_Flag.GetComponent<Image>().sprite = Ai_flagList[LevelNumber-1];
			My_Flag.GetComponent<Image>().sprite = My_flagList[VariableManager.CountrySelected-1];
			My_Name.GetComponent<Image>().sprite = My_NameList[VariableManager.CountrySelected-1];
			Ai_Name.GetComponent<Image>().sprite = Ai_NameList[LevelNumber-1];
			My_Name.GetComponent<Image>().SetNativeSize();
			Ai_Name.GetComponent<Image>().SetNativeSize();
			Ai_Flag2.GetComponent<Image>().sprite = Ai_flagList[LevelNumber-1];
			My_Flag2.GetComponent<Image>().sprite = My_flagList[VariableManager.CountrySelected-1];
			My_Name2.GetComponent<Image>().sprite = My_NameList[VariableManager.CountrySelected-1];
			Ai_Name2.GetComponent<Image>().sprite = Ai_NameList[LevelNumber-1];
			My_Name2.GetComponent<Image>().SetNativeSize();
			Ai_Name2.GetComponent<Image>().SetNativeSize();
		}

	}

	void Start(){
		// Time.timeScale and AudioListener.pause are static and outlive a scene load. A round
		// loaded while paused would otherwise keep running at 0.001 with muted audio.
		Time.timeScale=1f;
		AudioListener.pause=false;
		// These static flags also survive scene loads, so they are cleared before the new round
		// starts counting.
		VariableManager.goaldone=false;
		VariableManager.goalmiss=false;
		VariableManager.goalstopped=0;
		kick["kick"].speed=0.5f;
		Levelsconditions ();
		// Random.Range with ints excludes the upper bound, so one of textures 0 to 3 is used on
		// both keeper models. Gtextures therefore needs four entries, and the first keeper's
		// renderer needs at least three materials.
		int textureIndex=Random.Range (0,4);
		Gkeeper.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture=Gtextures[textureIndex];
		Gkeeper2.GetComponent<SkinnedMeshRenderer>().material.mainTexture=Gtextures[textureIndex];

		FGAdManager.instance.HideBanner();
	}


	/// <summary>
	/// Four one-second steps: each plays the digit's sound, bounces it to full scale over 0.5 s,
	/// then hides it. After about four seconds play is switched on.
	/// </summary>
	IEnumerator StartEffect()
	{
		yield return new WaitForSeconds (0f);
		three.GetComponent<AudioSource>().Play ();
		iTween.ScaleTo (three, iTween.Hash ("x", 1, "y", 1, "z", 1, "islocal", true, "time", .5f, "easeType", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (1);
		three.SetActive (false);
		two.GetComponent<AudioSource>().Play ();
		iTween.ScaleTo (two, iTween.Hash ("x", 1, "y", 1, "z", 1, "islocal", true, "time", .5f, "easeType", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (1);
		two.SetActive (false);
		one.GetComponent<AudioSource>().Play ();
		iTween.ScaleTo (one, iTween.Hash ("x", 1, "y", 1, "z", 1, "islocal", true, "time", .5f, "easeType", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (1);
		one.SetActive (false);
		go.GetComponent<AudioSource>().Play ();
		iTween.ScaleTo (go, iTween.Hash ("x", 1, "y", 1, "z", 1, "islocal", true, "time", .5f, "easeType", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (1);
		go.SetActive (false);
		StartAnim1.SetActive (false);
		// The camera, controls, HUD and sound logic stay off until the countdown ends, so nothing
		// can be played during it.
		cam1.GetComponent<Camera> ().enabled = true;
		Controlles.SetActive (true);
		timeandpause.SetActive (true);
		soundlogic.SetActive (true);
		once = true;

	}
	/// <summary>
	/// The versus intro has no countdown. It waits the same four seconds before enabling play.
	/// </summary>
	IEnumerator StartEffect2()
	{
		yield return new WaitForSeconds (4f);
		go.SetActive (false);
		StartAnim2.SetActive (false);
		cam1.GetComponent<Camera> ().enabled = true;
		Controlles.SetActive (true);
		timeandpause.SetActive (true);
		soundlogic.SetActive (true);
		once = true;

	}




	/// <summary>
	/// Sets the ball count and save target for each level; for example, level 4 gives 8 balls and
	/// needs 5 saves. A level outside 1 to 20 matches no branch, leaving ballsLeft as it was and
	/// the target at 0.
	/// </summary>
	void Levelsconditions(){
		if (LevelNumber == 1) {
			VariableManager.ballsLeft = 10;
			ballstosave = 4;




		}
		else if (LevelNumber == 2) {
			VariableManager.ballsLeft = 9;
			ballstosave = 5;




		}
		else if (LevelNumber == 3) {
			VariableManager.ballsLeft = 5;
			ballstosave = 3;




		}
		else if (LevelNumber == 4) {
			VariableManager.ballsLeft = 8;
			ballstosave = 5;





		}
		else if (LevelNumber == 5) {
			VariableManager.ballsLeft = 10;
			ballstosave = 6;





		}
		else if (LevelNumber == 6) {
			VariableManager.ballsLeft = 12;
			ballstosave = 7;





		}
		else if (LevelNumber == 7) {
			VariableManager.ballsLeft = 13;
			ballstosave = 8;





		}
		else if (LevelNumber == 8) {
			VariableManager.ballsLeft = 15;
			ballstosave = 9;





		}
		else if (LevelNumber == 9) {
			VariableManager.ballsLeft = 15;
			ballstosave = 10;





		}
		else if (LevelNumber == 10) {
			VariableManager.ballsLeft = 15;
			ballstosave = 11;




		}
		else if (LevelNumber == 11) {
			VariableManager.ballsLeft = 8;
			ballstosave = 6;




		}
		else if (LevelNumber == 12) {
			VariableManager.ballsLeft = 15;
			ballstosave = 11;




		}
		else if (LevelNumber == 13) {
			VariableManager.ballsLeft = 16;
			ballstosave = 12;




		}
		else if (LevelNumber == 14) {
			VariableManager.ballsLeft = 17;
			ballstosave = 13;




		}
		else if (LevelNumber == 15) {
			VariableManager.ballsLeft = 18;
			ballstosave = 14;




		}
		else if (LevelNumber == 16) {
			VariableManager.ballsLeft = 19;
			ballstosave = 15;




		}
		else if (LevelNumber == 17) {
			VariableManager.ballsLeft = 20;
			ballstosave = 16;




		}
		else if (LevelNumber == 18) {
			VariableManager.ballsLeft = 20;
			ballstosave = 17;





		}
		else if (LevelNumber == 19) {
			VariableManager.ballsLeft = 20;
			ballstosave = 18;




		}
		else if (LevelNumber == 20) {
			VariableManager.ballsLeft = 20;
			ballstosave = 19;




		}
	}


	void Update () {


		// The win check comes first. If the last ball is also the deciding save, both conditions
		// hold and LevelComplete is chosen. Invoke delays the call by one second, and clearing
		// once stops later frames from scheduling it again.
		if(VariableManager.goalstopped == ballstosave && once){

			Invoke ("LevelComplete", 1);
			once = false;
		}

		else if(VariableManager.ballsLeft<1 && once){
			Invoke ("TimeOver", 1);
			once = false;
		}



		// ToString("0") prints the counts as whole numbers.
		BallLeftText.GetComponent<Text>().text= VariableManager.ballsLeft.ToString("0");
		BallsavedText.GetComponent<Text>().text= VariableManager.goalstopped.ToString("0");
		balltosavetext.GetComponent<Text>().text= ballstosave.ToString("0");



		// goalmiss marks a ball the keeper kept out. Clearing doonce after either banner means one
		// event is handled once, while the flag itself stays set until TurnOffGoalEffect clears it
		// a second later.
		if (VariableManager.goalmiss==true && VariableManager.doonce==true) {

			saveIndex=Random.Range(0,4);
			iTween.ScaleTo(save[saveIndex], iTween.Hash("x", .8, "y", .8, "z", 1, "islocal", true, "time", .5f, "easeType", iTween.EaseType.linear));

			Invoke("TurnOffGoalEffect",1f);

			print ("goal miss");
			VariableManager.doonce = false;


		}

		// goaldone marks a conceded goal, shown with the fire particles plus one of the first two
		// fail banners.
		if (VariableManager.goaldone==true && VariableManager.doonce==true) {
			firepar.SetActive (true);
			failIndex=Random.Range(0,2);
			iTween.ScaleTo(fail[failIndex], iTween.Hash("x", .8, "y", .8, "z", 1, "islocal", true, "time", .5f, "easeType", iTween.EaseType.linear));

			Invoke("TurnOffGoalEffect",1f);

			print ("goal done");
			VariableManager.doonce = false;

		}
	}
	/// <summary>
	/// Scales every save and fail banner to zero instantly (time 0), whichever one was shown, and
	/// clears both event flags.
	/// </summary>
	void TurnOffGoalEffect(){
		firepar.SetActive (false);
		for(int i=0; i<save.Length; i++) {
			iTween.ScaleTo(save[i], iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0f, "easeType", iTween.EaseType.linear));

		}
		for(int i=0; i<fail.Length; i++) {
			iTween.ScaleTo(fail[i], iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "time", 0f, "easeType", iTween.EaseType.linear));

		}
		VariableManager.goalmiss = false ;

		VariableManager.goaldone = false;
	}



	public void MoreGames(){
		FGAdManager.instance.MoreGames ();
	}


	public void Pause(){
		
		timeandpause.SetActive (false);
		pausepopup.SetActive (true);
		AudioListener.pause = true;
		// A near-zero scale instead of 0 slows scaled-time play, Invokes and coroutines about a
		// thousandfold. Resume restores 1.
		Time.timeScale = 0.001f;
		FGAdManager.instance.ShowBanner ();
		FGAdManager.instance.ShowInterstatial ();

	}
	public void Resume(){
		Time.timeScale = 1f;
		timeandpause.SetActive (true);
		AudioListener.pause = false;
		pausepopup.SetActive (false);
		FGAdManager.instance.HideBanner ();
	}
	/// <summary>
	/// The scene is reloaded before the level number is bumped; the new value is still stored
	/// before the next scene's Awake reads it. The last level (20, or 16 in versus) is played again.
	/// </summary>
	public void NextLevel(){
		Application.LoadLevel (3);
		PlayerPrefs.SetInt ("level", Mathf.Min (PlayerPrefs.GetInt ("level") + 1, VariableManager.LevelMode == 2 ? 16 : 20));
	}

	/// <summary>
	/// Shows the game-over popup and slides the fail panels in one after another using t. It also
	/// hides the ball objects and controls.
	/// </summary>
	public void TimeOver(){

		timeandpause.SetActive (false);
		GameOverPopup.SetActive (true);
		FootballObjs.SetActive (false);
		for(int i=0; i<lvlfailobj.Length; i++) {
			iTween.MoveTo(lvlfailobj[i], iTween.Hash("x", 218, "islocal", true,"time",t,"easeType",iTween.EaseType.easeInBack));

			t= t+.3f;  
		}
		timecheck = false;
		Controlles.SetActive (false);

		FGAdManager.instance.ShowUnityAD ();
	}

	void LevelComplete()
	{
		if(VariableManager.LevelMode==1)
		{
			// The last level of each mode (20, or 16 in versus) shows the complete popup but
			// unlocks nothing past itself.
			if (LevelNumber <= 20) {



				LevelCompletePopup.SetActive (true);
				for(int i=0; i<lvlcomplete.Length; i++) {
					iTween.MoveTo(lvlcomplete[i], iTween.Hash("x", 218, "islocal", true,"time",t,"easeType",iTween.EaseType.easeInBack));

					t= t+.3f;  
				}

				// Only winning the newest unlocked level raises the key. With levelunlock 5,
				// winning level 5 stores 6, while winning level 3 only shows WelDone and saves
				// nothing.
				if (LevelNumber == levelunlock) {
					PlayerPrefs.SetInt ("levelunlock",Mathf.Min (levelunlock + 1, 20));
				} else {
					WelDone.SetActive (true);
				}

				FootballObjs.SetActive (false);
				timeandpause.SetActive (false);

				FGAdManager.instance.ShowInterstatial ();
				FGAdManager.instance.ShowBanner ();

			}
		}
		else if(VariableManager.LevelMode==2)
		{
			if (LevelNumber <= 16) {



				LevelCompletePopup.SetActive (true);
				for(int i=0; i<lvlcomplete.Length; i++) {
					iTween.MoveTo(lvlcomplete[i], iTween.Hash("x", 218, "islocal", true,"time",t,"easeType",iTween.EaseType.easeInBack));

					t= t+.3f;  
				}

				// Versus mode keeps its own key, levelunlock2, under the same rule.
				if (LevelNumber == levelunlock2) {
					PlayerPrefs.SetInt ("levelunlock2",Mathf.Min (levelunlock2 + 1, 16));
				} else {
					WelDone.SetActive (true);
				}

				FootballObjs.SetActive (false);
				timeandpause.SetActive (false);

				FGAdManager.instance.ShowInterstatial ();
				FGAdManager.instance.ShowBanner ();

			}
		}
	}

	public void Menu(){
		// Scene 1 is the menu. Restart reloads scene 3, which plays whatever level is currently
		// saved.
		Application.LoadLevel (1);
	}
	public void Restart(){
		Application.LoadLevel (3);
	}

	public void RateUs(){
		FGAdManager.instance.RateUs ();
	}
	public void Sound(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
	}

	public void ShowRewardedAd()
	{
		// Only a finished video advances. A skipped or failed video, or no ad being ready (a
		// one-second popup instead), leaves progress unchanged.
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
	/// <summary>
	/// Hides the no-ad popup; Invoke calls it one second after the popup is shown.
	/// </summary>
	void active_false()
	{
		popup.SetActive (false);
	}
	/// <summary>
	/// Skips to the next level by raising "level" without changing "levelunlock"; the last level
	/// (20, or 16 in versus) is played again.
	/// </summary>
	void unlock_Level(){
		Application.LoadLevel (3);
		PlayerPrefs.SetInt ("level", Mathf.Min (PlayerPrefs.GetInt ("level") + 1, VariableManager.LevelMode == 2 ? 16 : 20));
	}
}
