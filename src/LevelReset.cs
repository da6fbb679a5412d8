/*
 * Reloads the current scene asynchronously when this object is clicked through the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelReset : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData data)
    {
        Application.LoadLevelAsync(Application.loadedLevelName);
    }

    private void Update()
    {
    }

}
