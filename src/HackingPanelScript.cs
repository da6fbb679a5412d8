/*
 * Runs a timed hack at a trigger zone. While the player stands in the trigger, the interact button
 * shows. SetStartFilling, called from outside, starts the splash image filling, and a full fill
 * fires HackComplete once. Leaving the trigger hides the button, stops filling, clears the fill
 * and stops the splash sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class HackingPanelScript : MonoBehaviour {
    public GameManager gameManager;
    public GameObject interactButton;
    public Image hackingSplash;
    public LookAt arrow;
    public GameObject[] activateObjects, deactivateObjects;
    public bool startFilling, hacked;
    public AudioClip hackedAudio;
	public bool endLevel;

    void Start () {
	
	}
	
	void Update () {
        if(startFilling){
            // The fill grows 0.5 per second only while the player's base animator layer is in
            // Grounded, and any other state resets it to 0, so a hack needs two unbroken seconds.
            // Image.fillAmount is clamped to 0..1, which is what lets the exact == 1f check below
            // succeed.
            if (gameManager.player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Grounded"))
                hackingSplash.fillAmount += 0.5f * Time.deltaTime;
            else
                hackingSplash.fillAmount = 0f;
        }
        if(!hacked && hackingSplash.fillAmount == 1f){
            hacked = true;
            HackComplete();
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
            interactButton.SetActive(true);
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player")){
            interactButton.SetActive(false);
            SetStartFilling(false);
            hackingSplash.fillAmount = 0f;
            hackingSplash.gameObject.GetComponent<AudioSource>().Stop();
        }
    }

    public void HackComplete(){
        interactButton.SetActive(false);
        foreach (GameObject activateObject in activateObjects)
            activateObject.SetActive(true);
        foreach (GameObject deactivateObject in deactivateObjects)
            deactivateObject.SetActive(false);
        hackingSplash.gameObject.GetComponent<AudioSource>().Stop();
        hackingSplash.gameObject.GetComponent<AudioSource>().PlayOneShot(hackedAudio);
        hackingSplash.fillAmount = 0f;
        SetStartFilling(false);
        arrow.gameObject.SetActive(true);
        arrow.IncrementTarget();
		if(endLevel)
			gameManager.StartCoroutine("LevelComplete",2f);

        // Deactivating the panel last stops its Update, so the hack cannot complete twice even if
        // hacked is cleared.
        gameObject.SetActive(false);
    }

    public void SetStartFilling(bool value){
        startFilling = value;
    }
}
