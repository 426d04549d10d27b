/*
 * Initializes Unity Ads once at scene start, with test mode off.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TorvonoUnityAd : MonoBehaviour
{

    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID", false);

    }
    void Update()
    {


    }

}
