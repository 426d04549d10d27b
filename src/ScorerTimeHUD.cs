/*
 * Accumulates match time, scaled by TRANSFORM_TIME and VariableManager.TimeSpeed, only while the
 * game state is Play, and each frame writes it as mm:ss into this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorerTimeHUD : MonoBehaviour {
    public float timeMatch;
    public int minutes;
    public int seconds;
    public float TRANSFORM_TIME = 15f;
	private InGameState_Script inGame;
	// Use this for initialization
	void Start () {
		inGame = FindObjectOfType(typeof(InGameState_Script)) as InGameState_Script;	
	}
	
	// Update is called once per frame
	void Update () {
		if (inGame.state == InGameState_Script.GameStates.Play)
			timeMatch += Time.deltaTime * TRANSFORM_TIME * VariableManager.TimeSpeed;
        
        // Hundredths of a second: a timeMatch of 125.4 gives 12540, so 2 minutes and 5 seconds.
        int total_millis = (int)(timeMatch * 100f);
        minutes = total_millis / 6000;
        seconds = (total_millis % 6000) / 100;
        GetComponent<Text>().text = string.Format("{0:00}:{1:00}" , minutes , seconds);
    }
}
