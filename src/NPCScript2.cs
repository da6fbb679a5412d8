/*
 * One-shot death for a simpler pedestrian. OnDeath plays a death animation, can fail the level,
 * and spawns blood and a hit sound. It then removes movement, physics and collider at once, and
 * the sound, animator and script after 2 seconds.
 */
using UnityEngine;

public class NPCScript2 : MonoBehaviour {

    public bool isDead;
    public GameObject bloodParticle;
    public AudioClip[] getHitAudio;
    public bool IsTaser_Dead;
	public bool failedcall;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void OnDeath()
    {
        // isDead stops repeated calls from replaying the effects.
        if (!isDead)
        {
            isDead = true;
            if (!IsTaser_Dead)
                GetComponent<Animator>().SetBool("Dead", true);
            else
                GetComponent<Animator>().SetBool("DeadTease", true);
			if(failedcall)
			{
				GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed",2);
			}
            // Destroy only takes effect at the end of the frame, so the body is made kinematic
            // first to stop physics right away.
            GetComponent<Rigidbody>().isKinematic = true;
            Instantiate(bloodParticle, new Vector3(transform.position.x + 0.007f, transform.position.y + 1.37f, transform.position.z - 0.13f), Quaternion.identity);
			if(getHitAudio.Length>0)
				GetComponent<AudioSource>().PlayOneShot(getHitAudio[Random.Range(0,getHitAudio.Length)]);
            // The components are removed in an order where the pedestrian movement, physics and
            // collision go immediately.
            Destroy(GetComponent<PedestrianObject>());
            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<CapsuleCollider>());
            Destroy(GetComponent<AudioSource>(), 2f);
            // The sound, animator and script remain 2 seconds so the hit clip and the death
            // animation can play.
            Destroy(GetComponent<Animator>(), 2f);
            Destroy(GetComponent<NPCScript2>(),2f);
        }
    }
}
