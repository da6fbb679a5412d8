using UnityEngine;


/// <summary>
/// Awake also runs in the editor, so the Rigidbody and collider get configured when the component
/// is added, not only at play time.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
public class PedestrianVehicleCheckTrigger : MonoBehaviour
{
	

	/// <summary>
	/// If left unassigned, Awake falls back to a PedestrianNode on this same object.
	/// </summary>
	public PedestrianNode m_node;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
        //Vehicle Check
		if(!m_node && GetComponent<PedestrianNode>())
			m_node = GetComponent<PedestrianNode>();

		// No gravity, so this trigger's body does not fall away from its node.
		if(GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().useGravity = false;
		
		if(GetComponent<Collider>())
			GetComponent<Collider>().isTrigger = true;

	}

    /// <summary>
    /// Raises the trigger enter event.
    /// </summary>
    /// <param name="a_obj">Col.</param>
    void OnTriggerEnter(Collider a_obj)
    {
        //Vehicle Check

        //not set
        if (!m_node)
            return;

       

    }



    /// <summary>
    /// Raises the trigger exit event.
    /// </summary>
    /// <param name="a_obj">Col.</param>
    void OnTriggerExit(Collider a_obj)
    {
        //Vehicle Check

        //not set
        if (!m_node)
            return;


      
      

    }

    


}
