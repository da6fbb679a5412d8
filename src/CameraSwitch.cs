using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects; //set in inspector
    public Text text;    // to display name of cam in the scene

    private int m_CurrentActiveObject;    // which of the objects is currently active


    private void OnEnable()
    {
       text.text = objects[m_CurrentActiveObject].name;
    }

    public void NextCamera()
    {
        // Wraps to the first object after the last; with three objects, index 2 goes back to 0.
        int next = (m_CurrentActiveObject + 1 >= objects.Length) ? 0 : m_CurrentActiveObject + 1;
        // Exactly one object stays active, the one at the new index.
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == next);
        }
        m_CurrentActiveObject = next;
        text.text = objects[m_CurrentActiveObject].name;
    }

}
