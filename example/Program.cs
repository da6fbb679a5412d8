// The start: plays the engine's part for the game's scripts. It builds the objects that the
// scenes would hold, steps the engine stand-in, and delivers contacts and clicks.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

static class Program
{
	/// <summary>
	/// FrontEnd and Level set these again at every load, because a load destroys every object.
	/// After step 3, menu refers to the new front end's buttons.
	/// </summary>
	static MainMenuController menu;
	static GameObject player, target, completePanel;

	/// <summary>
	/// The active flag is set before any component is added. An inactive object such as MainMenu
	/// therefore gets no Awake, OnEnable or Start until it is activated.
	/// </summary>
	static GameObject Make(string name, bool active = true)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		return go;
	}

	/// <summary>Scene 0: the loading screen, then the main menu, whose first level button the scene
	/// holds open.</summary>
	static void FrontEnd()
	{
		Make("GAv4").AddComponent<GoogleAnalyticsV4>();
		GameObject mainMenu = Make("MainMenu", false);
		menu = mainMenu.AddComponent<MainMenuController>();
		mainMenu.AddComponent<AudioSource>();
		menu.levelsButt = new GameObject[5];
		// Only Level1 starts interactable. The printout after each front-end load shows the state
		// the menu leaves them in.
		for (int i = 0; i < menu.levelsButt.Length; i++)
		{
			menu.levelsButt[i] = Make("Level" + (i + 1));
			menu.levelsButt[i].AddComponent<Button>().interactable = i == 0;
		}
		menu.studentbutton = Make("Student");
		menu.studentbutton.AddComponent<Button>().interactable = false;
		menu.teacherbutton = Make("Teacher");
		menu.teacherbutton.AddComponent<Button>().interactable = false;
		menu.removeAdsButton = Make("RemoveAds", false);
		menu.fadein = Make("Fade");
		menu.fadein.AddComponent<EasyTween>();
		GameObject loadingScreen = Make("Loading");
		loadingScreen.AddComponent<loading>().Mainmenu = mainMenu;
		menu.loading = loadingScreen;
	}

	/// <summary>Level 1: the managers, the camera, the player and the target.</summary>
	static void Level()
	{
		var gameManager = Make("GameManager").AddComponent<GameManager>();
		var ui = Make("UIController").AddComponent<UIController>();
		ui.InGameUI = Make("InGameUI");
		// Kept in a static so that Main can check the panel after the level is completed.
		ui.levelCompletePanel = completePanel = Make("LevelComplete", false);
		ui.levelFailedPanel = Make("LevelFailed", false);
		gameManager.UIController = ui;
		Make("_Main Camera").AddComponent<Camera>();
		player = Make("ThirdPersonController");
		player.tag = "Player";
		player.AddComponent<HealthManager>().health = 100;
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<ThirdPersonUserControl>();
		player.AddComponent<PlayerScript>().gameManager = gameManager;
		gameManager.player = player;
		target = Make("Target");
		target.tag = "Target";
		target.AddComponent<BoxCollider>().isTrigger = true;
	}

	/// <summary>
	/// Gives, for example, "Level1 open, Level2 locked", with one entry per button.
	/// </summary>
	static string Interactable() =>
		string.Join(", ", Array.ConvertAll(menu.levelsButt, b => b.name + (b.GetComponent<Button>().interactable ? " open" : " locked")));

	/// <summary>A level button's click: only an open button starts its level.</summary>
	static void ClickLevel(int level)
	{
		// Levels are numbered from 1, so level 1 reads levelsButt[0].
		bool open = menu.levelsButt[level - 1].GetComponent<Button>().interactable;
		Console.WriteLine("Level" + level + " button clicked: " + (open ? "open, level " + level + " starts" : "locked, nothing happens"));
		if (open) menu.LoadLevel(level);
	}

	static int Main()
	{
		// Index 0 is the front end and 1 to 5 are the levels. levelCount is therefore 6, and
		// LevelComlete in level 1 stores Min(1 + 1, 5) = 2 as LevelsUnlocked.
		Host.levelNames = new[] { "MainMenu", "Level1", "Level2", "Level3", "Level4", "Level5" };
		Host.buildLevel = index => { if (index == 0) FrontEnd(); else Level(); };

		Console.WriteLine("== Step 1: the front end opens");
		// LoadLevel only queues the load. The Step below carries it out at its end and builds
		// FrontEnd, and Run(16.1) then steps 805 frames of 0.02 seconds.
		Application.LoadLevel(0);
		Host.Step(0.02f);
		Host.Run(16.1f);
		Console.WriteLine("Main menu active: " + menu.gameObject.activeSelf + "; " + Interactable());

		Console.WriteLine("== Step 2: level 1 is played to its target");
		ClickLevel(1);
		// target and player exist only once a Step has carried out the level load and built Level.
		// A later Step then wakes those objects.
		Host.Step(0.02f);
		Host.Step(0.02f);
		target.transform.position = player.transform.position;
		// Nothing detects the overlap, so the contact is delivered by hand, as the engine would
		// send it.
		player.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
		Host.Run(3f);
		Console.WriteLine("Complete panel shown: " + completePanel.activeSelf + "; LevelsUnlocked = " + PlayerPrefs.GetInt("LevelsUnlocked"));

		Console.WriteLine("== Step 3: back to the front end");
		Application.LoadLevel(0);
		Host.Step(0.02f);
		Host.Run(16.1f);
		Console.WriteLine("Main menu active: " + menu.gameObject.activeSelf + "; " + Interactable());
		// Any exception caught from a message or coroutine makes the exit code 1.
		return Host.errors.Count == 0 ? 0 : 1;
	}
}
