using UnityEngine;

public class HealthManager : MonoBehaviour {
    public int maxHealth, health;

	// Use this for initialization
	void Start () {
        // Innocents always get 10 health whatever the inspector value; everyone else keeps the
        // inspector health as the maximum.
        maxHealth = health;
        if (name.Contains("Innocent"))
        {
            maxHealth = 10;
            health = 10;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
