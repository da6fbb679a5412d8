/*
 * Shows a shared interact button while the player is in this door's trigger. The button's press
 * calls EnterCar, which hands the car to the UIController, changes the GameManager capsule value,
 * and parents the player to the car and hides it.
 */
using UnityEngine;

public class CarDoorScript : MonoBehaviour {

    public GameManager gameManager;
    public GameObject interactButton;


    public GameObject car;


    // Use this for initialization
    void Start ()
    {
	
	}

    void OnEnable()
    {
    }
	
	// Update is called once per frame
	void Update () {}


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // The button is pointed at this door before it is shown, so a press reaches the door
            // most recently entered.
            interactButton.GetComponent<CarDoorButtonScript>().carDoor = this.gameObject;
            interactButton.SetActive(true);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            interactButton.SetActive(false);
        }
    }
    public void EnterCar()
    {
        gameManager.UIController.GetComponent<UIController>().car = car;
        gameManager.UIController.GetComponent<UIController>().maptransformChange();
        gameManager.CapsuleCchange(1.23f);
        gameManager.UIController.GetComponent<UIController>().EnableCar();
        gameManager.player.transform.parent = car.transform;
        gameManager.player.SetActive(false);
    }
}
