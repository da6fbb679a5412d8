/*
 * Drives a level's flow through the GameManager and UIController that Level builds. It covers the
 * completion and failure coroutines, the LevelsUnlocked count, the mission arrows, the countdown
 * timer, item collection, pedestrian zones, crowd panic, enemy alerts and objective triggers. Each
 * test calls Level first, because gm, ui and player are set only there. It then steps once before
 * calling handlers. Panels are checked only after runs longer than the delay passed to the
 * coroutine that shows them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class LevelFlowTests : SceneTest
{
	[Fact]
	public void LevelCompleteShowsThePanelUnlocksTheNextLevelAndStopsThePlayer()
	{
		// The level names map build indices to levels. Index 2 is Level2 and index 3 is the last
		// level.
		Host.levelNames = new[] { "MainMenu", "Level1", "Level2", "Level3" };
		Level();
		var music = Add<AudioSource>("Music");
		gm.audioToDisable = new[] { music };
		// Completing index 2 writes 3, the next index, to LevelsUnlocked, as asserted below.
		Application.loadedLevel = 2;
		Host.Step(0.02f);
		// LevelComplete with a delay of 1 sets ended at once. The LevelFailed started next, with
		// no delay, therefore shows nothing, and only the complete panel is up after the run.
		gm.StartCoroutine("LevelComplete", 1f);
		Assert.True(gm.ended);
		gm.StartCoroutine("LevelFailed", 0f);
		Host.Run(1.1f);
		Assert.True(ui.levelCompletePanel.activeSelf);
		Assert.False(ui.levelFailedPanel.activeSelf);
		Assert.False(ui.InGameUI.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
		// Completion silences each AudioSource in audioToDisable by setting its volume to 0, and
		// it stops the player's movement.
		Assert.Equal(0f, music.volume);
		Assert.False(player.GetComponent<ThirdPersonUserControl>().ismove);
	}

	[Fact]
	public void LevelFailedShowsItsPanelAndALaterCompletionChangesNothing()
	{
		Level();
		Host.Step(0.02f);
		// The reverse order: failure ends the level first, so the immediate completion neither
		// shows its panel nor raises LevelsUnlocked from 0.
		gm.StartCoroutine("LevelFailed", 1f);
		gm.StartCoroutine("LevelComplete", 0f);
		Host.Run(1.1f);
		Assert.True(ui.levelFailedPanel.activeSelf);
		Assert.False(ui.levelCompletePanel.activeSelf);
		Assert.False(ui.InGameUI.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.False(player.GetComponent<ThirdPersonUserControl>().ismove);
	}

	[Fact]
	public void LevelsUnlockedNeverGoesDown()
	{
		Level();
		// A stored 5, above the completed index 1, stays at 5 rather than being lowered to 2.
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		Application.loadedLevel = 1;
		ui.LevelComlete();
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void TheLastLevelUnlocksNoLevelPastItAndTheFrontEndOpensEveryButton()
	{
		// With three names, index 2 is the last level. Completing it leaves LevelsUnlocked at 2
		// instead of 3.
		Host.levelNames = new[] { "MainMenu", "Docks", "Airport" };
		Level();
		Application.loadedLevel = 2;
		ui.LevelComlete();
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
		Add<GoogleAnalyticsV4>("GAv4");
		var menu = Add<MainMenuController>("MainMenu");
		menu.levelsButt = new[] { ButtonOff("Docks").gameObject, ButtonOff("Airport").gameObject };
		menu.removeAdsButton = Inactive("RemoveAds");
		Host.Step(0.02f);
		// With 2 unlocked, the menu enables the button at index 1, the second and last. It also
		// shows the remove-ads button, because ads were never removed.
		Assert.True(menu.levelsButt[1].GetComponent<Button>().interactable);
		Assert.True(menu.removeAdsButton.activeSelf);
	}

	[Fact]
	public void ArrowsPointAtTheCurrentMissionPointNeverPastTheLast()
	{
		Level();
		LookAt arrow = Arrow<LookAt>("Arrow");
		LookAt2D map = Arrow<LookAt2D>("Arrow2D");
		// The arrow sits at the origin. Point 0 at (10,10,0) lies 45 degrees up along +x, so the
		// 3D arrow pitches to 315 (that is, -45) with a yaw of 90. The 2D map arrow stays level
		// and only yaws to 90.
		gm.missionPoints[0].transform.position = new Vector3(10f, 10f, 0f);
		gm.missionPoints[1].transform.position = new Vector3(0f, 0f, -10f);
		Host.Step(0.02f);
		Assert.Equal(315f, arrow.transform.eulerAngles.x, 2);
		Assert.Equal(0f, map.transform.eulerAngles.x, 2);
		Assert.Equal(90f, map.transform.eulerAngles.y, 2);
		// Two increments over two points stop at index 1. The arrow then faces (0,0,-10), which is
		// a yaw of 180.
		arrow.IncrementTarget();
		arrow.IncrementTarget();
		Host.Step(0.02f);
		Assert.Equal(1, arrow.currentTarget);
		Assert.Equal(180f, arrow.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TimerCountsDownTicksAt22AndExplodesAndFailsOnce()
	{
		Level();
		gm.allowTimer = true;
		// After the first 0.02 step, 83.48 seconds remain, shown as 01:23: minutes and whole
		// seconds, with the fraction dropped.
		gm.Level_clockTime = 83.5f;
		gm.timerText = Add<Text>("Timer");
		gm.timerTickSound = Inactive("Tick");
		gm.explode = true;
		gm.explosion = Inactive("Explosion");
		Host.Step(0.02f);
		Assert.Equal("01:23", gm.timerText.text);
		// 83.48 less 61 leaves 22.48, shown as 00:22. By this point the tick sound is on.
		Host.Run(61f);
		Assert.Equal("00:22", gm.timerText.text);
		Assert.True(gm.timerTickSound.activeSelf);
		// When time runs out, the explosion shows, the level ends and the tick sound stops.
		Host.Run(21.6f);
		Assert.True(gm.explosion.activeSelf);
		Assert.True(gm.ended);
		Assert.False(gm.timerTickSound.activeSelf);
		// The explosion is switched off by hand, so the later check proves it is not set again.
		// The failed panel still follows after 2.1.
		gm.explosion.SetActive(false);
		Host.Run(2.1f);
		Assert.False(gm.explosion.activeSelf);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void ItemCollectionLevelCompletesOnTheLastItem()
	{
		Level();
		gm.itemCollectionLevel = true;
		// Two items to collect. Each needs the player staying in its trigger before the shared
		// button picks it.
		gm.totalItemsToCollect = 2;
		var button = Add<PickupItemButtonScript>("Interact");
		PickupItemScript[] items = { Pickup("Bag1", button.gameObject), Pickup("Bag2", button.gameObject) };
		Host.Step(0.02f);
		foreach (PickupItemScript item in items)
		{
			// Checked before each pickup: ended stays false until the second and last item is
			// taken.
			Assert.False(gm.ended);
			Touch(item, player, "OnTriggerStay");
			button.PickupItemButtonPressed();
			Host.Step(0.02f);
		}
		Assert.True(gm.ended);
		Host.Run(2.1f);
		Assert.True(ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void FarPedestriansAreFrozenAndHiddenUntilTheirZone()
	{
		Level();
		// A pedestrian tagged NPC is listed in gm.pedestrians during the 2.1 run and then frozen.
		// Its animator is off, its rigidbody kinematic, and its Tops and Hair children are hidden.
		GameObject npc = Make("Walker", "NPC");
		npc.AddComponent<Animator>();
		npc.AddComponent<Rigidbody>();
		GameObject tops = Make("Tops", "Untagged", npc), hair = Make("Hair", "Untagged", npc);
		var zone = Add<PedestrianZoneScript>("Zone");
		Host.Run(2.1f);
		Assert.Contains(npc, gm.pedestrians);
		Assert.False(npc.GetComponent<Animator>().enabled);
		Assert.True(npc.GetComponent<Rigidbody>().isKinematic);
		Assert.False(tops.activeSelf || hair.activeSelf);

		// Entering the zone wakes the pedestrian and shows its children. Leaving freezes and hides
		// it again.
		Touch(zone, npc.transform);
		Assert.True(npc.GetComponent<Animator>().enabled && tops.activeSelf && hair.activeSelf);
		Assert.False(npc.GetComponent<Rigidbody>().isKinematic);
		Touch(zone, npc.transform, "OnTriggerExit");
		Assert.False(npc.GetComponent<Animator>().enabled || tops.activeSelf);
	}

	[Fact]
	public void CrowdPanicFadesAndResetsAndANewPanicRestartsTheCountdown()
	{
		Level();
		gm.crowdPanicSound = Add<AudioSource>("PanicSound").gameObject;
		Animator alive = Pedestrian("Alive").GetComponent<Animator>();
		NPCScript2 dead = Pedestrian("Dead");
		// The dead pedestrian is skipped by the panic below: only the living one gets duck or
		// panic set.
		dead.isDead = true;
		gm.pedestrians.AddRange(new[] { alive.gameObject, dead.gameObject });
		Host.Step(0.02f);
		gm.CrowdPanic();
		Assert.True(alive.GetBool("duck") || alive.GetBool("panic"));
		Assert.False(dead.GetComponent<Animator>().GetBool("duck") || dead.GetComponent<Animator>().GetBool("panic"));
		// After 3.2 the panic sound's volume reads 0.7.
		Host.Run(3.2f);
		Assert.Equal(0.7f, gm.crowdPanicSound.GetComponent<AudioSource>().volume, 3);
		// A second panic 1 later reads 0.9, higher than before, so the fade starts over instead of
		// going on from 0.7.
		gm.CrowdPanic();
		Host.Run(1f);
		Assert.Equal(0.9f, gm.crowdPanicSound.GetComponent<AudioSource>().volume, 3);
		// After the further 9.5, the panic flag is cleared, the sound object is off and both
		// animator bools are reset.
		Host.Run(9.5f);
		Assert.False(gm.crowdPanicking || gm.crowdPanicSound.activeSelf);
		Assert.False(alive.GetBool("duck") || alive.GetBool("panic"));
	}

	[Fact]
	public void AlertedEnemiesTargetThePlayerOnce()
	{
		Level();
		EnemyAI enemy = Enemy();
		enemy.playerDetected = false;
		gm.enemiesToAlert = new[] { enemy.gameObject };
		Host.Step(0.02f);
		// The alert points the AI control at the player, flags detection, sets the agent speed to
		// 2 and clears StartingAction.
		gm.AlertEnemies();
		Assert.Same(player.transform, enemy.GetComponent<AICharacterControl>().target);
		Assert.True(enemy.playerDetected);
		Assert.Equal(2f, enemy.GetComponent<NavMeshAgent>().speed);
		Assert.False(enemy.GetComponent<Animator>().GetBool("StartingAction"));
		// The speed of 5 survives a second alert, so an enemy that has already been alerted is
		// left alone.
		enemy.GetComponent<NavMeshAgent>().speed = 5f;
		gm.AlertEnemies();
		Assert.Equal(5f, enemy.GetComponent<NavMeshAgent>().speed);
	}

	[Fact]
	public void ObjectiveTriggerShowsTheNextObjective()
	{
		Level();
		gm.objective = Add<Text>("Objective");
		gm.objective.gameObject.AddComponent<EasyTween>();
		// The three objectives, in order. The checkpoint below moves the text to index 1.
		gm.objective_all = new[] { "Find the car", "Drive home", "Park" };
		var trigger = Add<objchange>("Checkpoint");
		Host.Step(0.02f);
		// Touching the checkpoint shows objective_all[1] and opens the objective's tween. The
		// trigger object is destroyed, which makes it test false.
		Touch(trigger, player);
		Host.Step(0.02f);
		Assert.Equal("Drive home", gm.objective.text);
		Assert.True(gm.objective.GetComponent<EasyTween>().opened);
		Assert.False(trigger);
	}
}
