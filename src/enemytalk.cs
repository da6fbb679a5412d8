using UnityEngine;

/// <summary>
/// Makes an undetected enemy play its talk animation while it is inside this trigger.
/// </summary>
public class enemytalk : MonoBehaviour {
    public GameObject lookatplayer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // enter function of trigger
    void OnTriggerEnter(Collider col)
    {
        // if the triggering gameobject has a tag Enemy and its playerdetected component is false then enemy will talk if player is
        // availible in the field of view of the enemy 
        if (col.gameObject.tag == "Enemy" && !col.GetComponent<EnemyAI>().playerDetected)
        {
            // The entering Enemy must carry both EnemyAI and Animator components.
            col.GetComponent<Animator>().SetBool("Talking", true);
            // This uses the local position of lookatplayer, which equals its world position only
            // when it has no parent.
            col.transform.LookAt(lookatplayer.transform.localPosition);
            Debug.Log("detectedfalse");
        }
        
    }
    // exit function of trigger
    void OnTriggerExit(Collider col)
    {
        // if the triggering gameobject has a tag Enemy and its playerdetected component is false then enemy stops talking
        if (col.gameObject.tag=="Enemy"&& !col.GetComponent<EnemyAI>().playerDetected)
        col.GetComponent<Animator>().SetBool("Talking", false);

    }
}
