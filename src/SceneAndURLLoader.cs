/*
 * Turns the child PauseMenu off before loading a scene; if Awake finds none, SceneLoad throws.
 */
using UnityEngine;

public class SceneAndURLLoader : MonoBehaviour
{
    private PauseMenu m_PauseMenu;


    private void Awake()
    {
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    // Loads a certain level.
    public void SceneLoad(string sceneName)
    {
        m_PauseMenu.MenuOff();

        Application.LoadLevel(sceneName);
    }

    // Opens a certain URL.
    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
