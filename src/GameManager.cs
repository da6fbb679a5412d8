/*
 * Holds level-wide state that other scripts read and change: the defeated-enemy counter checked by
 * EnemyAI, item counts, a countdown timer, and the ended flag that lets only the first
 * LevelComplete or LevelFailed take effect. Update ends the level when all items are collected or
 * when the timer runs out. CrowdPanic, AlertEnemies and objChange are public entry points that
 * make pedestrians panic, send listed enemies after the player, or show the next objective.
 * Pedestrians are gathered two seconds after Start, so until then the pedestrian list is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.Impl;

public class GameManager : MonoBehaviour 
{
	public UIController UIController;
	public GameObject Canvas;
	public GameObject player;
	public GameObject gameplayAmbience1;
	public GameObject gameplayAmbience2;
	public GameObject alarmSound;
	public GameObject crowdPanicSound;
	public GameObject alarmLights;
	public GameObject detectedSplash;
	bool timeLowSoundStarted;
	public GameObject timerTickSound;
	public bool explode;
	public GameObject explosion;
	bool exploded;
	public Text timerText;
	public float Level_clockTime;
	public bool allowTimer;
	public AudioSource[] audioToDisable;
	public bool ended;
	public int levelEnemies;
	public int enemiesDefeated;
	public bool completeIfEnemiesDefeated;
	public bool use2DArrow = true;
	public LookAt arrow; 
	public LookAt2D arrow2D;
	public static int character_number;
	public bool arrowupdated;
	
	public bool itemCollectionLevel;
	public int totalItemsToCollect;
	public int itemsCollected;
	
	public List<GameObject> pedestrians;
	public bool crowdPanicking;
	public int defaultPanicCooldownTime = 10;
	public int panicCooldownTime = 10;
	
	public GameObject[] missionPoints;
	public GameObject [] enemiesToAlert;
	public bool enemiesAlerted;
	public Text objective;
	public string[] objective_all;
	public int objnumber;
	public List<GameObject> totalEnemies;
	
	void Start ()
	{
		timeLowSoundStarted = false;
		ended = false;
		GameObject.Find ("_Main Camera").GetComponent<Camera> ().farClipPlane = 100f;
		
		StartCoroutine ("GetPedestrians");

	}

	/// <summary>
	/// objnumber rises before it is read, so the first call shows objective_all[1]; objnumber must
	/// stay below the array length.
	/// </summary>
	public void objChange ()
	{
		objective.gameObject.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		objnumber++;
		objective.text = objective_all [objnumber].ToString();
	}
	/// <summary>
	/// Sets the capsule radius on every enemy in totalEnemies and turns the capsule into a trigger.
	/// </summary>
	public void CapsuleCchange(float radus)
	{
		foreach(GameObject enemy in totalEnemies)
		{
			enemy.GetComponent<CapsuleCollider>().radius = radus;
			enemy.GetComponent<CapsuleCollider>().isTrigger = true;
		}
	}
	/// <summary>
	/// Each NPC-tagged object has its Animator disabled, is made kinematic and has its named parts
	/// hidden before being added to pedestrians. FindChild matches direct children only, so deeper
	/// parts stay visible.
	/// </summary>
	IEnumerator GetPedestrians ()
	{
		yield return new WaitForSeconds (2);

		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("NPC"))
		{
			g.GetComponent<Animator>().enabled = false;
			g.GetComponent<Rigidbody>().isKinematic = true;
			if(g.transform.FindChild("Tops"))
			{
				g.transform.FindChild("Tops").gameObject.SetActive(false);
			}
			
			if(g.transform.FindChild("Bottoms"))
			{
				g.transform.FindChild("Bottoms").gameObject.SetActive(false);
			}
			
			if(g.transform.FindChild("Body"))
			{
				g.transform.FindChild("Body").gameObject.SetActive(false);
			}
			
			if(g.transform.FindChild("Shoes"))
			{
				g.transform.FindChild("Shoes").gameObject.SetActive(false);
			}
			
			if(g.transform.FindChild("Eyes"))
			{
				g.transform.FindChild("Eyes").gameObject.SetActive(false);
			}
			
			if(g.transform.FindChild("Hair_1"))
			{
				g.transform.FindChild("Hair_1").gameObject.SetActive(false);
			}
			
			if(g.transform.FindChild("Hair_2"))
			{
				g.transform.FindChild("Hair_2").gameObject.SetActive(false);
			}
			
			if(g.transform.FindChild("Hair"))
			{
				g.transform.FindChild("Hair").gameObject.SetActive(false);
			}
			
			if (g.transform.FindChild("WhiteClown"))
			{
				g.transform.FindChild("WhiteClown").gameObject.SetActive(false);
			}
			
			if (g.transform.FindChild("Mesh"))
			{
				g.transform.FindChild("Mesh").gameObject.SetActive(false);
			}
			
			if (g.transform.FindChild("Tunic"))
			{
				g.transform.FindChild("Tunic").gameObject.SetActive(false);
			}
			
			if (g.transform.FindChild("Hats"))
			{
				g.transform.FindChild("Hats").gameObject.SetActive(false);
			}

			if (g.transform.FindChild("Beards"))
			{
				g.transform.FindChild("Beards").gameObject.SetActive(false);
			}

			pedestrians.Add(g);
		}

	
	}

	void Update ()
	{
		// This condition can hold every frame, but LevelComplete sets ended before its first
		// yield, so only the first coroutine goes past its guard.
		if (itemCollectionLevel && !ended && totalItemsToCollect == itemsCollected) 
		{
			StartCoroutine ("LevelComplete", 2f);

		}
		
		
		if (allowTimer) 
		{
			LevelTimer();
			// Below one second the display already shows 00:00. The explosion fires at most once,
			// and the timer and tick sound stop.
			if (Level_clockTime < 1) 
			{
				if (explode && !exploded) 
				{
					explosion.SetActive (true);
					exploded = true;
				}
				
				if (!ended) 
				{
					StartCoroutine(LevelFailed(2f));
				}
				timerTickSound.SetActive (false);
				allowTimer = false;
			}
		}
	}

	IEnumerator DisableAllAudio()
	{
		yield return new WaitForSeconds(3);
		GameObject.FindGameObjectWithTag("MainCamera").SetActive(false);
	}
	
	/// <summary>
	/// ended is set before the delay, so LevelFailed or a second LevelComplete started during the
	/// wait does nothing.
	/// </summary>
	public IEnumerator LevelComplete(float delayTime)
	{
		if(!ended)
		{
			Debug.Log("LevelCompleeeeete");
			ended = true;
			allowTimer = false;
			
			yield return new WaitForSeconds(delayTime);
			
			UIController.LevelComlete();

			DisableAudio();
			if (player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl> ())
			{
				player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl> ().ismove = false;
			}
		}
	}
	
	public IEnumerator LevelFailed (float delayTime)
	{
		if(!ended)
		{
			ended = true;
			allowTimer = false;

			yield return new WaitForSeconds(delayTime);
			UIController.LevelFailed();
			DisableAudio();
	        if (player && player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>())
	        {
	            player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().ismove = false;
	        }
		}
	}
	
	public void LevelTimer ()
	{
		if (Level_clockTime > 0) 
		{
			Level_clockTime -= Time.deltaTime;
		}
			
		// The cast comes before % and /. For example, 125.7 becomes 125, giving minutes 2 and
		// seconds 5, shown as "02:05".
		int seconds = (int)Level_clockTime % 60;
		int minutes = (int)Level_clockTime / 60;
				
		// The tick sound starts once, when the display first reads 00:22.
		if (minutes == 0 && seconds == 22 && !timeLowSoundStarted) 
		{
			timeLowSoundStarted = true;
			timerTickSound.SetActive (true);
		}
			
		timerText.text = minutes.ToString("00")+":"+seconds.ToString("00");
	}

	public  void DisableAudio ()
	{
		foreach (AudioSource a in audioToDisable)
		{
			a.volume = 0;
		}
	}

	public void CrowdPanic ()
	{
		// The cooldown resets even while a panic runs, so a repeated call lengthens the current
		// panic without restarting the countdown.
		panicCooldownTime = defaultPanicCooldownTime;
		if (crowdPanicking)
		{
			return;
		}

		crowdPanicking = true;
		crowdPanicSound.SetActive (true);
		crowdPanicSound.GetComponent<AudioSource>().volume = 1;
		
		foreach (GameObject g in pedestrians)
		{
            if (!g.GetComponent<NPCScript2>())
            {
                continue;
            }
			
            if (g.GetComponent<NPCScript2>().isDead)
            {
                continue;
            }
			
		    // Random.Range with integer bounds returns 0 or 1, so each living NPCScript2
		    // pedestrian has an even chance of ducking (made kinematic) or panicking.
		    if (Random.Range(0, 2)%2 == 0)
		    {
                g.GetComponent<Rigidbody>().isKinematic = true;
		        g.gameObject.GetComponent<Animator>().SetBool("duck", true);
		    }
            else
            {
                g.gameObject.GetComponent<Animator>().SetBool("panic", true);
            }
		}

		StartCoroutine ("CrowdPanicCountdown");
	}
	
	IEnumerator CrowdPanicCountdown ()
	{
		yield return new WaitForSeconds (1);
		panicCooldownTime -= 1;

		// Volume fades with the cooldown: with a default of 10, after the first second it is 9/10
		// = 0.9, reaching 0 when the panic resets.
		crowdPanicSound.GetComponent<AudioSource>().volume =(float) panicCooldownTime / defaultPanicCooldownTime;
		
		if (panicCooldownTime > 0) 
		{
			StartCoroutine ("CrowdPanicCountdown");
		}
		
		else
		{
			ResetCrowdPanic ();
		}
	}
	
	public void ResetCrowdPanic ()
	{
		crowdPanicking = false;
		panicCooldownTime = defaultPanicCooldownTime;
		crowdPanicSound.SetActive (false);

		foreach (GameObject g in pedestrians)
		{
            if (!g.GetComponent<NPCScript2>())
            {
                continue;
            }
			
            if (g.GetComponent<NPCScript2>().isDead)
            {
                continue;
            }

            g.GetComponent<Rigidbody>().isKinematic = false;
            g.gameObject.GetComponent<Animator>().SetBool("duck", false);
            g.gameObject.GetComponent<Animator>().SetBool("panic", false);
		}
	}

	/// <summary>
	/// Runs once per level. Each listed enemy targets the player, is marked detected, gets speed 2,
	/// and has StartingAction cleared.
	/// </summary>
	public void AlertEnemies ()
	{
		if (!enemiesAlerted)
		{
			enemiesAlerted = true;
			foreach (GameObject g in enemiesToAlert)
			{
				g.GetComponent <UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().target = player.transform;
				g.GetComponent<EnemyAI>().playerDetected = true;
				g.GetComponent<NavMeshAgent>().speed = 2;
				g.GetComponent<Animator> ().SetBool ("StartingAction", false);
			}
		}

	}
}
