using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This script makes sure that there is an event system in the scene. An event system is necessary to use UI.
/// If it can't find an existing event system, it instantiates a new one.
/// </summary>
public class EventSystemChecker : MonoBehaviour {
    public GameObject eventSystem;


    private IEnumerator Start()
    {
        // Waiting until the end of the frame lets event systems created by other objects' Start
        // exist before the check.
        yield return new WaitForEndOfFrame();

        if (FindObjectOfType<EventSystem>() == null)
        {
            Instantiate(eventSystem);
        }

    }
}
