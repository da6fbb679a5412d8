using UnityEngine;

/// <summary>
/// Map arrow: points at the current mission point, turning about the vertical axis only.
/// </summary>
public class LookAt2D : LookAt
{
	protected override void Aim(Vector3 point)
	{
		transform.LookAt(new Vector3(point.x, transform.position.y, point.z));
	}
}
