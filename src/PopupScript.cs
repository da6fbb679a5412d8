/*
 * When the player enters its trigger, it hides the gameplay UI, shows the popup and sets the
 * global Time.timeScale to the configured value; a value of 0 freezes scaled time.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour
{
	public GameObject gameplayUI;

	public GameObject popup;

	public float timeScale;

	public bool disableTrigger = true;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
			this.ActivatePopup();
			// If disableTrigger is true, the trigger switches itself off so the popup appears only
			// once; if false, it stays active for later entries.
			base.gameObject.SetActive(!this.disableTrigger);
		}
	}

	public void ActivatePopup()
	{
		this.gameplayUI.SetActive(false);
		this.popup.SetActive(true);
		Time.timeScale = this.timeScale;
	}
}
