using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// In-game UI of a level, on the object named "UIController": the level end panels, the throw
/// count, and the cameras that switch over when the player takes a car.
/// </summary>
public class UIController : MonoBehaviour
{
	public static int characternumber;
	public GameObject car;
	public GameObject cam;
	public GameObject mapcamera;
	public GameObject totalshoes;
	public GameObject throwButton;
	public GameObject InGameUI;
	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;

	/// <summary>
	/// The map camera follows the car.
	/// </summary>
	public void maptransformChange()
	{
		mapcamera.GetComponent<FollowTarget>().target = car.transform;
	}

	/// <summary>
	/// The camera stops following the player and follows the car, which stops being traffic.
	/// </summary>
	public void EnableCar()
	{
		cam.GetComponent<DoneCameraMovement>().enabled = false;
		cam.GetComponent<EVP.VehicleCameraController>().enabled = true;
		cam.GetComponent<EVP.VehicleCameraController>().target = car.transform;
		if (car.GetComponent<CarAIScript>())
		{
			car.GetComponent<CarAIScript>().CarStolen();
		}
	}

	/// <summary>
	/// Shows the complete panel and unlocks the next level, if the build has one after this (scene 0
	/// is the front end); the saved count never goes down.
	/// </summary>
	public void LevelComlete()
	{
		InGameUI.SetActive(false);
		levelCompletePanel.SetActive(true);
		int unlocked = Mathf.Min(Application.loadedLevel + 1, Application.levelCount - 1);
		if (unlocked > PlayerPrefs.GetInt("LevelsUnlocked"))
		{
			PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
		}
	}

	public void LevelFailed()
	{
		InGameUI.SetActive(false);
		levelFailedPanel.SetActive(true);
	}
}
