using UnityEngine;

public class CarDoorButtonScript : MonoBehaviour {

    public GameObject carDoor;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void EnterCarButtonPressed()
    {
        // carDoor is set by CarDoorScript when the player enters a door trigger.
        carDoor.GetComponent<CarDoorScript>().EnterCar();
    }
}
