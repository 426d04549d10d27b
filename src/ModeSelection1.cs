/*
 * Menu panel that hides itself and activates one of three other panels, showing an interstitial ad
 * on the two forward choices but not on Back.
 */
using UnityEngine;

public class ModeSelection1 : MonoBehaviour {
	public GameObject TeamSelection, ModeSelection, Levelselection2;
	public void AsKeeper()
	{
		gameObject.SetActive (false);
		ModeSelection.SetActive (true);
		FGAdManager.instance.ShowInterstatial ();
	}
	public void SoccerMatch()
	{
		gameObject.SetActive (false);
		Levelselection2.SetActive (true);
		FGAdManager.instance.ShowInterstatial ();
	}
	public void Back()
	{
		gameObject.SetActive (false);
		TeamSelection.SetActive (true);
	}
}
