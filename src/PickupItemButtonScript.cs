using UnityEngine;

public class PickupItemButtonScript : MonoBehaviour {
    public PickupItemScript pickupItem;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// UI button hook that forwards the press to the linked pickup.
    /// </summary>
    public void PickupItemButtonPressed()
    {
        pickupItem.CollectItemPicked();
    }
}
