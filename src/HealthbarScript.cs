/*
 * Drives a fill image from the Player-tagged object's HealthManager, taking the health read at
 * Start as the maximum and refreshing the ratio every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarScript : MonoBehaviour {
    public float maxHealth, currentHealth;
    public GameObject player;
    public Image healthbar;

   
	// Use this for initialization
	void Start () {

        player = GameObject.FindGameObjectWithTag("Player");
        Debug.Log(player.name);
        maxHealth = player.GetComponent<HealthManager>().health;
        currentHealth = player.GetComponent<HealthManager>().health;
        healthbar = GetComponent<Image>();
	
	}
	
	// Update is called once per frame
	void Update () {
        currentHealth = player.GetComponent<HealthManager>().health;
        // This is a float division, so health 50 with a maximum of 100 gives a fill of 0.5.
        healthbar.fillAmount = (currentHealth / maxHealth);

	}
}
