/*
 * Ping-pongs an Image's colour between two colours and can deactivate its GameObject after
 * disableDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class colourchange : MonoBehaviour {
    public Image image;
    public Color colorStart = Color.red;
    public Color colorEnd = Color.green;
    public float duration = 1.0f;
    public bool disable;
    public float disableDelay=10;
    void Start()
    {
        image = GetComponent<Image>();
        if (disable)
        {
            StartCoroutine(Disable());
        }
    }
    void Update()
    {
        // PingPong keeps Time.time between 0 and duration, so lerp goes from 0 to 1 and back. With
        // duration 1 at time 1.5, lerp is 0.5.
        float lerp = Mathf.PingPong(Time.time, duration) / duration;
        image.color = Color.Lerp(colorStart, colorEnd, lerp);
    }
    IEnumerator Disable()
    {
        yield return new WaitForSeconds(disableDelay);
        gameObject.SetActive(false);
    }

}
