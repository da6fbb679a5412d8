/*
 * Drives a world object the player can use. While the player stands in its trigger, it shows the
 * shared interact button and registers itself on that button's PickupItemButtonScript, and a
 * public handler then applies the effect. The handlers differ: some switch configured objects on
 * and off, some play sound or animation, one refills health, one enables weapons, and some ask the
 * GameManager to finish the level. CollectItemPicked raises the GameManager's shared item count
 * and then checks four groups of rules against it, each using an After mode. Entering with the car
 * only shows the getout prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickupItemScript : MonoBehaviour
{
	public GameManager gameManager;

	public GameObject interactButton;

	public GameObject[] activateObjects;

	public GameObject[] deactivateObjects;

	public GameObject changeplayerText;

	public GameObject[] instantiateObject;

	/// <summary>
	/// Runs parallel to instantiateObject: entry i decides when instantiateObject[i] appears, and
	/// numberOfItems1[i] holds the count for NumberOfItems. Both arrays must be at least as long as
	/// instantiateObject, because they are read with the same index i.
	/// </summary>
	public PickupItemScript.After[] instantiateAfter;

	public int[] numberOfItems1;

	public GameObject[] enableObject;

	/// <summary>
	/// Runs parallel to enableObject, with numberOfItems2 as its count array; both must be at least
	/// as long as enableObject.
	/// </summary>
	public PickupItemScript.After[] enableAfter;

	public int[] numberOfItems2;

	public bool updateArrow;

	/// <summary>
	/// Used only when updateArrow is set; numberOfItems3 is its count for NumberOfItems.
	/// </summary>
	public PickupItemScript.After updateAfter;

	public int numberOfItems3;

	public GameObject[] disableobject;

	/// <summary>
	/// Runs parallel to disableobject, with numberOfItems4 as its count array; both must be at
	/// least as long as disableobject.
	/// </summary>
	public PickupItemScript.After[] disableAfter;

	public int[] numberOfItems4;

	public Text getout;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("PlayerCar"))
		{
			this.getout.gameObject.SetActive(true);
			// A PlayerCar-tagged collider only gets the prompt, never the button; OnTriggerExit
			// hides the prompt again.
			this.getout.text = "Get Out Of The Car";
		}
	}

	/// <summary>
	/// Runs on every physics step while the player is inside, so the button keeps pointing at this
	/// pickup and is shown again if something else hid it. When several pickup triggers overlap,
	/// the button acts on whichever one wrote pickupItem last.
	/// </summary>
	private void OnTriggerStay(Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
			if (this.interactButton.GetComponent<PickupItemButtonScript>())
			{
				this.interactButton.GetComponent<PickupItemButtonScript>().pickupItem = base.gameObject.GetComponent<PickupItemScript>();
			}
			this.interactButton.SetActive(true);
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
			this.interactButton.SetActive(false);
		}
		if (col.gameObject.CompareTag("PlayerCar"))
		{
			this.getout.gameObject.SetActive(false);
		}
	}

	public void InteractButtonClicked1()
	{
		foreach (GameObject obj in this.activateObjects)
		{
			obj.SetActive(true);
		}
		foreach (GameObject obj in this.deactivateObjects)
		{
			obj.SetActive(false);
		}
		this.interactButton.SetActive(false);
		// Deactivating this pickup stops its trigger callbacks, so the button is not shown for it
		// again.
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// The button is hidden even after the game has ended; only the effects depend on ended. This
	/// object stays active, so if the player is still inside, the next OnTriggerStay shows the
	/// button again, unless deactivateObjects turns this object off.
	/// </summary>
	public void InteractButtonClicked2()
	{
		this.interactButton.SetActive(false);
		if (!this.gameManager.ended)
		{
			if (base.gameObject.GetComponent<AudioSource>())
			{
				base.gameObject.GetComponent<AudioSource>().Play();
			}
			foreach (GameObject obj in this.activateObjects)
			{
				obj.SetActive(true);
			}
			foreach (GameObject obj in this.deactivateObjects)
			{
				obj.SetActive(false);
			}
		}
	}

	public void InteractButtonClicked3()
	{
		// Turning off the collider first stops OnTriggerStay from showing the button again, while
		// the object stays visible for its Animation. That Animation component must be present,
		// since its result is used without a check.
		base.gameObject.GetComponent<BoxCollider>().enabled = false;
		this.interactButton.SetActive(false);
		foreach (GameObject obj in this.activateObjects)
		{
			obj.SetActive(true);
		}
		foreach (GameObject obj in this.deactivateObjects)
		{
			obj.SetActive(false);
		}
		base.gameObject.GetComponent<Animation>().Play();
		if (base.gameObject.GetComponent<AudioSource>())
		{
			base.gameObject.GetComponent<AudioSource>().Play();
		}
	}

	public void InteractButtonClicked4()
	{
		if (!this.gameManager.ended)
		{
			// The coroutine runs on the GameManager because this object is deactivated on the next
			// line, and coroutines on a deactivated object stop. The 2f is passed to LevelComplete
			// as its argument.
			this.gameManager.StartCoroutine("LevelComplete", 2f);
			base.gameObject.SetActive(false);
		}
	}

	public void HealthPackPicked()
	{
		if (!this.gameManager.ended)
		{
			// Sets health to maxHealth, refilling it fully rather than adding a fixed amount.
			this.gameManager.player.GetComponent<HealthManager>().health = this.gameManager.player.GetComponent<HealthManager>().maxHealth;
			this.interactButton.SetActive(false);
			base.gameObject.SetActive(false);
		}
	}

	public void InteractButtonClicked5()
	{
		if (!this.gameManager.ended)
		{
			// Leaves the button and this object active, so the handler can be used again while the
			// player stays inside.
			this.gameManager.StartCoroutine("LevelComplete", 3f);
		}
	}

	public void CollectItemPicked()
	{
		foreach (GameObject obj in this.activateObjects)
		{
			obj.SetActive(true);
		}
		foreach (GameObject obj in this.deactivateObjects)
		{
			obj.SetActive(false);
		}
		// The count goes up before the rules below, so this pickup counts itself. With
		// totalItemsToCollect at 5, the fifth pickup raises the count from 4 to 5, and every
		// AllItemsPicked rule fires on that pickup.
		this.gameManager.itemsCollected++;
		for (int i = 0; i < this.instantiateObject.Length; i++)
		{
			// Every check is an equality test, so a NumberOfItems rule with numberOfItems1[i] of 3
			// fires only on the third pickup and not on later ones.
			if (this.instantiateAfter[i] == PickupItemScript.After.AllItemsPicked)
			{
				if (this.gameManager.itemsCollected == this.gameManager.totalItemsToCollect)
				{
					// The object is not created here. An existing object is moved one unit above
					// this pickup's local position, copied into its own parent space, and then
					// activated.
					this.instantiateObject[i].transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + 1f, base.transform.localPosition.z);
					this.instantiateObject[i].SetActive(true);
				}
			}
			else if (this.instantiateAfter[i] == PickupItemScript.After.NumberOfItems)
			{
				if (this.gameManager.itemsCollected == this.numberOfItems1[i])
				{
					this.instantiateObject[i].transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + 1f, base.transform.localPosition.z);
					this.instantiateObject[i].SetActive(true);
				}
			}
			else if (this.instantiateAfter[i] == PickupItemScript.After.ThisItemPicked)
			{
				this.instantiateObject[i].transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + 1f, base.transform.localPosition.z);
				this.instantiateObject[i].SetActive(true);
			}
		}
		for (int i = 0; i < this.enableObject.Length; i++)
		{
			if (this.enableAfter[i] == PickupItemScript.After.AllItemsPicked)
			{
				if (this.gameManager.itemsCollected == this.gameManager.totalItemsToCollect)
				{
					this.enableObject[i].SetActive(true);
				}
			}
			else if (this.enableAfter[i] == PickupItemScript.After.NumberOfItems)
			{
				if (this.gameManager.itemsCollected == this.numberOfItems2[i])
				{
					this.enableObject[i].SetActive(true);
				}
			}
			else if (this.enableAfter[i] == PickupItemScript.After.ThisItemPicked)
			{
				this.enableObject[i].SetActive(true);
			}
		}
		// The guidance arrows use the same After logic. Either arrow may be absent, and each one
		// that exists advances to its next target.
		if (this.updateArrow)
		{
			if (this.updateAfter == PickupItemScript.After.AllItemsPicked)
			{
				if (this.gameManager.itemsCollected == this.gameManager.totalItemsToCollect)
				{
					if (this.gameManager.arrow)
					{
						this.gameManager.arrow.IncrementTarget();
					}
					if (this.gameManager.arrow2D)
					{
						this.gameManager.arrow2D.IncrementTarget();
					}
				}
			}
			else if (this.updateAfter == PickupItemScript.After.NumberOfItems)
			{
				if (this.gameManager.itemsCollected == this.numberOfItems3)
				{
					if (this.gameManager.arrow)
					{
						this.gameManager.arrow.IncrementTarget();
					}
					if (this.gameManager.arrow2D)
					{
						this.gameManager.arrow2D.IncrementTarget();
					}
				}
			}
			else if (this.updateAfter == PickupItemScript.After.ThisItemPicked)
			{
				if (this.gameManager.arrow)
				{
					this.gameManager.arrow.IncrementTarget();
				}
				if (this.gameManager.arrow2D)
				{
					this.gameManager.arrow2D.IncrementTarget();
				}
			}
		}
		for (int i = 0; i < this.disableobject.Length; i++)
		{
			if (this.disableAfter[i] == PickupItemScript.After.AllItemsPicked)
			{
				if (this.gameManager.itemsCollected == this.gameManager.totalItemsToCollect)
				{
					this.disableobject[i].SetActive(false);
				}
			}
			else if (this.disableAfter[i] == PickupItemScript.After.NumberOfItems)
			{
				if (this.gameManager.itemsCollected == this.numberOfItems4[i])
				{
					this.disableobject[i].SetActive(false);
				}
			}
			else if (this.disableAfter[i] == PickupItemScript.After.ThisItemPicked)
			{
				this.disableobject[i].SetActive(false);
			}
		}
		// Hidden last, after the rules above have read this transform's position.
		this.interactButton.SetActive(false);
		base.gameObject.SetActive(false);
	}

	public void WeaponPicked()
	{
		foreach (GameObject obj in this.activateObjects)
		{
			obj.SetActive(true);
		}
		foreach (GameObject obj in this.deactivateObjects)
		{
			obj.SetActive(false);
		}
		// Looked up by name on every call, so an object named ThirdPersonController carrying a
		// WeaponManagerScript must exist.
		GameObject.Find("ThirdPersonController").GetComponent<WeaponManagerScript>().enabled = true;
		// The shared count is checked here without being raised. AllItemsPicked and NumberOfItems
		// therefore depend only on collect pickups made earlier.
		if (this.updateArrow)
		{
			if (this.updateAfter == PickupItemScript.After.AllItemsPicked)
			{
				if (this.gameManager.itemsCollected == this.gameManager.totalItemsToCollect)
				{
					if (this.gameManager.arrow)
					{
						this.gameManager.arrow.IncrementTarget();
					}
					if (this.gameManager.arrow2D)
					{
						this.gameManager.arrow2D.IncrementTarget();
					}
				}
			}
			else if (this.updateAfter == PickupItemScript.After.NumberOfItems)
			{
				if (this.gameManager.itemsCollected == this.numberOfItems3)
				{
					if (this.gameManager.arrow)
					{
						this.gameManager.arrow.IncrementTarget();
					}
					if (this.gameManager.arrow2D)
					{
						this.gameManager.arrow2D.IncrementTarget();
					}
				}
			}
			else if (this.updateAfter == PickupItemScript.After.ThisItemPicked)
			{
				if (this.gameManager.arrow)
				{
					this.gameManager.arrow.IncrementTarget();
				}
				if (this.gameManager.arrow2D)
				{
					this.gameManager.arrow2D.IncrementTarget();
				}
			}
		}
		this.interactButton.SetActive(false);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Numbering starts at -1, so ThisItemPicked is 0, the value that a new field or array entry
	/// starts with.
	/// </summary>
	public enum After
	{
		AllItemsPicked = -1,
		ThisItemPicked,
		NumberOfItems
	}
}
