using UnityEngine;

public class FollowCharacter : MonoBehaviour {

    public Transform MainTarget; //target will be set in inspector
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Runs after the target has moved this frame. Copies the target's x, z and yaw, and keeps its
    /// own height, pitch and roll.
    /// </summary>
    void LateUpdate()
    {
        transform.position = new Vector3(MainTarget.position.x, transform.position.y, MainTarget.position.z); //get target position to camera postion
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, MainTarget.eulerAngles.y, transform.eulerAngles.z); //rotate target if left or right turn
    }
}
