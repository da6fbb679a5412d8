using UnityEngine;

public class MenuSceneLoader : MonoBehaviour
{
    public GameObject menuUI;
    GameObject m_Go;


    //Awake() is called immediately after prefab creation
    private void Awake()
    {
        if (m_Go == null)
        {
            // Spawns the menu UI prefab once, when this loader wakes.
            m_Go = Instantiate(menuUI);
        }
    }
}
