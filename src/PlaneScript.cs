/*
 * Reports the result of a plane flight to the GameManager and sets the landing gear animator
 * parameter from altitude. Touching water or hitting something hard shows the explosion and starts
 * LevelFailed, while rolling slowly on the runway starts LevelComplete.
 */
using UnityEngine;

public class PlaneScript : MonoBehaviour
{
	public GameManager gameManager;

	public GameObject explosion;

	private void Start()
	{
	}

	private void Update()
	{
		// Written every frame: GearState is -1 at or above a local height of 50 and 1 below it.
		if (base.transform.localPosition.y >= 50f)
		{
			base.GetComponent<Animator>().SetInteger("GearState", -1);
		}
		else
		{
			base.GetComponent<Animator>().SetInteger("GearState", 1);
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Water"))
		{
			Debug.Log(base.gameObject.name + " " + col.gameObject.name);
			this.gameManager.StartCoroutine("LevelFailed", 1f);
			this.explosion.SetActive(true);
		}
	}

	private void OnTriggerStay(Collider col)
	{
		// Runs on each physics step while the plane stays on the runway below 10 units per second.
		if (col.gameObject.CompareTag("Runway") && base.GetComponent<Rigidbody>().velocity.magnitude < 10f)
		{
			this.gameManager.StartCoroutine("LevelComplete", 1f);
		}
	}

	private void OnCollisionEnter(Collision col)
	{
		// Any collision above 3 units per second counts as a crash, whatever was hit.
		if (base.GetComponent<Rigidbody>().velocity.magnitude > 3f)
		{
			Debug.Log(base.gameObject.name + " " + col.gameObject.name);
			this.gameManager.StartCoroutine("LevelFailed", 2f);
			this.explosion.SetActive(true);
		}
	}
}
