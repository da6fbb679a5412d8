// Stand-ins for outside code that the game's scenes use (the engine's standard assets and asset
// store packages), written from how src/ calls them: only those members, doing that work plainly.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>Keeps this object at the target's position plus offset.</summary>
	public class FollowTarget : MonoBehaviour
	{
		public Transform target;
		public Vector3 offset;

		void LateUpdate()
		{
			transform.position = target.position + offset;
		}
	}
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	/// <summary>While enabled, its NavMeshAgent heads for the target.</summary>
	[RequireComponent(typeof(NavMeshAgent))]
	public class AICharacterControl : MonoBehaviour
	{
		public Transform target;

		void Update()
		{
			if (target != null)
				GetComponent<NavMeshAgent>().SetDestination(target.position);
		}

		public void SetTarget(Transform target)
		{
			this.target = target;
		}
	}

	/// <summary>While ismove, reads the Horizontal and Vertical axes into h and v.</summary>
	public class ThirdPersonUserControl : MonoBehaviour
	{
		public bool ismove = true;
		public float h, v;

		void Update()
		{
			if (ismove)
			{
				h = Input.GetAxis("Horizontal");
				v = Input.GetAxis("Vertical");
			}
		}
	}
}

namespace UnityStandardAssets.CrossPlatformInput { }

namespace VacuumShaders { }

namespace EVP
{
	/// <summary>The vehicle camera: UIController points it at the car.</summary>
	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
	}
}

/// <summary>The player camera: CharacterManager points it at the current character.</summary>
public class DoneCameraMovement : MonoBehaviour
{
	public Transform player;
}

public class RagdollHelper : MonoBehaviour
{
	public bool ragdolled;
}

/// <summary>Closing the pause menu resumes time.</summary>
public class PauseMenu : MonoBehaviour
{
	public void MenuOff()
	{
		Time.timeScale = 1f;
	}
}

// Behaviours that the game only finds, enables, disables or destroys.
public class SmoothFollow : MonoBehaviour { }

public class SAICSmartAICar : MonoBehaviour { }

public class StairDismount : MonoBehaviour { }

public class PedestrianObject : MonoBehaviour { }

public class PedestrianNode : MonoBehaviour { }
