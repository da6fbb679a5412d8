/*
 * Drives one enemy: Start caches its NavMeshAgent, Animator and HealthManager. Once the agent is
 * within stopping distance of its target, FixedUpdate either starts a punching loop or fires
 * bursts through an optional WeaponManagerScript. On the first hit that takes health to zero,
 * GetHit increments the shared GameManager.enemiesDefeated counter and then runs the trigger
 * methods, so their kill-count checks include this enemy. Each trigger method walks parallel
 * inspector arrays in which index i pairs an object or name with a condition and a kill count.
 * Death ends with the component disabling itself and the object going inactive six seconds later.
 */
using UnityEngine;
using VacuumShaders;
using System.Collections;
using System.Collections.Generic;

public class EnemyAI : MonoBehaviour
{
	public GameManager gameManager;
	public GameObject player;
	public bool hitting;
	public GameObject bloodParticle;
	public GameObject forearm;
	public bool isDead;
	/// <summary>
	/// instantiateObject, instantiateAfter and numberOfEnemies1 are read by the same index, so the
	/// last two need at least as many elements as the first. The same pairing holds for each later
	/// group of object, condition and count arrays.
	/// </summary>
	public GameObject [] instantiateObject;
	public EnableAfter[] instantiateAfter;
	public int[] numberOfEnemies1;
	public GameObject [] enableObject;
	public EnableAfter[] enableAfter;
	public int[] numberOfEnemies2;
	public bool updateArrow;
	public EnableAfter updateAfter;
	/// <summary>
	/// Kill count that Update_Arrow compares against when updateAfter is NumberOfEnemies.
	/// </summary>
	public int numberOfEnemies3;
	public GameObject [] disableobject;
	public  DisableAfter[] disableAfter;
	public int[] numberOfEnemies4;
	public GameObject [] enableObject_Animation;
	public EnableAfter[] enableAfter_Animation;
	public int[] numberOfEnemies_Animations;
	/// <summary>
	/// GameManager method names sent through SendMessage, paired by index with EnableFunction and
	/// numberOfEnemies_Function.
	/// </summary>
	public string[] FunctionName;
	public EnableAfter[] EnableFunction;
	public int[] numberOfEnemies_Function;
	NavMeshAgent nma;
	Animator animator;
	HealthManager hm;
	WeaponManagerScript wms;
	/// <summary>
	/// Set when the punching coroutine has been started, so FixedUpdate starts it only once per
	/// approach. It is cleared when the target is beyond stopping distance.
	/// </summary>
	bool inFightingStance;
	public bool playerDetected = true;
	public AudioClip [] getHitAudio;
	/// <summary>
	/// Seconds waited before each of the two animator triggers in one punching cycle.
	/// </summary>
	public float reHitTime = 3f;
	public string animplay;
	public bool canBeHit = true;
	/// <summary>
	/// Picks the DeadTease animator bool instead of Dead on a death that is not by car.
	/// </summary>
	public bool IsTaser_Dead;
	/// <summary>
	/// Decides for every Enemy_Run_Attack entry whether RunCirclesNavMesh is enabled or the entry
	/// is sent after the player.
	/// </summary>
	public bool otherAttackAfterDead;
	/// <summary>
	/// When set, death takes the ragdoll path instead of a death animation.
	/// </summary>
	public bool hitbycar;
	public bool objchange_afterDeath;

	private int bulletsPerBurst = 3; // Number of bullets per burst
	
	/// <summary>
	/// AllEnemiesKilled needs enemiesDefeated to equal levelEnemies. NumberOfEnemies needs it to
	/// equal the paired count. ThisEnemyKilled fires on this enemy's death with no check.
	/// </summary>
	public  enum EnableAfter
	{
		AllEnemiesKilled = -1, 
		ThisEnemyKilled = 0,
		NumberOfEnemies = 1
		
	}

	/// <summary>
	/// The same three conditions as EnableAfter, used only by Disable_object.
	/// </summary>
	public  enum DisableAfter
	{
		AllEnemiesKilledDisableAfter = -1, 
		ThisEnemyKilledDisableAfter = 0,
		NumberOfEnemiesDisableAfter = 1
		
	}


