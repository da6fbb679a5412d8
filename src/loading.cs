/*
 * Runs a loading screen: after 4 seconds it may show an interstitial ad, and 12 seconds later it
 * swaps itself for the main menu.
 */
using UnityEngine;
using System.Collections;

public class loading : MonoBehaviour
{
    public GameObject Mainmenu;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(st());

        // Resets timeScale to 1, because the WaitForSeconds delays use scaled time.
        Time.timeScale = 1;
    }
    IEnumerator st()
    {
        yield return new WaitForSeconds(4F);
        // ShowAds defaults to 1, so the ad is called unless another value is stored.
        if (PlayerPrefs.GetInt("ShowAds",1)==1)
        {
            AlternateAdCall.CallInterstitialAd("MainMenu");
        }
        
        yield return new WaitForSeconds(12F);
        Mainmenu.SetActive(true);
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
