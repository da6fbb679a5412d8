/*
 * Blinks a laser: it is visible and colliding for onTime seconds, then hidden and non-colliding
 * for offTime seconds, and repeats.
 */
using UnityEngine;
using System.Collections;

public class LaserEnableDisable : MonoBehaviour {

	public float onTime = 3f, offTime = 2f;

	// Use this for initialization
	void Start () {
		StartCoroutine(Blink());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator Blink(){
		yield return new WaitForSeconds (onTime);
		GetComponent<BoxCollider> ().enabled = false;
		GetComponent<MeshRenderer> ().enabled = false;
		yield return new WaitForSeconds (offTime);
		GetComponent<BoxCollider> ().enabled = true;
		GetComponent<MeshRenderer> ().enabled = true;
		// Each cycle starts a fresh coroutine, and the chain stops when the object is deactivated.
		StartCoroutine(Blink());
	}
}
