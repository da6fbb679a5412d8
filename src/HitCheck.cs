/*
 * A limb trigger that only deals damage when it sits on the right forearm bone, an EnemyAI is
 * assigned, and that AI's hitting flag is set.
 */
using UnityEngine;

public class HitCheck : MonoBehaviour {

	public enum HittingObject{
		rightHand,
		leftHand,
		rightFoot,
		leftFoot
	};
	public HittingObject  hittingObject;
	public PlayerScript ps;
	public EnemyAI eai;
    public string HitObjectTag = "Enemy";
    public string HitObjectTag2 = "OtherPlayer";
    public string HitObjectTag3 = "NPC";
    public int damage = 50;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnTriggerEnter(Collider col){
        if (col.gameObject.CompareTag(HitObjectTag)||col.gameObject.CompareTag(HitObjectTag2)||col.gameObject.CompareTag(HitObjectTag3))
        {
            Debug.Log(col.gameObject.name + " " + gameObject.name);
			if(gameObject.name == "mixamorig:RightForeArm" && eai){
				Debug.Log("eai");
				if(eai.hitting){
					Debug.Log("enemyhitting");
					// This expects the struck object to carry a PlayerScript. Clearing hitting
					// afterwards limits one swing to one target.
					col.gameObject.GetComponent<PlayerScript>().GetHit(damage);
					eai.hitting			=	false;
				}
			}
		}
	}
	
}