	void Awake()
	{
	
	}

	void Start ()
	{

		nma = GetComponent<NavMeshAgent> ();
		animator = GetComponent<Animator> ();
		hm = GetComponent<HealthManager> ();
	
		// The weapon manager is optional; a null wms makes FixedUpdate take the punching branch.
		if(GetComponent<WeaponManagerScript>())
		{
			wms = GetComponent<WeaponManagerScript> ();
		}
		
		// A non-empty animplay names an animator state that plays at spawn with StartingAction
		// raised; GetHit and GameManager.AlertEnemies clear that bool.
		if (!string.IsNullOrEmpty (animplay))
		{
			GetComponent<Animator> ().SetBool ("StartingAction",true);
			GetComponent<Animator> ().Play (animplay);
		}
		
	}

	void Update ()
	{

	}
	
	/// <summary>
	/// Refills the burst five seconds after it starts. From the initial 3, shots take it to 2, then
	/// 1 (which starts this coroutine), then 0. After the wait it becomes 2, so each later burst is
	/// two shots, and the shot that leaves 1 starts the reset again.
	/// </summary>
	IEnumerator ResetBurstLimit()
	{
		yield return new WaitForSeconds(5f);
		bulletsPerBurst = 2;
	}
	
	void FixedUpdate ()
	{
		// Both branches also require playerDetected, so an enemy that has not detected the player
		// keeps its current stance.
		if (nma.remainingDistance <= nma.stoppingDistance && playerDetected) 
		{
			if(!wms)
			{
				animator.SetBool ("FightStance", true);
				
				if (!inFightingStance) 
				{
					StartCoroutine ("StartPunching");
					inFightingStance = true;
				}
			}
			else
			{
				// The armed enemy turns to the player every step and fires only while wms reports
				// lookingAtEnemy. At bulletsPerBurst 0 it keeps aiming without firing until the
				// reset.
				transform.LookAt(player.transform);
				if(wms.lookingAtEnemy)
				{
					if (bulletsPerBurst > 0)
				    {
				        bulletsPerBurst--;
				        wms.FireButton();

				        if (bulletsPerBurst == 1) // Start reset coroutine when second-to-last bullet is fired
				        {
				            StartCoroutine(ResetBurstLimit());
				        }
				    }
				}
				else
				{
					
				}
			}
		}
		else if (nma.remainingDistance > nma.stoppingDistance && playerDetected)
		{
			animator.SetBool ("FightStance", false);
			// Stopping by string matches how StartPunching is started and restarts itself, so the
			// whole loop stops.
			StopCoroutine ("StartPunching");
			inFightingStance = false;
		}

	}
	
	/// <summary>
	/// Opens a 0.4 second window in which canBeHit is false. Repeated calls each start their own
	/// timer, so the earliest one to finish sets the flag back to true.
	/// </summary>
	public void SetCanBeHit ()
	{
		canBeHit = false;
		StartCoroutine ("CanBeHit");
	}
	
	IEnumerator CanBeHit()
	{
		yield return new WaitForSeconds (0.4f);
		canBeHit = true;
	}

	/// <summary>
	/// One cycle lasts 2 * reHitTime (6 s by default) and then restarts itself. The loop ends when
	/// the player's health is 0 or less at the start of a cycle, or when FixedUpdate or the killing
	/// hit stops it.
	/// </summary>
	IEnumerator StartPunching ()
	{
		// Health is checked only at the start of each cycle, so a cycle already waiting still
		// fires Punch and HitStick after the player's health falls to 0.
		if(player.GetComponent<HealthManager> ().health > 0)
		{
			yield return new WaitForSeconds (reHitTime);
			animator.SetTrigger ("Punch");
			yield return new WaitForSeconds (reHitTime);
			animator.SetTrigger ("HitStick");
			StartCoroutine ("StartPunching");
		}
		
	}

