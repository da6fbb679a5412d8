/*
 * Controls a civilian NPC that panics when aimed at, runs between safe points, and dies from
 * damage or from a fast PlayerCar. Its starting pose comes from animplay and AnimBool, falling
 * back to PanicStand. On the first death, per-entry EnableAfter rules compare the GameManager's
 * enemiesDefeated count to decide which objects appear and whether the guide arrows advance. The
 * NPC's movement, collider and this script are then disabled.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class NPCScript : MonoBehaviour {

	public GameManager gameManager;
	public bool isTargeted = false;
	public Transform[] safePoints;
	private Animator animator;
	private NavMeshAgent nma;
	private HealthManager hm;
    private AICharacterControl aicc;
	public bool canBeTargeted = true;
	/// <summary>
	/// A value of -1 means no safe point has been chosen yet.
	/// </summary>
	public int currentSafePoint = -1;
	public bool canBeHit = true,IsTaser_Dead;
	public GameObject bloodParticle;
	public bool isDead;
    //EnableAfterEnemiesKilled
    public GameObject[] instantiateObject;
    /// <summary>
    /// AllEnemiesKilled compares enemiesDefeated with levelEnemies. NumberOfEnemies compares it
    /// with the matching numberOfEnemies entry. ThisEnemyKilled fires unconditionally.
    /// </summary>
    public enum EnableAfter
    {
        AllEnemiesKilled = -1,
        ThisEnemyKilled = 0,
        NumberOfEnemies = 1
    }
    /// <summary>
    /// These arrays are indexed in step with instantiateObject, and enableAfter and
    /// numberOfEnemies2 with enableObject, so each must be at least as long as its object array.
    /// </summary>
    public EnableAfter[] instantiateAfter;
    public int[] numberOfEnemies1;
    public GameObject[] enableObject;
    public EnableAfter[] enableAfter;
    public int[] numberOfEnemies2;
    public bool updateArrow;
    public EnableAfter updateAfter;
    public int numberOfEnemies3;
    //END
    public AudioClip[] getHitAudio;
	public bool isfailed;
	public GameObject failed_text;
    public string animplay;
    public string AnimBool;
	// Use this for initialization
	void Start ()
    {
		animator		=	GetComponent<Animator> ();
		nma				=	GetComponent<NavMeshAgent> ();
        aicc = GetComponent<AICharacterControl>();
        hm = GetComponent<HealthManager>();

		// AnimBool is cleared again on the first hit in GetHit, which releases the custom starting
		// pose.
		if(animplay != string.Empty)
		{
			animator.SetBool(AnimBool,true);
			animator.Play(animplay);
			Debug.Log("if" + gameObject.name);
        }
        else if (animplay == string.Empty)
        {
            Debug.Log("else" + gameObject.name);
            animator.SetBool("PanicStand", true);
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartPanicAfraid()
    {
        isTargeted = true;
		animator.SetBool ("PanicAfraid", true);
	}

	public void StopPanicAfraid()
    {
        isTargeted = false;
        animator.SetBool ("PanicAfraid", false);
	}

	public void OutOfAim()
    {
        StopPanicAfraid();
    }

	public void RunToSafePoint()
    {
        canBeTargeted = false;
		animator.SetBool ("PanicStand", false);
		OutOfAim ();
		
		int randNum;
		// With two or more points, the draw repeats until it differs from the current point. For
		// example, with three points and current 1 it ends on 0 or 2. With one point, index 0 is
		// reused and currentSafePoint is not updated, so at least one point is required.
		if(safePoints.Length > 1)
        {
			do{
				randNum = Random.Range(0, safePoints.Length);
			}while(randNum == currentSafePoint);
			currentSafePoint = randNum;
		}else{
			randNum = 0;
		}
		animator.SetBool ("PanicStand", false);
		animator.SetBool ("PanicAfraid", false);
        aicc.SetTarget(safePoints[randNum]);
		// canBeTargeted stays false until the NPC enters a SafePoint trigger.
		nma.speed = 1f;
    }

    void OnTriggerEnter(Collider col)
    {
		
		Debug.Log("han");
		if (col.gameObject.CompareTag ("SafePoint")) {
			Debug.Log("bhai");
			// Reaching any safe point makes the NPC targetable again and returns it to the
			// standing panic pose.
			canBeTargeted = true;
			animator.SetBool ("PanicStand", true);
		}
    }

    public void SetCanBeHit()
    {
        // GetHit itself does not read canBeHit, and the flag returns to true after 0.4 seconds.
        canBeHit = false;
        StartCoroutine("CanBeHit");
    }

    IEnumerator CanBeHit()
    {
        yield return new WaitForSeconds(0.4f);
        canBeHit = true;
    }

    public void GetHit(int damage)
    {
        animator.SetTrigger("GetHit");
        animator.SetBool(AnimBool, false);
        // Blood, damage and sound apply only while health is above 0. For example, health 30 hit
        // for 50 drops to -20 and enters the death branch in the same call.
        if (hm.health > 0)
        {
            Instantiate(bloodParticle, new Vector3(transform.position.x + 0.007f, transform.position.y + 1.37f, transform.position.z - 0.13f), Quaternion.identity);
            hm.health -= damage;
			if(getHitAudio.Length>0)
			{
				GetComponent<AudioSource>().PlayOneShot(getHitAudio[Random.Range(0,getHitAudio.Length)]);
			}
        }
        if (hm.health <= 0)
        {
            if (!isDead)
            {
                // isDead makes the reward block run once. Clearing the tag stops tag-based hit
                // checks, such as HitCheck's, from matching this NPC.
                isDead = true;
                gameObject.tag = "Untagged";
                //InstantiateObject
                for (int i = 0; i < instantiateObject.Length; i++)
                {
                    // enemiesDefeated is read as it stands at this call, because nothing here
                    // changes it.
                    if (instantiateAfter[i] == EnableAfter.AllEnemiesKilled)
                    {
                        if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                        {
                            // localPosition is copied between objects, so the item lands 1 unit
                            // above the NPC only if both share the same parent space.
                            instantiateObject[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 1.0f, transform.localPosition.z);
                            instantiateObject[i].SetActive(true);
                        }
                    }
                    else if (instantiateAfter[i] == EnableAfter.NumberOfEnemies)
                    {
                        if (gameManager.enemiesDefeated == numberOfEnemies1[i])
                        {
                            instantiateObject[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 1.0f, transform.localPosition.z);
                            instantiateObject[i].SetActive(true);
                        }
                    }
                    else if (instantiateAfter[i] == EnableAfter.ThisEnemyKilled)
                    {
                        {
                            instantiateObject[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 1.0f, transform.localPosition.z);
                            instantiateObject[i].SetActive(true);
                        }
                    }
                }
                //END InstantiateObject

                //Enable GameObjects
                for (int i = 0; i < enableObject.Length; i++)
                {
                    if (enableAfter[i] == EnableAfter.AllEnemiesKilled)
                    {
                        if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                        {
                            enableObject[i].SetActive(true);
                        }
                    }
                    else if (enableAfter[i] == EnableAfter.NumberOfEnemies)
                    {
                        if (gameManager.enemiesDefeated == numberOfEnemies2[i])
                        {
                            enableObject[i].SetActive(true);
                        }
                    }
                    else if (enableAfter[i] == EnableAfter.ThisEnemyKilled)
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                //END
                //Update Arrow Target
                if (updateArrow)
                {
                    // When the rule matches, each assigned arrow (3D and 2D) advances one target,
                    // and a missing arrow is skipped.
                    if (updateAfter == EnableAfter.AllEnemiesKilled)
                    {
                        if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                        {
                            if (gameManager.arrow)
                                gameManager.arrow.IncrementTarget();
                            if (gameManager.arrow2D)
                                gameManager.arrow2D.IncrementTarget();
                        }
                    }
                    else if (updateAfter == EnableAfter.NumberOfEnemies)
                    {
                        if (gameManager.enemiesDefeated == numberOfEnemies3)
                        {
                            if (gameManager.arrow)
                                gameManager.arrow.IncrementTarget();
                            if (gameManager.arrow2D)
                                gameManager.arrow2D.IncrementTarget();
                        }
                    }
                    else if (updateAfter == EnableAfter.ThisEnemyKilled)
                    {
                        if (gameManager.arrow)
                            gameManager.arrow.IncrementTarget();
                        if (gameManager.arrow2D)
                            gameManager.arrow2D.IncrementTarget();
                    }
                }
                //END
            }
            // IsTaser_Dead picks the taser death state instead of the normal one. This runs on
            // every lethal call, not just the first.
            if (!IsTaser_Dead)
                animator.SetBool("Dead", true);
            else
                animator.SetBool("DeadTease", true);
            // Stopping the AI and agent and dropping the collider freezes the body, while the
            // animator keeps playing the death state.
            GetComponent<AICharacterControl>().enabled = false;
            GetComponent<NavMeshAgent>().speed = 0f;
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<NPCScript>().enabled = false;
			// isfailed marks an NPC whose death fails the level. LevelFailed is started on the
			// GameManager with argument 2, and the failure text is shown.
			if(isfailed)
			{
				GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed",2);
				failed_text.SetActive(true);
			}
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("PlayerCar"))
        {
			// Only a PlayerCar moving faster than 2 units per second kills, and 1000 damage clears
			// health up to 1000 in one call.
			if(col.gameObject.GetComponent<Rigidbody>().velocity.magnitude > 2f)
				GetHit(1000);
        }
    }
}
