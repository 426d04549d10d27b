using UnityEngine;

public class cameffect : MonoBehaviour {
    public GameObject target;
    public float speed = 1;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns toward the target each frame, then moves left by speed per frame, so the orbit
        // rate follows frame rate.
        this.transform.LookAt(target.transform);
    this.transform.Translate(Vector3.left * speed);
    }
}
