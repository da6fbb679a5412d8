using UnityEngine;
using System.Collections;

public class win : MonoBehaviour {
    //show the wawe successfull
    public GameObject showcontinue;
    public GameObject fade; // fade playerstay image in the begaining
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public IEnumerator fade_black()
    {
        yield return new WaitForSeconds(2.5f);
        fade.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        showcontinue.SetActive(false);

    }
    /// <summary>
    /// Started together with fade_black, so the fade comes at 2.5 s and scene 0 loads at 10 s.
    /// </summary>
    public IEnumerator mainmenu()
    {
        yield return new WaitForSeconds(10f);
        Application.LoadLevel(0);

    }

    // when the player leaves the trigger the level ends and the main menu is loaded

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")

        {
            StartCoroutine(fade_black());
            StartCoroutine(mainmenu());
            showcontinue.SetActive(true);
            // Needs an object named UIController and a MainCamera-tagged object with SmoothFollow.
            // The coroutines above are already running if either lookup fails.
            GameObject.Find("UIController").GetComponent<UIController>().InGameUI.SetActive(false);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled = false;


        }
    }
}
