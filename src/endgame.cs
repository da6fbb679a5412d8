using UnityEngine;

public class endgame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // Win function for the completion of level
    void OnTriggerEnter (Collider col)


    {
        // an enemy reaching the end trigger fails the level
        if (col.gameObject.tag == "Enemy")
        {
            // LevelFailed is started by name, so GameManager must keep a coroutine with exactly
            // that name.
            GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed", 1);
        }
        // the player reaching the end trigger completes the level and disables all enemies
        else if (col.gameObject.tag == "Player")

        {
            GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete", 0.5f);
            // FindGameObjectsWithTag skips inactive objects, so only enemies active at this moment
            // are disabled.
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))

               enemy.SetActive(false);
        }
    }



}
