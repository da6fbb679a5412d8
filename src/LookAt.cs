using UnityEngine;

/// <summary>
/// Arrow that keeps pointing at the current mission point of the GameManager.
/// </summary>
public class LookAt : MonoBehaviour
{
	public GameManager gameManager;
	public int currentTarget;

	void Update()
	{
		if (currentTarget < gameManager.missionPoints.Length)
		{
			Aim(gameManager.missionPoints[currentTarget].transform.position);
		}
	}

	protected virtual void Aim(Vector3 point)
	{
		transform.LookAt(point);
	}

	/// <summary>
	/// Moves on to the next mission point, never past the last.
	/// </summary>
	public void IncrementTarget()
	{
		if (currentTarget < gameManager.missionPoints.Length - 1)
		{
			currentTarget++;
		}
	}
}
