/*
 * Each time the object is enabled, it waits time seconds, then destroys or deactivates itself.
 * With startdelay, its Camera also stays off for its first three seconds.
 */
using System.Collections;
using UnityEngine;

public class DisableMe : MonoBehaviour
{
    public bool destroy;

    public float time;

    public bool startdelay;
    void Start()
    {
        if (startdelay)
        {
            GetComponent<Camera>().enabled = false;
            StartCoroutine(cameraopen());
        }
    }

    public IEnumerator cameraopen()
    {
        yield return new WaitForSeconds(3.0f);
        GetComponent<Camera>().enabled = true;
    }

    void OnEnable()
    {
        // Deactivating the object stops its coroutines, so each re-enable starts a fresh countdown
        // here.
        StartCoroutine(Disable());
    }
    void Update()
    {

    }
    IEnumerator Disable()
    {
        yield return new WaitForSeconds(time);
        if (destroy)
        {
            Destroy(gameObject);
        }
        else
            gameObject.SetActive(false);
    }
}
