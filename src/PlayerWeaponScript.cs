/*
 * Fires the player's weapon as an instant hit along the main camera's view. Fire applies the rules
 * for each type: rifle and pistol shoot on every call, while the stun gun fires only when canfire
 * is set and then waits through a two-second firestart cooldown shown by slider_stunt. fire_all
 * plays the shot effects, casts the ray up to limit, and either damages a tagged target or places
 * a mark on a solid surface.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerWeaponScript : MonoBehaviour
{
	public PlayerWeaponScript.WeaponType weaponType;

	public List<string> enemyTags;

	public int damage;

	public AudioClip fireSound;

	public GameObject muzzleFlash;

	public GameObject hitMark;

	public GameObject hitMark_Gun;

	public GameObject slider_stunt;

	/// <summary>
	/// Maximum length of the ray in world units; targets farther away are not hit.
	/// </summary>
	public float limit;

	public bool canfire = true;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void fire_all()
	{
		base.GetComponent<AudioSource>().PlayOneShot(this.fireSound);
		this.muzzleFlash.SetActive(true);
		RaycastHit raycastHit;
		// Only the first collider along the ray is used, so nearer cover blocks targets behind it.
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out raycastHit, this.limit))
		{
			if (this.enemyTags.Contains(raycastHit.collider.tag))
			{
				// A tag in enemyTags other than Enemy, Pedestrian or NPC is hit with no effect.
				if (raycastHit.collider.CompareTag("Enemy"))
				{
					if (this.weaponType == PlayerWeaponScript.WeaponType.Rifle || this.weaponType == PlayerWeaponScript.WeaponType.Pistol)
					{
						raycastHit.collider.gameObject.GetComponent<EnemyAI>().GetHit(this.damage);
					}
					else if (this.weaponType == PlayerWeaponScript.WeaponType.StunGun)
					{
						EnemyAI enemy = raycastHit.collider.gameObject.GetComponent<EnemyAI>();
						// IsTaser_Dead is set before GetHit, so the enemy's hit handling already
						// sees it.
						enemy.IsTaser_Dead = true;
						enemy.GetHit(this.damage);
						// The mark sits 0.025 units off the surface along its normal, turned so
						// its up axis matches the normal. It is parented under the target's
						// mixamorig:Hips child so it moves with the body, so that child must
						// exist.
						GameObject mark = (GameObject)UnityEngine.Object.Instantiate(this.hitMark, raycastHit.point + raycastHit.normal * 0.025f, Quaternion.FromToRotation(Vector3.up, raycastHit.normal));
						mark.transform.parent = raycastHit.collider.gameObject.transform.FindChild("mixamorig:Hips").transform;
					}
				}
				else if (raycastHit.collider.CompareTag("Pedestrian"))
				{
					if (this.weaponType == PlayerWeaponScript.WeaponType.Rifle || this.weaponType == PlayerWeaponScript.WeaponType.Pistol)
					{
						raycastHit.collider.gameObject.GetComponent<NPCScript2>().OnDeath();
					}
					else if (this.weaponType == PlayerWeaponScript.WeaponType.StunGun)
					{
						raycastHit.collider.gameObject.GetComponent<NPCScript2>().IsTaser_Dead = true;
						raycastHit.collider.gameObject.GetComponent<NPCScript2>().OnDeath();
						GameObject mark = (GameObject)UnityEngine.Object.Instantiate(this.hitMark, raycastHit.point + raycastHit.normal * 0.025f, Quaternion.FromToRotation(Vector3.up, raycastHit.normal));
						mark.transform.parent = raycastHit.collider.gameObject.transform.FindChild("mixamorig:Hips").transform;
					}
				}
				else if (raycastHit.collider.CompareTag("NPC"))
				{
					if (this.weaponType == PlayerWeaponScript.WeaponType.Rifle || this.weaponType == PlayerWeaponScript.WeaponType.Pistol)
					{
						raycastHit.collider.gameObject.GetComponent<NPCScript>().GetHit(this.damage);
					}
					else if (this.weaponType == PlayerWeaponScript.WeaponType.StunGun)
					{
						raycastHit.collider.gameObject.GetComponent<NPCScript>().IsTaser_Dead = true;
						raycastHit.collider.gameObject.GetComponent<NPCScript>().GetHit(this.damage);
						GameObject mark = (GameObject)UnityEngine.Object.Instantiate(this.hitMark, raycastHit.point + raycastHit.normal * 0.025f, Quaternion.FromToRotation(Vector3.up, raycastHit.normal));
						mark.transform.parent = raycastHit.collider.gameObject.transform.FindChild("mixamorig:Hips").transform;
					}
				}
			}
			else if (!raycastHit.collider.isTrigger)
			{
				// A trigger collider whose tag is not in enemyTags ends the shot with no mark.
				// Solid surfaces get hitMark from the rifle or pistol and hitMark_Gun from the
				// stun gun.
				if (this.weaponType == PlayerWeaponScript.WeaponType.Rifle || this.weaponType == PlayerWeaponScript.WeaponType.Pistol)
				{
					UnityEngine.Object.Instantiate(this.hitMark, raycastHit.point + raycastHit.normal * 0.025f, Quaternion.FromToRotation(Vector3.up, raycastHit.normal));
				}
				else if (this.weaponType == PlayerWeaponScript.WeaponType.StunGun)
				{
					UnityEngine.Object.Instantiate(this.hitMark_Gun, raycastHit.point + raycastHit.normal * 0.025f, Quaternion.FromToRotation(Vector3.up, raycastHit.normal));
				}
			}
		}
	}

	public void Fire()
	{
		if (this.weaponType == PlayerWeaponScript.WeaponType.Rifle || this.weaponType == PlayerWeaponScript.WeaponType.Pistol)
		{
			this.fire_all();
			return;
		}
		if (this.weaponType == PlayerWeaponScript.WeaponType.StunGun && this.canfire)
		{
			this.fire_all();
			this.canfire = false;
			base.StartCoroutine(this.firestart());
			this.slider_stunt.GetComponent<Image>().enabled = true;
			this.slider_stunt.GetComponent<Animation>().Play("reload_Stunt");
			return;
		}
	}

	public IEnumerator firestart()
	{
		// Allows firing again after two seconds and hides the reload image.
		yield return new WaitForSeconds(2f);
		this.canfire = true;
		this.slider_stunt.GetComponent<Image>().enabled = false;
	}

	public enum WeaponType
	{
		Rifle,
		Pistol,
		StunGun
	}
}
