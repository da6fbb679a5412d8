/*
 * Lets one limb collider of the player deal melee damage. A collider entering the trigger counts
 * only if its tag is in targetTags and the PlayerScript flag for this limb is set; PlayerScript's
 * SetXHittingTrue and SetXHittingFalse methods switch those flags. ApplyDamage then passes the
 * damage to whichever receiving component the collider carries.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttackCheck : MonoBehaviour
{
	public PlayerAttackCheck.HittingObject hittingObject;

	public PlayerScript ps;

	public List<string> targetTags;

	public int damage = 50;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Components are checked in the order EnemyAI, NPCScript, NPCScript2, carhit, and only the
	/// first one found is hit. EnemyAI and NPCScript are struck only while canBeHit is set, with
	/// SetCanBeHit called before GetHit. NPCScript2 gets OnDeath no matter how much damage is set.
	/// </summary>
	public void ApplyDamage(Collider col)
	{
		if (col.GetComponent<EnemyAI>())
		{
			if (col.GetComponent<EnemyAI>().canBeHit)
			{
				col.GetComponent<EnemyAI>().SetCanBeHit();
				col.gameObject.GetComponent<EnemyAI>().GetHit(this.damage);
				Debug.Log("Player hit");
			}
		}
		else if (col.GetComponent<NPCScript>())
		{
			if (col.GetComponent<NPCScript>().canBeHit)
			{
				col.GetComponent<NPCScript>().SetCanBeHit();
				col.gameObject.GetComponent<NPCScript>().GetHit(this.damage);
				Debug.Log("Player hit");
			}
		}
		else if (col.GetComponent<NPCScript2>())
		{
			col.GetComponent<NPCScript2>().OnDeath();
			Debug.Log("Player hit");
		}
		else if (col.GetComponent<carhit>())
		{
			col.GetComponent<carhit>().GetHit(this.damage);
			Debug.Log("carhit");
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (this.targetTags.Contains(col.gameObject.tag))
		{
			Debug.Log(col.gameObject.name + " " + base.gameObject.name);
			// The limb flag is read only at the moment of entry. A collider already inside when
			// the flag turns on is not hit until it leaves and enters again.
			if (this.hittingObject == PlayerAttackCheck.HittingObject.rightHand)
			{
				if (this.ps.rightHandHitting)
				{
					this.ApplyDamage(col);
				}
			}
			else if (this.hittingObject == PlayerAttackCheck.HittingObject.leftHand)
			{
				if (this.ps.leftHandHitting)
				{
					this.ApplyDamage(col);
				}
			}
			else if (this.hittingObject == PlayerAttackCheck.HittingObject.rightFoot)
			{
				if (this.ps.rightFootHitting)
				{
					this.ApplyDamage(col);
				}
			}
			else if (this.hittingObject == PlayerAttackCheck.HittingObject.leftFoot)
			{
				if (this.ps.leftFootHitting)
				{
					this.ApplyDamage(col);
				}
			}
		}
	}

	public enum HittingObject
	{
		rightHand,
		leftHand,
		rightFoot,
		leftFoot
	}
}
