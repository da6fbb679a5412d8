/*
 * Holds the player's combat and objective state. Public setters switch the limb hit flags that
 * PlayerAttackCheck reads. GetHit lowers the HealthManager's health and fails the level at zero,
 * and trigger tags decide level completion or failure through GameManager coroutines. A counted
 * stock of throw items is spawned with physics forces and mirrored in the UIController text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
	private Animator animator;

	private HealthManager hm;

	/// <summary>
	/// While this is false, GetHit ignores all damage; CanGetHitTrue and CanGetHitFalse switch it.
	/// </summary>
	public bool canGetHit = true;

	[HideInInspector]
	public bool rightHandHitting;

	[HideInInspector]
	public bool leftHandHitting;

	[HideInInspector]
	public bool rightFootHitting;

	[HideInInspector]
	public bool leftFootHitting;

	public GameObject bloodParticle;

	public GameManager gameManager;

	public AudioClip[] getHitAudio;

	public LookAt arrow;

	public PlayerWeaponScript[] weapons;

	public int maxThrowObjects;

	public int throwObjectsLeft;

	public GameObject[] throwItems;

	public int currentThrowItemIndex;

	public Transform throwItemSpawnPosition;

	public float throwItemForceY;

	public float throwItemForceZ;

	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
		this.hm = base.GetComponent<HealthManager>();
	}

	private void Update()
	{
	}

	public void SetRightHandHittingTrue()
	{
		this.rightHandHitting = true;
	}

	public void SetRightHandHittingFalse()
	{
		this.rightHandHitting = false;
	}

	public void SetLeftHandHittingTrue()
	{
		this.leftHandHitting = true;
	}

	public void SetLeftHandHittingFalse()
	{
		this.leftHandHitting = false;
	}

	public void SetRightFootHittingTrue()
	{
		this.rightFootHitting = true;
	}

	public void SetRightFootHittingFalse()
	{
		this.rightFootHitting = false;
	}

	public void SetLeftFootHittingTrue()
	{
		this.leftFootHitting = true;
	}

	public void SetLeftFootHittingFalse()
	{
		this.leftFootHitting = false;
	}

	public void GetHit(int damage)
	{
		if (!this.canGetHit)
		{
			return;
		}
		// Clearing every hit flag stops a limb from still dealing damage through PlayerAttackCheck
		// after its attack is interrupted.
		this.rightHandHitting = false;
		this.rightFootHitting = false;
		this.leftHandHitting = false;
		this.leftFootHitting = false;
		this.animator.SetBool("Attack1", false);
		this.animator.SetBool("Attack2", false);
		this.animator.SetBool("Throw", false);
		this.animator.SetTrigger("GetHit");
		// Damage, blood and sound apply only while health is positive. getHitAudio must not be
		// empty, because Random.Range(0, 0) returns index 0.
		if (this.hm.health > 0)
		{
			UnityEngine.Object.Instantiate(this.bloodParticle, new Vector3(base.transform.position.x + 0.007f, base.transform.position.y + 1.37f, base.transform.position.z - 0.13f), Quaternion.identity);
			this.hm.health -= damage;
			base.GetComponent<AudioSource>().PlayOneShot(this.getHitAudio[UnityEngine.Random.Range(0, this.getHitAudio.Length)]);
		}
		// Health that drops below zero is clamped to 0. For example, 30 health taking 50 damage
		// goes to -20 and then to 0. The Dead animation and LevelFailed after 4 follow, unless the
		// game has already ended.
		if (this.hm.health <= 0)
		{
			this.hm.health = 0;
			if (!this.gameManager.ended)
			{
				this.animator.SetBool("Dead", true);
				this.gameManager.StartCoroutine("LevelFailed", 4f);
				Debug.Log("Level Failed");
			}
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Target"))
		{
			if (!this.gameManager.ended)
			{
				this.gameManager.StartCoroutine("LevelComplete", 1f);
				if (this.arrow)
				{
					this.arrow.gameObject.SetActive(false);
				}
				if (this.gameManager.arrow)
				{
					this.gameManager.arrow.gameObject.SetActive(false);
				}
				if (this.gameManager.arrow2D)
				{
					this.gameManager.arrow2D.gameObject.SetActive(false);
				}
				Debug.Log("Level Complete");
			}
		}
		else if (col.gameObject.CompareTag("Laser"))
		{
			if (!this.gameManager.ended)
			{
				this.gameManager.alarmSound.SetActive(true);
				this.gameManager.alarmLights.SetActive(true);
				// The siren runs on this component, while the failure is scheduled on the
				// GameManager.
				base.StartCoroutine(this.StartSiren());
				this.gameManager.StartCoroutine("LevelFailed", 3f);
				Debug.Log("Level Failed");
			}
		}
	}

	private void OnTriggerExit(Collider col)
	{
		// Leaving the boundary fails the level without checking ended.
		if (col.gameObject.CompareTag("Boundary"))
		{
			this.gameManager.StartCoroutine("LevelFailed", 1f);
		}
	}

	private IEnumerator StartSiren()
	{
		yield return new WaitForSeconds(1f);
		RenderSettings.ambientLight = Color.red;
		yield return new WaitForSeconds(1f);
		RenderSettings.ambientLight = Color.white;
		// Each pass starts a new copy of itself, so the ambient light keeps switching between red
		// and white every second until the coroutines on this object stop.
		base.StartCoroutine(this.StartSiren());
	}

	public void ThrowItem()
	{
		// With no items left, nothing happens. After the decrement the counter text is updated,
		// and at zero the throw button is hidden.
		if (this.throwObjectsLeft > 0)
		{
			this.throwObjectsLeft--;
			this.gameManager.UIController.totalshoes.GetComponent<Text>().text = this.throwObjectsLeft.ToString();
			if (this.throwObjectsLeft == 0)
			{
				this.gameManager.UIController.throwButton.SetActive(false);
				this.gameManager.UIController.totalshoes.GetComponent<Text>().text = "0";
			}
			GameObject item = (GameObject)UnityEngine.Object.Instantiate(this.throwItems[this.currentThrowItemIndex], this.throwItemSpawnPosition.position, Quaternion.identity);
			// The force adds a fixed upward part to a push along the camera's view. With
			// throwItemForceY 200, throwItemForceZ 500 and a camera facing (0,0,1), the force is
			// (0,200,500). Each torque axis gets a random integer from 50 to 149, because the int
			// overload of Random.Range excludes its upper bound.
			item.GetComponent<Rigidbody>().AddForce(new Vector3(0f, this.throwItemForceY, 0f) + this.throwItemForceZ * Camera.main.transform.forward);
			item.GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.Range(50, 150), UnityEngine.Random.Range(50, 150), UnityEngine.Random.Range(50, 150));
		}
	}

	/// <summary>
	/// Always shows the throw button and caps the stock at maxThrowObjects. With 3 left and a
	/// maximum of 5, adding 4 gives 7, which is stored as 5.
	/// </summary>
	public void AddThrowObjects(int n)
	{
		this.gameManager.UIController.throwButton.SetActive(true);
		this.throwObjectsLeft += n;
		if (this.throwObjectsLeft > this.maxThrowObjects)
		{
			this.throwObjectsLeft = this.maxThrowObjects;
		}
		this.gameManager.UIController.totalshoes.GetComponent<Text>().text = this.throwObjectsLeft.ToString();
	}

	public void DeadAnimPlayed()
	{
		this.animator.SetBool("DeadAnimPlayed", true);
	}

	public void CanGetHitTrue()
	{
		this.canGetHit = true;
	}

	public void CanGetHitFalse()
	{
		this.canGetHit = false;
	}
}
