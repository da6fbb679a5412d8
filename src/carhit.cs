/*
 * Applies damage to this enemy's HealthManager and plays a random hit sound. On the first death it
 * counts the enemy in GameManager, may start level completion, and turns configured objects on or
 * off. Start must run before GetHit, because it caches both components. The toggle lists are
 * parallel arrays: enableObject[i] takes its rule from enableAfter[i] and its count from
 * numberOfEnemies2[i], and disableobject[i] pairs the same way with disableAfter[i] and
 * numberOfEnemies4[i].
 */
using UnityEngine;

public class carhit : MonoBehaviour {
    private GameManager gameManager;
    private HealthManager hm;
    /// <summary>
    /// Guards the death branch so that this enemy is counted only once, even if it is hit again.
    /// </summary>
    public bool isDead;
    public AudioClip[] getHitAudio;
    public GameObject[] enableObject;
    public EnableAfter[] enableAfter;
    public int[] numberOfEnemies2;
    public GameObject[] disableobject;
    public DisableAfter[] disableAfter;
    public int[] numberOfEnemies4;
    // Use this for initialization
    void Start()
    {
        hm = GetComponent<HealthManager>();
        // GameManager is looked up by object name once at start and shared by every hit.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update () {
    }

    //function for hit damage
    public void GetHit(int damage)
    {
        hm.health -= damage;

        // Health of exactly zero passes both this check and the death check, so two sounds play.
        if (hm.health >= 0)
        {
            GetComponent<AudioSource>().PlayOneShot(getHitAudio[Random.Range(0, getHitAudio.Length)]);
        }
        if (hm.health <= 0 && !isDead)
        {
            isDead = true;
            // Clamps negative health to zero: 5 health taking 8 damage ends at 0, not -3.
            hm.health = 0;
            gameManager.enemiesDefeated++;
            GetComponent<AudioSource>().PlayOneShot(getHitAudio[Random.Range(0, getHitAudio.Length)]);
            if(gameManager.completeIfEnemiesDefeated && gameManager.levelEnemies == gameManager.enemiesDefeated)
            {
                // Starts GameManager's LevelComplete coroutine by name, with argument 2.
                gameManager.StartCoroutine("LevelComplete",2);
            }
            for (int i = 0; i < enableObject.Length; i++)
            {
                if(enableAfter[i] == EnableAfter.AllEnemiesKilled)
                {
                    if(gameManager.enemiesDefeated==gameManager.levelEnemies)
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.NumberOfEnemies)
                {
                    // Fires only on an exact match, for example when the third defeat meets a
                    // stored count of 3.
                    if (gameManager.enemiesDefeated == numberOfEnemies2[i])
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.ThisEnemyKilled)
                {
                        // ThisEnemyKilled enables the object on this death, whatever the counts.
                        enableObject[i].SetActive(true);
                }
            }


            for (int i = 0; i < disableobject.Length; i++)
            {
                if (disableAfter[i] == DisableAfter.AllEnemiesKilledDisableAfter)
                {
                    if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.NumberOfEnemiesDisableAfter)
                {
                    if (gameManager.enemiesDefeated == numberOfEnemies4[i])
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.ThisEnemyKilledDisableAfter)
                {
                    disableobject[i].SetActive(false);
                }
            }

        }
    }
   
    public enum DisableAfter
    {
        AllEnemiesKilledDisableAfter = -1, ThisEnemyKilledDisableAfter = 0, NumberOfEnemiesDisableAfter=1
    }
    public enum EnableAfter
    {
        AllEnemiesKilled=-1,ThisEnemyKilled=0,NumberOfEnemies=1
    }
}