	/// <summary>
	/// Repeats every 4 seconds with no end. It fires GetHit, takes 50 health while any remains, and
	/// sets Dead once health is 0 or less. From 100 health that takes two cycles, 8 seconds.
	/// </summary>
	IEnumerator StartGettingHit ()
	{
		yield return new WaitForSeconds (4f);
		animator.SetTrigger ("GetHit");
		if(GetComponent<HealthManager> ().health > 0)
		{
			GetComponent<HealthManager> ().health -= 50;
		}
		
		if (GetComponent<HealthManager> ().health <= 0) 
		{
			animator.SetBool ("Dead", true);
		}
		StartCoroutine (StartGettingHit ());
	}
	
	/// <summary>
	/// Marks this enemy as mid-attack for 1.5 seconds; overlapping calls each start their own
	/// reset.
	/// </summary>
	public void SetHittingTrue ()
	{
		hitting = true;
		Debug.Log("SetHitting");
		StartCoroutine (SetHittingFalse ());
	}

	IEnumerator SetHittingFalse ()
	{
		yield return new WaitForSeconds (1.5f);
		hitting = false;
	}

	/// <summary>
	/// Damage applies only while health is above 0. Each such hit spawns blood about 1.37 units up
	/// and plays a random getHitAudio clip, so that array needs at least one element. Health 100
	/// and damage 30 leaves 70; damage 120 leaves -20, which the death branch clamps to 0.
	/// </summary>
	public void GetHit (int damage)
	{
		hitting = false;
		animator.SetTrigger ("GetHit");

		animator.SetBool ("StartingAction", false);
		// Any hit turns the enemy toward the player and marks the player detected.
		GetComponent <UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = player.gameObject.transform;
		playerDetected = true;
		
		animator.SetBool ("Talking", false);
		if(hm.health>0)
		{
			Instantiate (bloodParticle, new Vector3 (transform.position.x + 0.007f, transform.position.y + 1.37f, transform.position.z - 0.13f), Quaternion.identity);
			hm.health -= damage;
			GetComponent<AudioSource>().PlayOneShot(getHitAudio[Random.Range(0,getHitAudio.Length)]);
		}
		
		// This branch runs on every hit once health is at or below 0. The isDead guard keeps the
		// kill count and trigger methods to one run per enemy.
		if(hm.health <= 0)
		{
			StopCoroutine ("StartPunching");
			hitting = false;
			StartCoroutine (destroyobject ());
			hm.health = 0;
			if (!isDead)
			{
				isDead = true;

				gameObject.tag = "Untagged";
				// The count rises before any trigger method runs, so their checks include this
				// kill. With levelEnemies 5, the fifth death sees 5 == 5.
				gameManager.enemiesDefeated++;
				
				if(gameManager.completeIfEnemiesDefeated && gameManager.levelEnemies == gameManager.enemiesDefeated )
				{
					gameManager.StartCoroutine("LevelComplete", 2);
				}

				// Order: shown-at-position objects, enabled objects, other enemies' reactions,
				// arrow target, disabled objects, then messages to GameManager.
				Intansiate_Object();
				Enable_Object();
				Enemy_Run_Attack();
				Update_Arrow();
				Disable_object();

					Objective_Change_gm();
				
			}
			
			forearm.GetComponent<BoxCollider>().enabled = false;
			forearm.GetComponent<HitCheck>().enabled = false;
			if(!hitbycar)
			{
				
				if(!IsTaser_Dead)
				{
					animator.SetBool ("Dead", true);
				}
				else
				{
					animator.SetBool ("DeadTease", true);
				} 
			}
			else if (hitbycar)
			{
				// A car death pushes the body with a force of 200 along world forward and switches
				// RagdollHelper on. After 3 seconds, collidersoff strips the ragdoll's colliders,
				// joints and rigidbodies.
				GetComponent<Rigidbody>().AddForce(Vector3.forward*200);
				RagdollHelper ragdoll = GetComponent<RagdollHelper> (); 
				ragdoll.ragdolled = true;
				StartCoroutine(collidersoff());
				
			}
			GetComponent <UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().enabled = false;
			GetComponent<NavMeshAgent>().speed = 0;
			GetComponent<CapsuleCollider>().enabled = false;
			// Disabling the component stops FixedUpdate, but coroutines already started on it,
			// such as destroyobject and collidersoff, keep running; Unity stops them only when the
			// GameObject is deactivated or the component is destroyed.
			GetComponent<EnemyAI> ().enabled = false;

		}
	}

