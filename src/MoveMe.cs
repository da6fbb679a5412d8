/*
 * Moves and/or spins the transform each frame at per-second rates, but only when timeScale is
 * exactly 1, so a pause or slow motion freezes it. direction scales only the z translation.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour {
    
	public bool translate,rotate;
	public Vector3 translation,rotation;
	public float direction = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(translate && Time.timeScale == 1f)
			transform.Translate(translation.x*Time.deltaTime,translation.y*Time.deltaTime,translation.z*direction*Time.deltaTime);
		if(rotate && Time.timeScale == 1f)
			transform.Rotate(rotation.x*Time.deltaTime,rotation.y*Time.deltaTime,rotation.z*Time.deltaTime);
	}
}
