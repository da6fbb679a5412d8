using UnityEngine;

public class PassengerDoorScript : MonoBehaviour {
    public GameObject car;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Passengers are parented to the car and hidden, so they travel with it.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag ("OtherPlayer"))
        {
            col.gameObject.transform.parent = car.transform;
            col.gameObject.SetActive(false);
        }
    }
}
