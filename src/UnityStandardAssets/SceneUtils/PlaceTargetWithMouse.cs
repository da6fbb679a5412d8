using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        //If set, will be informed of the position when the position changes.
        public GameObject setTargetOn;

        public float surfaceOffset = 1.5f;


        // Update is called once per frame
        private void Update()
        {
            // Acts only on the frame the left mouse button goes down.
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }

            // Lifts the target off the hit surface along its normal; on flat ground with offset
            // 1.5 it sits 1.5 units up.
            transform.position = hit.point + hit.normal*surfaceOffset;
            if (setTargetOn != null)
            {
                setTargetOn.SendMessage("SetTarget", transform);
            }
        }
    }
}
