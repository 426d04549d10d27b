/*
 * Starts an endless linear pulse on wake, scaling the object's local x and y to 1.1 and back every
 * 0.5 s; objects tagged goal also get a second tween toward 1.05.
 */
using UnityEngine;

public class Buttoneffect : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1, "y", 1.1, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        if (gameObject.tag == "goal")
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.05, "y", 1.05, "z", 1, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
