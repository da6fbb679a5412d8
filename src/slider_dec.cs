using UnityEngine;
using UnityEngine.UI;
public class slider_dec : MonoBehaviour {

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider>();
        StartInvokeReapting();

	}
    public Slider slider;
    public void StartInvokeReapting()
    {
        //start invoke repting by cancel to strt the slide timer when the playerstay in he aggregated zone
        InvokeRepeating("sliderminus", 0.1f, 4f);
    }
    // slider value minus function that will called the cancel or start by calling
    public void sliderminus()
    {        
        // Relies on the Slider clamping to its minimum. With a minimum above 0 the value never
        // equals 0.
        if (slider.value != 0)
        {
            slider.value = slider.value - 0.05f;
        }
        else
        {
            //cancel invoke repeating when the slider riched to zero
            CancelInvoke("sliderminus");            
            GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed", 2.5f);
        }
            
    }
	// Update is called once per frame
	void Update () {
		
	}

   
}
