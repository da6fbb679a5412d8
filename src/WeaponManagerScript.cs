using UnityEngine;

/// <summary>
/// Holds the current weapon and watches what it points at: lookingAtEnemy while a ray along this
/// object's forward, within the weapon's limit, meets one of the weapon's enemy tags. A bystander
/// under that ray panics until the ray leaves it.
/// </summary>
public class WeaponManagerScript : MonoBehaviour
{
	public PlayerWeaponScript weapon;
	public bool lookingAtEnemy;
	NPCScript aimedNPC;

	void Update()
	{
		RaycastHit hit;
		NPCScript npc = null;
		lookingAtEnemy = false;
		if (Physics.Raycast(transform.position, transform.forward, out hit, weapon.limit))
		{
			lookingAtEnemy = weapon.enemyTags.Contains(hit.collider.tag);
			npc = hit.collider.GetComponent<NPCScript>();
		}
		if (npc && !npc.canBeTargeted)
		{
			npc = null;
		}
		if (npc != aimedNPC)
		{
			if (aimedNPC)
			{
				aimedNPC.OutOfAim();
			}
			if (npc)
			{
				npc.StartPanicAfraid();
			}
			aimedNPC = npc;
		}
	}

	public void FireButton()
	{
		weapon.Fire();
	}
}
