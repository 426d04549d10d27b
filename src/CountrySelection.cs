/*
 * Enlarges the chosen country and shrinks the rest, stores the choice in VariableManager, and lets
 * Next swap to the mode panel only once a country has been picked.
 */
using UnityEngine;
using UnityEngine.UI;
public class CountrySelection : MonoBehaviour {
	public GameObject[] Countries;
	public GameObject CSelectionPanel,ModeSelectionPanel;
	bool selected;
	void Start () {

	}
	public void CountriesButton(int a){
		for (int i = 0; i < Countries.Length; i++) {
			Countries [i].transform.localScale = new Vector3 (0.22f, 0.22f, 0.22f);
		}
		// The argument is 1-based, so a value of 1 enlarges Countries[0], and a value of 0 is out
		// of range.
		Countries [a-1].transform.localScale = new Vector3 (0.25f, 0.25f, 0.25f);
		VariableManager.CountrySelected = a;
		selected = true;
	}
	public void Next(){
		if (selected) {
			CSelectionPanel.SetActive (false);
			ModeSelectionPanel.SetActive (true);
		}
	}
	public void Back(){
		Application.LoadLevel (1);
	}
	void Update () {

	}
}
