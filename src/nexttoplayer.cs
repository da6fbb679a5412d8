using UnityEngine;

public class nexttoplayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //trigger to active text gameobject
    public GameObject textshow;
    /// <summary>
    /// Counts Player entries. Only the second entry completes the level, and later entries never
    /// start it again.
    /// </summary>
    public int enter;
    bool istriggeronce;
    // trigger event for textactive for text
    void OnTriggerEnter(Collider col)

    {
        // Clears ismove, h and v on the player's ThirdPersonUserControl, which must be present on
        // the player.
        if (col.gameObject.CompareTag ("Player"))
        {
            //getting player object component to store the usercontrol
            col.gameObject.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().ismove = false;
            col.gameObject.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().h = 0;
            col.gameObject.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().v = 0;
            textshow.SetActive(true); // text section  is acvtive
            enter = enter + 1;
            if (enter == 2)
                GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete", 2);
        }
    }
}
