using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// A zone that halts the listed police while the player is inside and sends them on again after the
/// player leaves.
/// </summary>
public class stop_police : MonoBehaviour {

    public GameObject[] policestop; // array of police listed
    public bool playerstaying; // a bool that if player will stop on the object of police it will return true
    public GameObject[] active;
    public GameObject playertrigger;
    public bool sendback;
    // health of policemen
    public int policehealthintrigger = 1000, policehealtstay = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // function active for police
    public IEnumerator policeactive()
    {
        // Police resume 2 s after the player leaves.
        yield return new WaitForSeconds(2);
        foreach (GameObject a in policestop)
        {
            // Police that have already detected the player are left untouched, both here and on
            // entry.
            if (!a.GetComponent<EnemyAI>().playerDetected)
            {

                a.GetComponent<Animator>().SetBool("Talking", false);                
                // Health is replaced, not restored: 1000 by default on resume and 10 while the
                // player stays. Earlier damage is discarded.
                a.GetComponent<HealthManager>().health = policehealthintrigger;
                // With sendback set, police walk to waypoint[1] instead of circling, so waypoint
                // needs at least two entries.
                if (!sendback)
                {
                    (a.GetComponent<RunCirclesNavMesh>()).enabled = true;
                }
                else
                {
                    a.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().target = a.GetComponent<RunCirclesNavMesh>().waypoint[1].gameObject.transform;
                }

                a.GetComponent<NavMeshAgent>().speed = 0.5f;
            }
        }
    }
    // enter function for trigger and specify the code for checking the stop object of police
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag =="Player")
        {
            // A resume still pending from an earlier exit is cancelled while the player is back.
            StopCoroutine("policeactive");
            playertrigger = col.gameObject;
            //set the tween scale true form  previous disable   from  the drag bar
            if (GameObject.Find("Image (1)") != null && GameObject.Find("Image (1)").GetComponent<TweenScale>())
            {
                GameObject.Find("Image (1)").GetComponent<TweenScale>().enabled = true;
            }
            //police speed set to 1 and the script run circles set to false to  stop the circling of police and their health set to the stay value
            foreach (GameObject a in policestop)
            {
                if (!a.GetComponent<EnemyAI>().playerDetected)
                {
                    // Every listed police needs EnemyAI, AICharacterControl, RunCirclesNavMesh,
                    // NavMeshAgent and HealthManager.
                    a.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().target = a.GetComponent<RunCirclesNavMesh>().waypoint[0].gameObject.transform;
                    a.GetComponent<NavMeshAgent>().speed = 1;
                    (a.GetComponent<RunCirclesNavMesh>()).enabled = false;
                    a.GetComponent<HealthManager>().health = policehealtstay;
                }
                // Set inside the loop, so an empty policestop leaves playerstaying false.
                playerstaying = true; // if playerstaying is true the drag bar will decrease its
            }
            foreach (GameObject a in active)
            {
                a.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        ///set the tweenscale false from previous true when player stop on the police object now it is false
        if (GameObject.Find("Image (1)") != null && GameObject.Find("Image (1)").GetComponent<TweenScale>())
        {
            // Runs for any collider leaving, not only the player.
            GameObject.Find("Image (1)").GetComponent<TweenScale>().enabled = false;
        }
        // when the player leaves, the police become active again after a delay and the active objects are hidden
        if (col.gameObject.tag == "Player")
        {
            StartCoroutine("policeactive");
            foreach (GameObject a in active)
            {
                a.SetActive(false);
            }
        }
    }
}
