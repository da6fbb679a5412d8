/*
 * Loads a scene by build index when a number key is pressed: key 0 loads scene 0, and keys 9 down
 * to 5 load scenes 1 to 5.
 */
using UnityEngine;

public class ReloadLvl : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        // The else-if chain loads at most one scene per frame.
        if (Input.GetKeyDown("0") )
            Application.LoadLevel(0);

        else if (Input.GetKeyDown("9"))
            Application.LoadLevel(1);

        else if (Input.GetKeyDown("8"))
            Application.LoadLevel(2);

        else if (Input.GetKeyDown("7"))
            Application.LoadLevel(3);

        else if (Input.GetKeyDown("6"))
            Application.LoadLevel(4);

        else if (Input.GetKeyDown("5"))
            Application.LoadLevel(5);

    }
}
