using UnityEngine;

public class miniCameraScript : MonoBehaviour
{
    public Transform MiniMapTarget; //target will be set in inspector

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// LateUpdate follows the target after it has moved. Only its x, z and yaw are copied, and
    /// height, pitch and roll stay.
    /// </summary>
    void LateUpdate()
    {
        transform.position = new Vector3(MiniMapTarget.position.x, transform.position.y, MiniMapTarget.position.z); //get target position to camera postion
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, MiniMapTarget.eulerAngles.y, transform.eulerAngles.z); //rotate target if left or right turn
    }
}