	/// <summary>
	/// Clicking this enemy's collider turns the player to face it.
	/// </summary>
	void OnMouseDown()
	{
		player.transform.LookAt (transform);
	}

	public IEnumerator destroyobject ()
	{
		yield return new WaitForSeconds (6);
		gameObject.SetActive (false);
	}

	public IEnumerator collidersoff ()
	{
		yield return new WaitForSeconds (3);
		// FindChild looks only at a direct child named mixamorig:Hips. Below it, colliders are
		// switched off first, then joints are destroyed, then the rigidbodies they connected.
		foreach(Collider c in transform.FindChild("mixamorig:Hips").GetComponentsInChildren<Collider>())
		{
			c.enabled =false;
		}
		foreach(CharacterJoint cj in transform.FindChild("mixamorig:Hips").GetComponentsInChildren<CharacterJoint>())
		{
			Destroy(cj);
		}
		foreach(Rigidbody ri in transform.FindChild("mixamorig:Hips").GetComponentsInChildren<Rigidbody>())
		{
			Destroy(ri);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("PlayerCar")) 
		{
			
		}
	}



	
	/// <summary>
	/// Advances whichever guidance arrows exist, 3D and 2D, when updateAfter's condition holds.
	/// Nothing happens unless updateArrow is set.
	/// </summary>
	public void Update_Arrow()
	{
		
		if (updateArrow) 
		{
				if (updateAfter == EnableAfter.AllEnemiesKilled) 
				{
					if (gameManager.enemiesDefeated == gameManager.levelEnemies) 
					{
						if(gameManager.arrow) { gameManager.arrow.IncrementTarget();}
						
						if(gameManager.arrow2D) { gameManager.arrow2D.IncrementTarget();}
					}
				}

				else if (updateAfter == EnableAfter.NumberOfEnemies) 
				{
					if (gameManager.enemiesDefeated == numberOfEnemies3) 
					{
						if(gameManager.arrow) { gameManager.arrow.IncrementTarget();}
						
						if(gameManager.arrow2D) { gameManager.arrow2D.IncrementTarget();}
					}
				}

				else if(updateAfter == EnableAfter.ThisEnemyKilled)
				{
					if(gameManager.arrow) { gameManager.arrow.IncrementTarget();}
						
					if(gameManager.arrow2D) { gameManager.arrow2D.IncrementTarget();}
				}
		}
		
	}

	public void Intansiate_Object()
	{
		for (int i = 0; i < instantiateObject.Length; i++) 
		{
			if (instantiateAfter[i] == EnableAfter.AllEnemiesKilled) 
			{
				if (gameManager.enemiesDefeated == gameManager.levelEnemies) 
				{
					// The object is placed one unit above this enemy before it is shown. Both
					// values are localPosition, each relative to its own parent.
					instantiateObject[i].transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 1,transform.localPosition.z);
					instantiateObject[i].SetActive (true);		
				}
			}

			else if (instantiateAfter[i] == EnableAfter.NumberOfEnemies) 
			{
				// Needs an exact match: a count of 3 fires only on the death that makes
				// enemiesDefeated 3, and only when that death is this enemy's.
				if (gameManager.enemiesDefeated == numberOfEnemies1[i]) 
				{
					instantiateObject[i].transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 1,transform.localPosition.z);
					instantiateObject[i].SetActive (true);
				}
			}

