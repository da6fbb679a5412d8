using UnityEngine;
using UnityEngine.UI;

public class playerstay : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}

    //adding character speed for both character
	public GameObject[] characterspeed;
    //setting the speed 
	public bool s_set;
	void Update () {

	}

    //statement to set the speed for the  character
	public	void speedset()
	{
		// A toggle: the first call stops every agent, and the next call sets fixed speeds on
		// indices 0 to 2.
		if (s_set==false)
				
				{
		foreach (GameObject a in characterspeed)
			{
				a.GetComponent <NavMeshAgent>().speed = 0 ;
                s_set=true;
                headerchange.sprite = character1header;
				
				}
				}
				
				
		else if (s_set==true)
		{   
			// These indices require at least three entries in characterspeed.
			characterspeed[0].GetComponent <NavMeshAgent>().speed = 0.85f ;
			characterspeed[1].GetComponent <NavMeshAgent>().speed = 1f ;
			characterspeed[2].GetComponent <NavMeshAgent>().speed = 0.7f ;
			s_set=false;
            headerchange.sprite = character2header;
		}
		
	}

    public Image headerchange;
    public Sprite character1header;
    public Sprite character2header;
}
