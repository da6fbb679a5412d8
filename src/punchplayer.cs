using UnityEngine;

public class punchplayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PunchDownPlayer()
    {
    }
    public void PunchUpPlayer()
    {
    }
}
