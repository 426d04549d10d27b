using UnityEngine;
using UnityEngine.UI;

public class FirstScene : MonoBehaviour {
	public GameObject Loading;
	public GameObject fill;
	float  fillamount = 0.01f;
	// Use this for initialization
	void Start () {

		Invoke ("gameStart", 5f);
		FGAdManager.instance.ShowBanner ();

	}
	void gameStart()
	{
		Application.LoadLevel ("MainMenu");
		
	}
	
	// Update is called once per frame
	void Update () {
	if (fillamount < 1) {
			// Exponential growth: from 0.01 it reaches 1 in about 4.6 seconds, just before the
			// 5-second load.
			fillamount += fillamount * Time.deltaTime;
		}

		fill.GetComponent<Image>().fillAmount=fillamount;
	}
}
