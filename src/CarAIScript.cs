/*
 * Gives a traffic car reactions to the object tagged Player entering, staying in and leaving its
 * trigger. On entry the SAICSmartAICar component is switched off. While the player stays, the horn
 * is retriggered at most once per random wait, and drag climbs. On exit, driving and the starting
 * drag are restored. CarStolen ends all of this by switching to the None state and spawns NPCs,
 * and Start must have run first because every handler uses the cached Rigidbody and AI component.
 */
using UnityEngine;
using System.Collections;

public class CarAIScript : MonoBehaviour {

    public enum CarAIState
    {
        None,
        Traffic,
        Chase
    }

    public CarAIState carAIState = CarAIState.Traffic;
    public GameObject carHorn;
    Rigidbody rb;
    SAICSmartAICar saic;

    public GameObject playerDetectZone;

    public GameObject[] NPC;
    public Transform[] NPCSpawnPoint;

    bool playingHorn;
    float startDrag;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        // startDrag is the value OnTriggerExit puts back, so the drag piled on in OnTriggerStay
        // does not outlast the player's visit.
        startDrag = rb.drag;
        saic = GetComponent<SAICSmartAICar>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player") && carAIState == CarAIState.Traffic)
        {
            saic.enabled = false;
        }
    }
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("Player") && carAIState == CarAIState.Traffic)
        {
            if (!playingHorn)
            {
                playingHorn = true;
                // Switching the horn off before on makes it go through enabling again even if it
                // was still active from the last honk.
                carHorn.SetActive(false);
                carHorn.SetActive(true);
                StartCoroutine(PlayingHornReset());
            }
            // Drag grows by 0.1 each physics step in the zone and stops growing at 100, slowing
            // the car down until the player leaves.
            if(rb.drag <100)
            {
                rb.drag += 0.1f;
            }
        }
    }


    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player") && carAIState == CarAIState.Traffic)
        {
            saic.enabled = true;
            rb.drag = startDrag;
            carHorn.SetActive(false);
        }
    }

    IEnumerator PlayingHornReset()
    {
        // The int overload of Random.Range excludes its maximum, so the wait is 3, 4 or 5 seconds,
        // and playingHorn blocks a new honk until then.
        yield return new WaitForSeconds(Random.Range(3,6));
        playingHorn = false;
    }

    public void CarStolen()
    {
        // None makes all three trigger handlers ignore the player from now on.
        carAIState = CarAIState.None;
        saic.enabled =false;
        rb.drag = 0;
        playerDetectZone.SetActive(false);
        carHorn.SetActive(false);
        foreach(Transform st in NPCSpawnPoint)
        {
            // Each spawn point gets one NPC, picked at random from the whole NPC array.
            Instantiate(NPC[Random.Range(0,NPC.Length)],st.position, Quaternion.identity);
        }
        transform.FindChild("engineSound").gameObject.SetActive(false);
        transform.FindChild("skidSound").gameObject.SetActive(false);
    }
}
