/*
 * Handles triggers for a driven car. Above speed 2 it kills pedestrians and deals 1000 damage to
 * enemies. Water stops the camera scripts and starts LevelFailed. Lingering in a Target zone below
 * speed 2 starts LevelComplete. Speed is the Rigidbody velocity magnitude, so a car at exactly 2
 * does neither.
 */
using UnityEngine;

public class CarScript : MonoBehaviour
{

    public GameManager gameManager;
    bool sunk;

    public GameObject waterSplash;

    bool atPickupPoint;
    bool pickedUp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Pedestrian"))
        {
            if (gameObject.GetComponent<Rigidbody>().velocity.magnitude > 2)
            {
                col.gameObject.GetComponent<NPCScript2>().OnDeath();
            }
        }
        if(col.gameObject.CompareTag("Enemy"))
        {
            Debug.Log("EnemyFrom CarScript");
            if (GetComponent<Rigidbody>().velocity.magnitude > 2)
            {
                // Enemies carrying a StairDismount also get hitbycar set, and their child named
                // Camera is activated if there is one; other enemies only take the damage.
                if (col.GetComponent<StairDismount>()) 
                {
                    Debug.Log("collision");
                    col.GetComponent<EnemyAI>().hitbycar = true;
                    col.GetComponent<EnemyAI>().GetHit(1000);

                    if (col.gameObject.transform.Find("Camera"))
                    {
                        col.gameObject.transform.Find("Camera").gameObject.SetActive(true);
                    }
                    
                }
                else
                {
                    col.GetComponent<EnemyAI>().GetHit(1000);
                }
            }

         }

        if (col.gameObject.CompareTag("Water"))
        {
            // sunk makes the water failure fire only once for this car.
            if (!sunk)
            {
                sunk = true;

                gameManager.UIController.GetComponent<UIController>().cam.GetComponent<DoneCameraMovement>().enabled = false;
                gameManager.UIController.GetComponent<UIController>().cam.GetComponent<EVP.VehicleCameraController>().enabled = false;
                // Starting the coroutine by name passes 1.0 as its single argument.
                gameManager.StartCoroutine("LevelFailed", 1.0f);
                Instantiate(waterSplash, transform.position, Quaternion.identity);
            }
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("Target"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 2)
            {
                // OnTriggerStay repeats every physics step, so only the ended flag keeps
                // LevelComplete and the arrow increments from being started again on each step.
                if (!gameManager.ended)
                {
                    gameManager.StartCoroutine("LevelComplete", 2.0f);
                    // Either arrow may be unassigned; each one that is present gets
                    // IncrementTarget.
                    if(gameManager.arrow)
                        gameManager.arrow.IncrementTarget();
                    if (gameManager.arrow2D)
                        gameManager.arrow2D.IncrementTarget();
                }
            }
        }
    }
}
