/*
 * Scales a health bar along x to the grandparent HealthManager's health divided by that health at
 * Start, and keeps the bar facing the main camera. The bar is destroyed once health reaches 0.
 */
using UnityEngine;

public class EnemyHealthBarScript : MonoBehaviour 
{
    public GameObject mainCam;
    public int maxHealth;
    public int health;

	public Transform myTransform;
	public HealthManager hm;
	public Vector3 guu;
	void Start () 
	{
		myTransform = GetComponent<Transform> ();
		hm = transform.parent.transform.parent.GetComponent<HealthManager> ();
	
		maxHealth = hm.health;
		health = hm.health;
	}
	
	void FixedUpdate () 
	{
		if (health > 0) 
		{
			if(!mainCam)
			{
				mainCam = GameObject.FindGameObjectWithTag ("MainCamera");
			}

			health = hm.health;
			// Example: 30 of 120 gives an x scale of 0.25.
			guu = new Vector3 ((float)health / maxHealth, 1, 1);
			myTransform.localScale = guu;
            myTransform.LookAt(mainCam.transform);
		} 
		else
		{
			Destroy (gameObject);
		}
	}
}
