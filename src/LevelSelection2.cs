/*
 * Lets the player pick among unlocked entries of a progression stored under "levelunlock3", and
 * stores the pick under "level3" before Next loads scene 5 asynchronously. Start opens the first
 * levelunlock buttons and highlights the newest one with a pulsing red icon and the rotating
 * selection marker. It also shows that entry's name and flag sprites and puts the rewarded-video
 * button on the next locked entry unless all 16 are open. Play moves the highlight, name, flag and
 * "level3" to a clicked entry. A finished rewarded video stores the next entry as both the pick
 * and the new unlock, then loads the match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class LevelSelection2 : MonoBehaviour {

	public GameObject[] level;
	public GameObject[] icons;
	public GameObject[] locks;
	public Sprite[]countriesnamesprites;
	public Sprite[]flagsprites;
	public GameObject loadingfill;
	public GameObject loadingpanel;
	public GameObject Buttonsound;
	public GameObject Selectedicon;
	public GameObject countryselection;
	public GameObject CountryName;
	public GameObject Flag;
	public GameObject bar;
	public GameObject videobtn;
	public GameObject popup;
	private int levelunlock;
	private AsyncOperation asyncop;
	public Sprite redicon;
	public Sprite greenicon;

	[HideInInspector]
    private bool isLoading;
	/// <summary>
	/// Gates Next. Start sets it to true once a default pick is stored, so Next works before any
	/// click.
	/// </summary>
	private bool selected = true;
	void Start () {
		Time.timeScale=1f;
		AudioListener.pause=false;
		selected = false;
		levelunlock=PlayerPrefs.GetInt ("levelunlock3",1);




		for (int i = 0; i<levelunlock; i++) {
			level [i].GetComponent<Button>().enabled=true;
			locks [i].SetActive (false);
		}
		// icons and level are 0-based while the unlock count is 1-based, so levelunlock 1
		// highlights index 0.
		icons[levelunlock-1].GetComponent<Image>().sprite=redicon;
		icons[levelunlock-1].GetComponent<Image>().SetNativeSize ();
		iTween.ScaleTo(icons[levelunlock-1], iTween.Hash("x", 11, "y", 11, "z", 1, "islocal", true, "time", .5f, "easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		Selectedicon.transform.SetParent (level [levelunlock-1].transform);
		Selectedicon.transform.localPosition = new Vector3 (0, 0, 0);
		iTween.ScaleTo(Selectedicon, iTween.Hash("x", 9, "y", 9, "z", 9, "islocal", true, "time", .5f, "easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		// Points "level3", the key the match reads, at the latest unlocked country.
		PlayerPrefs.SetInt ("level3",levelunlock);
		selected = true;

		CountryName.GetComponent<Image>().sprite = countriesnamesprites[levelunlock-1];
		CountryName.GetComponent<Image>().SetNativeSize();

		Flag.GetComponent<Image> ().sprite = flagsprites [levelunlock - 1];
		Flag.GetComponent<Image> ().SetNativeSize ();

		// The bar slides to local x 450 over 15 s and then restarts from its start position, in a
		// loop.
		iTween.MoveTo(bar, iTween.Hash("x", 450, "islocal", true, "time", 15f, "easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));

		if (levelunlock == 16) {
			videobtn.SetActive (false);
		} else {
			// Index levelunlock is the first locked entry. The button sits slightly above its
			// centre and pulses.
			videobtn.transform.SetParent (level [levelunlock]. transform);
			videobtn.transform.localPosition = new Vector3 (0,7.0f, 0);
			iTween.ScaleTo (videobtn, iTween.Hash("x", 2.3, "y", 2.3, "z", 2.3, "islocal", true, "time", .5f, "easeType",iTween.EaseType.easeInBack,"looptype",iTween.LoopType.pingPong));
		}
	}
	

	void Update () {
		if (isLoading) {
			print ("bar");
			if (asyncop.isDone) {
				loadingfill.GetComponent<Image> ().fillAmount = 1;
			} else {
				loadingfill.GetComponent<Image> ().fillAmount = asyncop.progress;
			}
		}

		// Turns the marker 1.5 degrees each frame, so its speed follows the frame rate.
		Selectedicon.transform.Rotate (new Vector3 (0,0,-15) * .1f);

	}



	public void Play(int a){
		Buttonsound.GetComponent<AudioSource> ().Play ();

		// Every icon goes back to green with its tweens stopped. Then the clicked one, a
		// (1-based), turns red and pulses.
		for (int i=0; i < icons.Length; i++) {
			icons [i].GetComponent<Image>().sprite = greenicon;
			icons [i].GetComponent<Image>().SetNativeSize ();
			iTween.Stop (icons [i]);
		}
		icons[a-1].GetComponent<Image>().sprite=redicon;
		icons[a-1].GetComponent<Image>().SetNativeSize ();
		iTween.ScaleTo(icons[a-1], iTween.Hash("x", 11, "y", 11, "z", 10, "islocal", true, "time", .5f, "easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		Selectedicon.transform.SetParent (level [a-1].transform);
		Selectedicon.transform.localPosition = new Vector3 (0, 0, 0);
		PlayerPrefs.SetInt ("level3", a);

		CountryName.GetComponent<Image>().sprite = countriesnamesprites[a-1];
		CountryName.GetComponent<Image>().SetNativeSize();

		Flag.GetComponent<Image> ().sprite = flagsprites [a - 1];
		Flag.GetComponent<Image> ().SetNativeSize ();


		selected = true;
		print (a);


	}

	public void Next(){
		if (selected) {
			asyncop = Application.LoadLevelAsync (5);

			
			loadingpanel.SetActive (true);

			isLoading = true;
			FGAdManager.instance.ShowUnityAD ();
		}

	}
	/// <summary>
	/// Hides this panel and returns to the country selection panel.
	/// </summary>
	public void Back(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
		gameObject.SetActive (false);
		countryselection.SetActive (true);
		FGAdManager.instance.ShowUnityAD ();
	}
	public void Sound(){
		Buttonsound.GetComponent<AudioSource> ().Play ();
	}


	public void ShowRewardedAd()
	{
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
	void unlock_Level(){
		// level3 is stored before Next starts the load and levelunlock3 just after, in the same
		// call. With levelunlock3 at 6, entry 7 is picked and 7 is stored.
		PlayerPrefs.SetInt ("level3", levelunlock+1);
		Next ();
		PlayerPrefs.SetInt ("levelunlock3",levelunlock + 1);
	}
}
