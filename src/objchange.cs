/*
 * Removes this object when the Player or PlayerCar touches it and then notifies GameManager
 * through objChange.
 */
using UnityEngine;

//trigger to objchange

public class objchange : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}

	void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player"|| col.gameObject.tag == "PlayerCar")
        {
            // Destroy is deferred to the end of the frame, so the next line still runs.
            Destroy(gameObject);
            GameObject.Find("GameManager").GetComponent<GameManager>().objChange();
        }
    }
}