			else if(instantiateAfter[i] == EnableAfter.ThisEnemyKilled)
			{
				instantiateObject[i].transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 1,transform.localPosition.z);
				instantiateObject[i].SetActive (true);
			}
		}
	}
	public void Enable_Object()
	{
		for (int i = 0; i < enableObject.Length; i++) 
		{
			if (enableAfter[i] == EnableAfter.AllEnemiesKilled) 
			{
				if (gameManager.enemiesDefeated == gameManager.levelEnemies) 
				{
					enableObject[i].SetActive (true);						
				}
			}

			else if (enableAfter[i] == EnableAfter.NumberOfEnemies) 
			{
				if (gameManager.enemiesDefeated == numberOfEnemies2[i]) 
				{
					enableObject[i].SetActive (true);
				}
			}

			else if (enableAfter[i] == EnableAfter.ThisEnemyKilled) 
			{				
					enableObject[i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Follows the Enable_Object pattern but with DisableAfter conditions and numberOfEnemies4
	/// counts, and deactivates instead.
	/// </summary>
	public void Disable_object ()
	{
		for(int i = 0 ; i < disableobject.Length;i++)
		{
			if(disableAfter[i] == DisableAfter.AllEnemiesKilledDisableAfter)
			{
				if(gameManager.enemiesDefeated == gameManager.levelEnemies)
				{
					disableobject[i].SetActive(false);
				}
			}

			else if(disableAfter[i] == DisableAfter.NumberOfEnemiesDisableAfter)
			{
				if (gameManager.enemiesDefeated == numberOfEnemies4[i]) 
				{
					disableobject[i].SetActive (false);
				}
			}

			else if(disableAfter[i] == DisableAfter.ThisEnemyKilledDisableAfter)
			{
				
					disableobject[i].SetActive (false);
				
			}
		}
	}

	/// <summary>
	/// Each entry names a GameManager method, such as objChange, called through SendMessage when
	/// its condition holds.
	/// </summary>
	public void Objective_Change_gm()
	{
		for(int i = 0 ; i < FunctionName.Length;i++)
		{
			if(EnableFunction[i] == EnableAfter.AllEnemiesKilled)
			{
				if(gameManager.enemiesDefeated == gameManager.levelEnemies)
				{
					gameManager.SendMessage(FunctionName[i]);
				}
			}

			else if(EnableFunction[i] == EnableAfter.NumberOfEnemies)
			{
				if (gameManager.enemiesDefeated == numberOfEnemies_Function[i]) 
				{
					gameManager.SendMessage(FunctionName[i]);
				}
			}

			else if(EnableFunction[i] == EnableAfter.ThisEnemyKilled)
			{
				
					gameManager.SendMessage(FunctionName[i]);
				
			}
		}
	}

	/// <summary>
	/// Each listed enemy either starts RunCirclesNavMesh or, when otherAttackAfterDead is set,
	/// takes the player as its AICharacterControl target with StartingAction cleared.
	/// </summary>
	public void Enemy_Run_Attack()
	{
		for(int i = 0 ; i < enableObject_Animation.Length;i++)
		{
		    
			if(enableAfter_Animation[i] == EnableAfter.AllEnemiesKilled)
			{
				if(gameManager.enemiesDefeated == gameManager.levelEnemies)
				{
					if(!otherAttackAfterDead)
					{
						enableObject_Animation[i].GetComponent<RunCirclesNavMesh>().enabled = true;
					}
					else
					{
						enableObject_Animation[i].GetComponent <UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = player.transform;
						enableObject_Animation[i].GetComponent<Animator>().SetBool("StartingAction",false);
					}
				}
			}

			else if(enableAfter_Animation[i] == EnableAfter.NumberOfEnemies)
			{
				if (gameManager.enemiesDefeated == numberOfEnemies_Animations[i]) 
				{
					if(!otherAttackAfterDead)
					{
						enableObject_Animation[i].GetComponent<RunCirclesNavMesh>().enabled = true;
					}
					else
					{
						enableObject_Animation[i].GetComponent <UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = player.transform;
						enableObject_Animation[i].GetComponent<Animator>().SetBool("StartingAction",false);
					}
				}
			}

			else if(enableAfter_Animation[i] == EnableAfter.ThisEnemyKilled)
			{
				
					if(!otherAttackAfterDead)
					{
						enableObject_Animation[i].GetComponent<RunCirclesNavMesh>().enabled = true;
					}
					else
					{
						enableObject_Animation[i].GetComponent <UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = player.transform;
						enableObject_Animation[i].GetComponent<Animator>().SetBool("StartingAction",false);
					}
				
			}
		}
	}
}
