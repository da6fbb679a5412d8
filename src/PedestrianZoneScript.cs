/*
 * Turns NPCs on and off as they cross this object's trigger. When an object tagged NPC enters, its
 * Animator is enabled, its Rigidbody is made non-kinematic and a fixed list of named direct
 * children is activated. Leaving the trigger reverses each step with the same list. The component
 * keeps no state of its own; each handler acts only on the collider Unity passes in.
 */
using UnityEngine;

public class PedestrianZoneScript : MonoBehaviour {


    void OnTriggerEnter(Collider col)
    {
        // CompareTag limits the work to NPC-tagged objects; every other collider passing through
        // is ignored.
        if (col.gameObject.CompareTag("NPC"))
        {

            // Enabling the Animator and clearing isKinematic hand the NPC back to animation and
            // physics while it is inside the zone.
            col.gameObject.GetComponent<Animator>().enabled = true;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;

            // FindChild looks up each name among the immediate children only, so deeper parts are
            // not found. Any name the NPC lacks is skipped, which lets one list serve NPCs built
            // from different sets of parts.
            if (col.transform.FindChild("Tops"))
                col.transform.FindChild("Tops").gameObject.SetActive(true);
            if (col.transform.FindChild("Bottoms"))
                col.transform.FindChild("Bottoms").gameObject.SetActive(true);
            if (col.transform.FindChild("Body"))
                col.transform.FindChild("Body").gameObject.SetActive(true);
            if (col.transform.FindChild("Shoes"))
                col.transform.FindChild("Shoes").gameObject.SetActive(true);
            if (col.transform.FindChild("Eyes"))
                col.transform.FindChild("Eyes").gameObject.SetActive(true);

            if (col.transform.FindChild("Hair_1"))
                col.transform.FindChild("Hair_1").gameObject.SetActive(true);
            if (col.transform.FindChild("Hair_2"))
                col.transform.FindChild("Hair_2").gameObject.SetActive(true);
            if (col.transform.FindChild("Hair"))
                col.transform.FindChild("Hair").gameObject.SetActive(true);
            if (col.transform.FindChild("WhiteClown"))
                col.transform.FindChild("WhiteClown").gameObject.SetActive(true);
            if (col.transform.FindChild("Mesh"))
                col.transform.FindChild("Mesh").gameObject.SetActive(true);

            if (col.transform.FindChild("Tunic"))
                col.transform.FindChild("Tunic").gameObject.SetActive(true);
            if (col.transform.FindChild("Hats"))
                col.transform.FindChild("Hats").gameObject.SetActive(true);
            if (col.transform.FindChild("Beards"))
                col.transform.FindChild("Beards").gameObject.SetActive(true);

            

        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter with the same tag check and child list, so a name added to one method
    /// must be added to the other or that part stays in the wrong state.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("NPC"))
        {

            // With the Animator disabled and the body kinematic, animation and physics no longer
            // move the NPC while it is outside the zone.
            col.gameObject.GetComponent<Animator>().enabled = false;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;


            // Deactivating these children hides them and the objects below them until the NPC
            // enters again.
            if (col.transform.FindChild("Tops"))
                col.transform.FindChild("Tops").gameObject.SetActive(false);
            if (col.transform.FindChild("Bottoms"))
                col.transform.FindChild("Bottoms").gameObject.SetActive(false);
            if (col.transform.FindChild("Body"))
                col.transform.FindChild("Body").gameObject.SetActive(false);
            if (col.transform.FindChild("Shoes"))
                col.transform.FindChild("Shoes").gameObject.SetActive(false);
            if (col.transform.FindChild("Eyes"))
                col.transform.FindChild("Eyes").gameObject.SetActive(false);

            if (col.transform.FindChild("Hair_1"))
                col.transform.FindChild("Hair_1").gameObject.SetActive(false);
            if (col.transform.FindChild("Hair_2"))
                col.transform.FindChild("Hair_2").gameObject.SetActive(false);
            if (col.transform.FindChild("Hair"))
                col.transform.FindChild("Hair").gameObject.SetActive(false);
            if (col.transform.FindChild("WhiteClown"))
                col.transform.FindChild("WhiteClown").gameObject.SetActive(false);
            if (col.transform.FindChild("Mesh"))
                col.transform.FindChild("Mesh").gameObject.SetActive(false);

            if (col.transform.FindChild("Tunic"))
                col.transform.FindChild("Tunic").gameObject.SetActive(false);
            if (col.transform.FindChild("Hats"))
                col.transform.FindChild("Hats").gameObject.SetActive(false);
            if (col.transform.FindChild("Beards"))
                col.transform.FindChild("Beards").gameObject.SetActive(false);
        }
    }

}
