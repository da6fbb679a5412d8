/*
 * Switches the parent enemy into chasing the player. On contact from a Player or OtherPlayer
 * object not named PoliceDisguise, it stops the RunCirclesNavMesh component, clears the talking
 * animations, points AICharacterControl at the intruder, flags EnemyAI and deactivates itself, so
 * this happens only once.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerDetected : MonoBehaviour
{
	public GameObject parentEnemyObject;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		// The slider_dec removal does not check the name, so it also runs for PoliceDisguise.
		if ((col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("OtherPlayer")) && GameObject.Find("ChildSlider"))
		{
			UnityEngine.Object.Destroy(GameObject.Find("ChildSlider").GetComponent<slider_dec>());
		}
		if ((col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("OtherPlayer")) && col.gameObject.name != "PoliceDisguise")
		{
			if (this.parentEnemyObject.GetComponent<RunCirclesNavMesh>())
			{
				this.parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled = false;
			}
			this.parentEnemyObject.GetComponent<Animator>().SetBool("Talking", false);
			this.parentEnemyObject.GetComponent<Animator>().SetBool("StartingAction", false);
			this.parentEnemyObject.GetComponent<AICharacterControl>().target = col.gameObject.transform;
			this.parentEnemyObject.GetComponent<EnemyAI>().playerDetected = true;
			base.gameObject.SetActive(false);
		}
	}
}
