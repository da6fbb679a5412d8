using UnityEngine;

public class enemytrigger : MonoBehaviour {
    public GameObject[] enemyactive;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // enter function of trigger
    void OnTriggerEnter(Collider col)
    {
        // active the enemygameobjects when the object tagged Player enters
        if (col.gameObject.tag == "Player")
        {
            // Entries stay active after the player leaves, and every entry must be assigned.
            foreach (GameObject enemy in enemyactive)
                enemy.SetActive(true);
        }
    }
}
