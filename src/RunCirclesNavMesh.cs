using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Patrol: while enabled, sends the character to each waypoint in turn, round in circles.
/// </summary>
public class RunCirclesNavMesh : MonoBehaviour
{
	public Transform[] waypoint;
	int current;

	void Update()
	{
		if (waypoint.Length == 0)
		{
			return;
		}
		if (Vector3.Distance(transform.position, waypoint[current].position) <= GetComponent<NavMeshAgent>().stoppingDistance)
		{
			current = (current + 1) % waypoint.Length;
		}
		GetComponent<AICharacterControl>().SetTarget(waypoint[current]);
	}
}
