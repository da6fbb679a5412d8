/*
 * Tests the world scripts of a level on hand-built scenes: cars and AI traffic, the plane, pickups
 * and the shared interact button, hacking terminals, story and win triggers, cameras, timed
 * helpers, tweens and scene utilities. Contacts go through Touch, which sends a trigger message
 * with the other object's collider. Time passes through Host.Step and Host.Run, so most tests step
 * once before the first contact. Prefab keeps templates under an inactive holder, and spawned
 * copies are found by their "(Clone)" names.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Utility;
using Xunit;

public class WorldTests : SceneTest
{
	/// <summary>Holds prefabs: active themselves, but not in the running scene.</summary>
	static GameObject Prefab(string name)
	{
		// The holder is deactivated after the child is added. The prefab's own activeSelf stays
		// true, but it is out of the running scene until copied.
		GameObject holder = GameObject.Find("Prefabs") ?? Make("Prefabs");
		GameObject prefab = Make(name, "Untagged", holder);
		holder.SetActive(false);
		return prefab;
	}

	CarAIScript TrafficCar()
	{
		GameObject car = Make("TrafficCar", "Car");
		// A drag of 5 is the value the traffic test expects back once the player has left.
		car.AddComponent<Rigidbody>().drag = 5f;
		car.AddComponent<SAICSmartAICar>();
		Make("engineSound", "Untagged", car);
		Make("skidSound", "Untagged", car);
		var ai = car.AddComponent<CarAIScript>();
		ai.carHorn = Inactive("Horn");
		ai.playerDetectZone = Make("DetectZone");
		// One Driver prefab. The car spawns a copy of it at each spawn point when it is stolen, as
		// the two-door test shows.
		ai.NPC = new[] { Prefab("Driver") };
		ai.NPCSpawnPoint = new[] { Make("DriverDoor").transform };
		return ai;
	}

	GameObject Cameras()
	{
		// The player camera carries both the on-foot movement script and a vehicle camera that
		// starts disabled. Entering a car swaps which of the two is enabled.
		ui.cam = Add<DoneCameraMovement>("PlayerCamera").gameObject;
		ui.cam.AddComponent<EVP.VehicleCameraController>().enabled = false;
		return ui.cam;
	}

	[Fact]
	public void EnteringACarHandsTheCamerasToItAndStealsIt()
	{
		Level();
		Cameras();
		ui.mapcamera = Add<FollowTarget>("MapCamera").gameObject;
		// The map camera follows the player until the car is entered.
		ui.mapcamera.GetComponent<FollowTarget>().target = player.transform;
		CarAIScript car = TrafficCar();
		EnemyAI enemy = Enemy();
		// Listed in totalEnemies, so entering the car changes this enemy's collider.
		gm.totalEnemies.Add(enemy.gameObject);
		GameObject button = Inactive("Interact");
		button.AddComponent<CarDoorButtonScript>();
		var door = Make("Door", "Untagged", car.gameObject).AddComponent<CarDoorScript>();
		door.gameManager = gm;
		door.interactButton = button;
		door.car = car.gameObject;
		Host.Step(0.02f);
		// Touching the door shows the hidden interact button. Pressing that button enters the car.
		Touch(door, player);
		Assert.True(button.activeSelf);
		button.GetComponent<CarDoorButtonScript>().EnterCarButtonPressed();
		// After entering, UIController holds the car and the map camera follows it.
		Assert.Same(car.gameObject, ui.car);
		Assert.Same(car.transform, ui.mapcamera.GetComponent<FollowTarget>().target);
		// Each listed enemy's capsule becomes a trigger with a radius of 1.23.
		Assert.True(enemy.GetComponent<CapsuleCollider>().isTrigger);
		Assert.Equal(1.23f, enemy.GetComponent<CapsuleCollider>().radius);
		// The on-foot camera script is off, and the vehicle camera is on and aimed at the car.
		Assert.False(ui.cam.GetComponent<DoneCameraMovement>().enabled);
		Assert.True(ui.cam.GetComponent<EVP.VehicleCameraController>().enabled);
		Assert.Same(car.transform, ui.cam.GetComponent<EVP.VehicleCameraController>().target);
		// The car's AI state is None, its smart AI is disabled and its detect zone hidden. A
		// Driver copy is spawned, and the player is parented to the car and hidden.
		Assert.Equal(CarAIScript.CarAIState.None, car.carAIState);
		Assert.False(car.GetComponent<SAICSmartAICar>().enabled || car.playerDetectZone.activeSelf);
		Assert.NotNull(GameObject.Find("Driver(Clone)"));
		Assert.Same(car.transform, player.transform.parent);
		Assert.False(player.gameObject.activeSelf);
	}

	[Fact]
	public void EachDriverOfAStolenCarDiesAlone()
	{
		Level();
		CarAIScript car = TrafficCar();
		NPCScript2 driver = Pedestrian("Driver");
		// The scene's own driver is moved under the inactive prefab holder and made the car's NPC
		// prefab. It is therefore out of the running scene.
		driver.transform.parent = car.NPC[0].transform.parent;
		car.NPC[0] = driver.gameObject;
		// Two spawn points give two driver copies. These are the only active Pedestrian-tagged
		// objects that the search below returns.
		car.NPCSpawnPoint = new[] { Make("DriverDoor").transform, Make("PassengerDoor").transform };
		Host.Step(0.02f);
		car.CarStolen();
		GameObject[] drivers = GameObject.FindGameObjectsWithTag("Pedestrian");
		// Killing the first copy sets Dead on it alone. Neither the other copy nor the prefab it
		// came from is affected.
		drivers[0].GetComponent<NPCScript2>().OnDeath();
		Assert.True(drivers[0].GetComponent<Animator>().GetBool("Dead"));
		Assert.False(drivers[1].GetComponent<Animator>().GetBool("Dead") || driver.GetComponent<Animator>().GetBool("Dead"));
	}

	[Fact]
	public void BoardingWorksThroughThePassengerDoor()
	{
		Level();
		var door = Add<PassengerDoorScript>("PassengerDoor");
		door.car = Make("Car");
		GameObject friend = Make("Friend", "OtherPlayer");
		Host.Step(0.02f);
		// The passenger door takes an OtherPlayer-tagged object, parents it to the car and hides
		// it.
		Touch(door, friend.transform);
		Assert.Same(door.car.transform, friend.transform.parent);
		Assert.False(friend.activeSelf);
	}

	[Fact]
	public void AFastCarRunsDownPedestriansAndEnemiesAndParksAtTheTarget()
	{
		Level();
		gm.arrow = Arrow<LookAt>("Arrow");
		var car = Add<Rigidbody>("PlayerCar", "PlayerCar");
		var drive = car.gameObject.AddComponent<CarScript>();
		drive.gameManager = gm;
		NPCScript2 walker = Pedestrian();
		EnemyAI enemy = Enemy();
		// The ragdoll helpers, the disabled child Camera and the jointed hips are what a car hit
		// acts on in the checks below.
		enemy.gameObject.AddComponent<StairDismount>();
		enemy.gameObject.AddComponent<RagdollHelper>();
		GameObject view = Make("Camera", "Untagged", enemy.gameObject);
		view.SetActive(false);
		GameObject hips = Make("mixamorig:Hips", "Untagged", enemy.gameObject);
		hips.AddComponent<BoxCollider>();
		hips.AddComponent<CharacterJoint>();
		Host.Step(0.02f);
		// At 1.9 along z, neither the walker nor the enemy is killed.
		car.velocity = new Vector3(0f, 0f, 1.9f);
		Touch(drive, walker);
		Touch(drive, enemy);
		Assert.False(walker.isDead || enemy.isDead);
		// At 8, both die, so the kill speed lies above 1.9 and no higher than 8.
		car.velocity = new Vector3(0f, 0f, 8f);
		Touch(drive, walker);
		Touch(drive, enemy);
		// The hit enemy is marked hitbycar, its child Camera is switched on, it is ragdolled, and
		// its rigidbody is sent to 200 along z.
		Assert.True(walker.isDead && enemy.isDead && enemy.hitbycar && view.activeSelf);
		Assert.True(enemy.GetComponent<RagdollHelper>().ragdolled);
		Assert.Equal(200f, enemy.GetComponent<Rigidbody>().velocity.z);
		// By 3.1 after the hit, the hips' collider is off and their CharacterJoint is removed.
		Host.Run(3.1f);
		Assert.False(hips.GetComponent<BoxCollider>().enabled);
		Assert.Null(hips.GetComponent<CharacterJoint>());

		var goal = Add<BoxCollider>("Goal", "Target");
		// At 8 along z, staying in the Target goal does not end the level. At 1 it does, and
		// gm.arrow moves on to target 1.
		Touch(drive, goal, "OnTriggerStay");
		Assert.False(gm.ended);
		car.velocity = new Vector3(0f, 0f, 1f);
		Touch(drive, goal, "OnTriggerStay");
		Assert.True(gm.ended);
		Assert.Equal(1, gm.arrow.currentTarget);
	}

	[Fact]
	public void DrivingIntoWaterStopsTheCamerasAndFailsOnce()
	{
		Level();
		Cameras().GetComponent<EVP.VehicleCameraController>().enabled = true;
		var drive = Add<Rigidbody>("PlayerCar", "PlayerCar").gameObject.AddComponent<CarScript>();
		drive.gameManager = gm;
		drive.waterSplash = Make("Splash", "Splash");
		var water = Add<BoxCollider>("Lake", "Water");
		Host.Step(0.02f);
		// Hitting Water turns off both camera scripts.
		Touch(drive, water);
		Assert.False(ui.cam.GetComponent<DoneCameraMovement>().enabled || ui.cam.GetComponent<EVP.VehicleCameraController>().enabled);
		// DoneCameraMovement is turned back on, and a second contact leaves it on.
		ui.cam.GetComponent<DoneCameraMovement>().enabled = true;
		Touch(drive, water);
		Assert.True(ui.cam.GetComponent<DoneCameraMovement>().enabled);
		// Two Splash-tagged objects exist after both contacts, the waterSplash object included.
		// The failed panel is up after 1.1.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Splash").Length);
		Host.Run(1.1f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void TrafficHonksAndBrakesForThePlayerAndDrivesOnWhenHeLeaves()
	{
		Level();
		CarAIScript car = TrafficCar();
		Host.Step(0.02f);
		// Entering the car's trigger disables its smart AI.
		Touch(car, player);
		Assert.False(car.GetComponent<SAICSmartAICar>().enabled);
		// After 1100 stay messages the horn is on and the drag sits between 100 and 100.1.
		for (int i = 0; i < 1100; i++) Touch(car, player, "OnTriggerStay");
		Assert.True(car.carHorn.activeSelf);
		Assert.InRange(car.GetComponent<Rigidbody>().drag, 100f, 100.1f);
		// Leaving re-enables the AI, silences the horn and sets the drag back to the 5 that
		// TrafficCar gave it.
		Touch(car, player, "OnTriggerExit");
		Assert.True(car.GetComponent<SAICSmartAICar>().enabled);
		Assert.False(car.carHorn.activeSelf);
		Assert.Equal(5f, car.GetComponent<Rigidbody>().drag);
	}

	PlaneScript Plane()
	{
		// The Animator and PlaneScript share one object, so GearState is read from the plane
		// itself.
		var plane = Add<Animator>("Plane").gameObject.AddComponent<PlaneScript>();
		plane.gameObject.AddComponent<Rigidbody>();
		plane.gameManager = gm;
		plane.explosion = Inactive("Explosion");
		return plane;
	}

	[Fact]
	public void PlaneGearFollowsHeightAndASlowRunwayLandingCompletes()
	{
		Level();
		PlaneScript plane = Plane();
		Host.Step(0.02f);
		// At its starting height the gear state is 1. Moving to a height of 60 turns it to -1.
		Assert.Equal(1, plane.GetComponent<Animator>().GetInteger("GearState"));
		plane.transform.position = new Vector3(0f, 60f, 0f);
		Host.Step(0.02f);
		Assert.Equal(-1, plane.GetComponent<Animator>().GetInteger("GearState"));
		var runway = Add<BoxCollider>("Runway", "Runway");
		// On the Runway, 20 along z is too fast to finish the level. At 5, the complete panel is
		// up after 1.1.
		plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
		Touch(plane, runway, "OnTriggerStay");
		Assert.False(gm.ended);
		plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 5f);
		Touch(plane, runway, "OnTriggerStay");
		Host.Run(1.1f);
		Assert.True(ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void PlaneCrashesOnlyFastAndExplodesInWater()
	{
		Level();
		PlaneScript plane = Plane();
		Host.Step(0.02f);
		plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 3f);
		// A collision at 3 along z leaves the plane whole and the level running.
		plane.SendMessage("OnCollisionEnter", new Collision(Make("Hangar")));
		Assert.False(plane.explosion.activeSelf || gm.ended);
		plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 30f);
		// At 30, the collision sets the explosion and ends the level.
		plane.SendMessage("OnCollisionEnter", new Collision(Make("Tower")));
		Assert.True(plane.explosion.activeSelf && gm.ended);
		// With the explosion turned off by hand, entering Water sets it again. The failed panel
		// shows after 2.1.
		plane.explosion.SetActive(false);
		Touch(plane, Add<BoxCollider>("Sea", "Water"));
		Assert.True(plane.explosion.activeSelf);
		Host.Run(2.1f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void PickupsPointTheSharedButtonAtThemselvesAndTellCarsToGetOut()
	{
		Level();
		GameObject button = Inactive("Interact");
		button.AddComponent<PickupItemButtonScript>();
		PickupItemScript bag = Pickup("Bag", button), box = Pickup("Box", button);
		bag.getout = Add<Text>("GetOut");
		bag.getout.gameObject.SetActive(false);
		Host.Step(0.02f);
		// A PlayerCar touching the bag shows its get-out text with the given wording.
		Touch(bag, Add<BoxCollider>("Car", "PlayerCar"));
		Assert.True(bag.getout.gameObject.activeSelf);
		Assert.Equal("Get Out Of The Car", bag.getout.text);
		// Both pickups feel the player. The shared button then points at the bag, the last one
		// touched.
		Touch(box, player, "OnTriggerStay");
		Touch(bag, player, "OnTriggerStay");
		Assert.True(button.activeSelf);
		Assert.Same(bag, button.GetComponent<PickupItemButtonScript>().pickupItem);
		// Leaving hides the button. Staying again and pressing it collects the bag: itemsCollected
		// becomes 1, and both the bag and the button are hidden.
		Touch(bag, player, "OnTriggerExit");
		Assert.False(button.activeSelf);
		Touch(bag, player, "OnTriggerStay");
		button.GetComponent<PickupItemButtonScript>().PickupItemButtonPressed();
		Assert.Equal(1, gm.itemsCollected);
		Assert.False(bag.gameObject.activeSelf || button.activeSelf);
	}

	[Fact]
	public void InteractHandlersSwitchTheirObjects()
	{
		Level();
		GameObject button = Make("Interact");
		PickupItemScript[] items = new PickupItemScript[3];
		for (int i = 0; i < 3; i++)
		{
			items[i] = Pickup("Item" + i, button);
			// Every handler turns its activateObjects on and its deactivateObjects off. The checks
			// after the calls show how the three differ.
			items[i].activateObjects = new[] { Inactive("On" + i) };
			items[i].deactivateObjects = new[] { Make("Off" + i) };
			items[i].gameObject.AddComponent<AudioSource>();
		}
		items[2].gameObject.AddComponent<BoxCollider>();
		items[2].gameObject.AddComponent<Animation>();
		Host.Step(0.02f);
		items[0].InteractButtonClicked1();
		items[1].InteractButtonClicked2();
		items[2].InteractButtonClicked3();
		foreach (PickupItemScript item in items)
			Assert.True(item.activateObjects[0].activeSelf && !item.deactivateObjects[0].activeSelf);
		// Handler 1 hides the item and the button. Handler 2 keeps the item and plays its sound.
		// Handler 3 turns off its collider and plays its Animation.
		Assert.False(items[0].gameObject.activeSelf || button.activeSelf);
		Assert.True(items[1].gameObject.activeSelf && items[1].GetComponent<AudioSource>().isPlaying);
		Assert.False(items[2].GetComponent<BoxCollider>().enabled);
		Assert.True(items[2].GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void HealthPacksHealAndEndPickupsCompleteTheLevel()
	{
		Level();
		GameObject button = Make("Interact");
		PickupItemScript pack = Pickup("HealthPack", button), end = Pickup("Loot", button), stay = Pickup("Case", button);
		Host.Step(0.02f);
		// Health at 30 goes back to 100. The pack and the button are hidden.
		player.GetComponent<HealthManager>().health = 30;
		pack.HealthPackPicked();
		Assert.Equal(100, player.GetComponent<HealthManager>().health);
		Assert.False(pack.gameObject.activeSelf || button.activeSelf);
		// Handler 5 ends the level and leaves its item shown. Handler 4 also leaves its item
		// shown, and the complete panel is up by the end of the 3.1 run.
		stay.InteractButtonClicked5();
		Assert.True(gm.ended && stay.gameObject.activeSelf);
		end.InteractButtonClicked4();
		Assert.True(end.gameObject.activeSelf);
		Host.Run(3.1f);
		Assert.True(ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void PickingUpAWeaponEnablesThePlayersWeaponManager()
	{
		Level();
		var aim = player.gameObject.AddComponent<WeaponManagerScript>();
		aim.enabled = false;
		gm.arrow2D = Arrow<LookAt2D>("Arrow2D");
		PickupItemScript rifle = Pickup("Rifle", Make("Interact"));
		rifle.activateObjects = new[] { Inactive("GunButton") };
		rifle.updateArrow = true;
		Host.Step(0.02f);
		// Picking the weapon enables the player's disabled WeaponManagerScript and turns on the
		// gun button. Because updateArrow is set, arrow2D moves to target 1. The rifle is hidden.
		rifle.WeaponPicked();
		Assert.True(aim.enabled && rifle.activateObjects[0].activeSelf);
		Assert.Equal(1, gm.arrow2D.currentTarget);
		Assert.False(rifle.gameObject.activeSelf);
	}

	[Fact]
	public void CollectionRulesFireOnThePickupThatReachesTheirCount()
	{
		Level();
		gm.totalItemsToCollect = 3;
		gm.arrow = Arrow<LookAt>("Arrow");
		GameObject second = Inactive("Second"), all = Inactive("All"), gate = Make("Gate");
		GameObject button = Make("Interact");
		PickupItemScript[] items = new PickupItemScript[3];
		for (int i = 0; i < 3; i++)
		{
			items[i] = Pickup("Coin" + i, button);
			// These are parallel arrays: enableObject[i] switches on under rule enableAfter[i],
			// with numberOfItems2[i] as the count for NumberOfItems. So second needs 2 pickups and
			// all needs all 3. The gate and the arrow wait for all items.
			items[i].enableObject = new[] { second, all };
			items[i].enableAfter = new[] { PickupItemScript.After.NumberOfItems, PickupItemScript.After.AllItemsPicked };
			items[i].numberOfItems2 = new[] { 2, 0 };
			items[i].disableobject = new[] { gate };
			items[i].disableAfter = new[] { PickupItemScript.After.AllItemsPicked };
			items[i].numberOfItems4 = new int[1];
			items[i].updateArrow = true;
			items[i].updateAfter = PickupItemScript.After.AllItemsPicked;
		}
		Host.Step(0.02f);
		// Pickup 1 of 3 meets no rule.
		items[0].CollectItemPicked();
		Assert.False(second.activeSelf || all.activeSelf);
		// Pickup 2 meets the count of 2 and turns on second. The gate stays and the arrow stays at
		// 0.
		items[1].CollectItemPicked();
		Assert.True(second.activeSelf);
		// Second is switched off again, so the third pickup proves it is not turned on twice.
		second.SetActive(false);
		Assert.True(gate.activeSelf);
		Assert.Equal(0, gm.arrow.currentTarget);
		// Pickup 3 reaches all three: all is turned on, the gate hidden and the arrow moved to 1.
		items[2].CollectItemPicked();
		Assert.False(second.activeSelf || gate.activeSelf);
		Assert.True(all.activeSelf);
		Assert.Equal(1, gm.arrow.currentTarget);
	}

	[Fact]
	public void HackingFillsWhileThePlayerStandsAndResetsWhenHeMovesOrLeaves()
	{
		Level();
		// With the player in Grounded, filling counts while SetStartFilling(true) is set.
		player.GetComponent<Animator>().Play("Grounded");
		var hack = Add<HackingPanelScript>("Terminal");
		hack.gameManager = gm;
		hack.interactButton = Inactive("HackButton");
		hack.hackingSplash = Add<Image>("HackSplash");
		hack.hackingSplash.fillAmount = 0f;
		hack.hackingSplash.gameObject.AddComponent<AudioSource>();
		hack.arrow = Arrow<LookAt>("Arrow");
		hack.arrow.gameObject.SetActive(false);
		hack.activateObjects = new[] { Inactive("Open") };
		hack.deactivateObjects = new[] { Make("Locked") };
		hack.endLevel = true;
		Host.Step(0.02f);
		Touch(hack, player, "OnTriggerStay");
		Assert.True(hack.interactButton.activeSelf);
		hack.SetStartFilling(true);
		Host.Run(1f);
		// Half full after 1, so a full hack takes about 2.
		Assert.Equal(0.5f, hack.hackingSplash.fillAmount, 2);
		// Playing Running drops the fill to 0 on the next step.
		player.GetComponent<Animator>().Play("Running");
		Host.Step(0.02f);
		Assert.Equal(0f, hack.hackingSplash.fillAmount);
		player.GetComponent<Animator>().Play("Grounded");
		Host.Run(1f);
		// Leaving the trigger stops filling, hides the button and resets the fill.
		Touch(hack, player, "OnTriggerExit");
		Assert.False(hack.startFilling || hack.interactButton.activeSelf);
		Assert.Equal(0f, hack.hackingSplash.fillAmount);
		hack.SetStartFilling(true);
		// An unbroken 2.1 run completes the hack. Activate objects are on, deactivate objects and
		// the terminal off, and the arrow is shown and moved to target 1.
		Host.Run(2.1f);
		Assert.True(hack.hacked && hack.activateObjects[0].activeSelf && hack.arrow.gameObject.activeSelf);
		Assert.False(hack.deactivateObjects[0].activeSelf || hack.gameObject.activeSelf);
		Assert.Equal(1, hack.arrow.currentTarget);
		// Because endLevel is set, the complete panel is up after 2.1 more.
		Host.Run(2.1f);
		Assert.True(ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void PopupsPauseTheGameplayUi()
	{
		var popup = Add<PopupScript>("PopupZone");
		popup.gameplayUI = Make("HUD");
		popup.popup = Inactive("Tip");
		popup.timeScale = 0.2f;
		var again = Add<PopupScript>("RepeatZone");
		again.gameplayUI = popup.gameplayUI;
		again.popup = popup.popup;
		again.timeScale = 0.5f;
		again.disableTrigger = false;
		GameObject hero = Make("Hero", "Player");
		Host.Step(0.02f);
		// The first zone, with disableTrigger as it comes, hides the HUD and itself, shows the tip
		// and sets the time scale to 0.2.
		Touch(popup, hero.transform);
		Assert.False(popup.gameplayUI.activeSelf || popup.gameObject.activeSelf);
		Assert.True(popup.popup.activeSelf);
		Assert.Equal(0.2f, Time.timeScale);
		// The second zone, with disableTrigger false, stays active and sets the time scale to 0.5.
		Touch(again, hero.transform);
		Assert.True(again.gameObject.activeSelf);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void StoryTriggersStopThePlayerAndCompleteOnTheSecondEntry()
	{
		Level();
		var next = Add<nexttoplayer>("Friend");
		next.textshow = Inactive("Dialogue");
		var control = player.GetComponent<ThirdPersonUserControl>();
		// Vertical input is held at 1. A v of 0 after the contact therefore shows that the trigger
		// stopped the player.
		Input.axes["Vertical"] = 1f;
		Host.Step(0.02f);
		// The first entry stops the player and shows the dialogue without ending the level. The
		// second entry ends it.
		Touch(next, player);
		Assert.False(control.ismove);
		Assert.Equal(0f, control.v);
		Assert.True(next.textshow.activeSelf);
		Assert.False(gm.ended);
		Touch(next, player);
		Assert.True(gm.ended);
	}

	[Fact]
	public void WinningShowsContinueFadesAndReturnsToTheMenu()
	{
		Level();
		GameObject.Find("_Main Camera").AddComponent<SmoothFollow>();
		var finish = Add<win>("Finish");
		finish.showcontinue = Inactive("Continue");
		finish.fade = Add<EasyTween>("Fade").gameObject;
		int loaded = -1;
		Host.buildLevel = i => loaded = i;
		Host.Step(0.02f);
		// Leaving the win trigger shows continue, hides the in-game UI and disables the main
		// camera's SmoothFollow.
		Touch(finish, player, "OnTriggerExit");
		Assert.True(finish.showcontinue.activeSelf);
		Assert.False(ui.InGameUI.activeSelf || Camera.main.GetComponent<SmoothFollow>().enabled);
		// By 2.6, the fade is open and continue is hidden again. By 7.5 more, build index 0 has
		// been loaded.
		Host.Run(2.6f);
		Assert.True(finish.fade.GetComponent<EasyTween>().opened);
		Assert.False(finish.showcontinue.activeSelf);
		Host.Run(7.5f);
		Assert.Equal(0, loaded);
	}

	[Fact]
	public void CameraSwitchCyclesAndNamesTheActiveCamera()
	{
		var cams = Add<CameraSwitch>("Switch");
		cams.text = Add<Text>("Label");
		cams.objects = new[] { Make("Front"), Make("Back"), Make("Top") };
		Host.Step(0.02f);
		// The first step names the first object.
		Assert.Equal("Front", cams.text.text);
		// Two NextCamera calls leave only Top active.
		cams.NextCamera();
		cams.NextCamera();
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(cams.objects, o => o.activeSelf));
		// A third call wraps round to Front and names it.
		cams.NextCamera();
		Assert.Equal("Front", cams.text.text);
		Assert.True(cams.objects[0].activeSelf && !cams.objects[2].activeSelf);
	}

	[Fact]
	public void FollowCamerasCopyTheTargetsGroundPositionAndYaw()
	{
		Transform target = Make("Hero").transform;
		target.position = new Vector3(3f, 0f, 4f);
		target.eulerAngles = new Vector3(0f, 90f, 0f);
		var follow = Add<FollowCharacter>("Cam");
		follow.MainTarget = target;
		var mini = Add<miniCameraScript>("MiniMap");
		mini.MiniMapTarget = target;
		foreach (Component c in new Component[] { follow, mini })
		{
			c.transform.position = new Vector3(0f, 20f, 0f);
			c.transform.eulerAngles = new Vector3(30f, 0f, 0f);
		}
		// Both cameras move to the target's x and z of (3,4), keep their own height of 20 and take
		// its yaw of 90. Their pitch of 30 is kept.
		Host.Step(0.02f);
		foreach (Component c in new Component[] { follow, mini })
		{
			Assert.Equal(new Vector3(3f, 20f, 4f), c.transform.position);
			Assert.Equal(90f, c.transform.eulerAngles.y, 2);
			Assert.Equal(30f, c.transform.eulerAngles.x, 2);
		}
	}

	[Fact]
	public void DisableMeHidesOrDestroysAfterItsTimeAndHoldsTheCamera()
	{
		var hide = Add<DisableMe>("Hint");
		hide.time = 1f;
		var gone = Add<DisableMe>("Smoke");
		gone.time = 1f;
		gone.destroy = true;
		var cam = Add<Camera>("Intro").gameObject.AddComponent<DisableMe>();
		cam.time = 10f;
		cam.startdelay = true;
		// Before their 1-second time, the hint is shown and the smoke exists. The intro camera
		// with startdelay is disabled from the start.
		Host.Run(0.9f);
		Assert.True(hide.gameObject.activeSelf && gone);
		Assert.False(cam.GetComponent<Camera>().enabled);
		// By 1.1, the hint is hidden and the smoke destroyed. By the end of the 2 run, the intro
		// camera is enabled again.
		Host.Run(0.2f);
		Assert.False(hide.gameObject.activeSelf || gone);
		Host.Run(2f);
		Assert.True(cam.GetComponent<Camera>().enabled);
	}

	[Fact]
	public void VisualHelpersAnimate()
	{
		var colour = Add<Image>("Flash").gameObject.AddComponent<colourchange>();
		colour.disable = true;
		colour.disableDelay = 2f;
		var mover = Add<MoveMe>("Cloud");
		mover.translate = mover.rotate = true;
		mover.translation = new Vector3(0f, 0f, 2f);
		mover.rotation = new Vector3(0f, 90f, 0f);
		var fading = Add<Fading>("Fader");
		fading.EasyTweenStart = Add<EasyTween>("Fade");
		var tip = Add<ToolTip>("Tip");
		// After 0.5, green reads 0.5, the mover has turned 45 at 90 per second, the fade is open
		// and the tooltip hidden.
		Host.Run(0.5f);
		Assert.Equal(0.5f, colour.GetComponent<Image>().color.g, 1);
		Assert.Equal(45f, mover.transform.eulerAngles.y, 0);
		Assert.True(fading.EasyTweenStart.opened);
		Assert.False(tip.gameObject.activeSelf);
		// At a time scale of 0.5, the mover's position is the same after the 1 run as before it.
		Time.timeScale = 0.5f;
		Vector3 at = mover.transform.position;
		Host.Run(1f);
		Assert.Equal(at, mover.transform.position);
		Time.timeScale = 1f;
		// The total run of 0.5 + 1 + 1.1 is past the 2 delay, so the colour object is off.
		Host.Run(1.1f);
		Assert.False(colour.gameObject.activeSelf);
	}

	[Fact]
	public void PlayTweenReplaysItsTweenFromTheStartOnEachEnable()
	{
		var panel = Add<Image>("Panel");
		var tween = panel.gameObject.AddComponent<TweenPosition>();
		tween.from = new Vector3(0f, -100f, 0f);
		tween.duration = 1f;
		int finished = 0;
		tween.onFinished.Add(() => finished++);
		panel.gameObject.AddComponent<PlayTween>();
		// The tween runs from -100 to zero over 1, so halfway it reads -50.
		Host.Run(0.5f);
		Assert.Equal(-50f, panel.transform.localPosition.y, 0);
		Host.Run(0.6f);
		Assert.Equal(Vector3.zero, panel.transform.localPosition);
		panel.gameObject.SetActive(false);
		// Re-enabling restarts the tween from -100. One 0.02 step later it is still within 10 of
		// there.
		panel.gameObject.SetActive(true);
		Host.Step(0.02f);
		Assert.InRange(panel.transform.localPosition.y, -100f, -90f);
		Host.Run(1.1f);
		// The tween finishes twice, once for each run, as counted by onFinished.
		Assert.Equal(2, finished);
	}

	[Fact]
	public void EventSystemCheckerAddsOneOnlyWhenNoneIsThere()
	{
		GameObject prefab = Prefab("EventSystem");
		prefab.AddComponent<EventSystem>();
		Add<EventSystemChecker>("Checker").eventSystem = prefab;
		// The first checker finds no EventSystem in the running scene, since the prefab is held
		// inactive. It clones the prefab.
		Host.Step(0.02f);
		// The copy is renamed, so a second clone would be the only "EventSystem(Clone)". None
		// appears, because the existing one is found.
		GameObject.Find("EventSystem(Clone)").name = "First";
		Add<EventSystemChecker>("Checker2").eventSystem = prefab;
		Host.Step(0.02f);
		Assert.Null(GameObject.Find("EventSystem(Clone)"));
	}

	[Fact]
	public void SceneUtilitiesLoadLevelsAndPages()
	{
		Host.levelNames = new[] { "Menu", "Level1", "Level2" };
		int loaded = -1;
		Host.buildLevel = i => loaded = i;
		var loader = Add<MenuSceneLoader>("Loader");
		loader.menuUI = Prefab("PauseUI");
		var links = Add<SceneAndURLLoader>("Links");
		Make("Pause", "Untagged", links.gameObject).AddComponent<PauseMenu>();
		Add<ReloadLvl>("Keys");
		Host.Step(0.02f);
		// One step spawns a copy of the PauseUI prefab.
		Assert.NotNull(GameObject.Find("PauseUI(Clone)"));
		links.LoadURL("https://example.org/help");
		Assert.Equal("https://example.org/help", Application.openedURL);
		Time.timeScale = 0f;
		// The scene is loaded by name: Level2 is index 2 in levelNames. The load also resets the
		// time scale from 0 to 1.
		links.SceneLoad("Level2");
		Host.Step(0.02f);
		Assert.Equal(2, loaded);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Level2", Application.loadedLevelName);

		// The reset reloads the current index, 2, on the next step.
		Add<LevelReset>("Reset").OnPointerClick(new PointerEventData(null));
		loaded = -1;
		Host.Step(0.02f);
		Assert.Equal(2, loaded);
		// A fresh ReloadLvl is stepped once before key 9 is pressed. Two steps later index 1 is
		// loaded.
		Add<ReloadLvl>("Keys");
		Host.Step(0.02f);
		Input.keysDown.Add("9");
		Host.Step(0.02f);
		Host.Step(0.02f);
		Assert.Equal(1, loaded);
	}

	[Fact]
	public void MouseClickPlacesTheTargetOnTheGroundAndHandsItOn()
	{
		// The camera is 10 above, looking straight down, so the pointer at (400,300) hits the
		// ground box.
		Add<Camera>("Camera", "MainCamera").transform.position = new Vector3(0f, 10f, 0f);
		Camera.main.transform.eulerAngles = new Vector3(90f, 0f, 0f);
		var ground = Add<BoxCollider>("Ground");
		ground.size = new Vector3(100f, 1f, 100f);
		var walker = Make("Walker");
		walker.AddComponent<NavMeshAgent>();
		var ai = walker.AddComponent<AICharacterControl>();
		var marker = Add<UnityStandardAssets.SceneUtils.PlaceTargetWithMouse>("Marker");
		marker.setTargetOn = walker;
		Input.mousePosition = new Vector3(400f, 300f, 0f);
		Host.Step(0.02f);
		// Without a click the marker stays at zero. With button 0 down it moves onto the ground,
		// to a height of 2, and becomes the walker's target.
		Assert.Equal(Vector3.zero, marker.transform.position);
		Input.mouseButtonsDown.Add(0);
		Host.Step(0.02f);
		Assert.Equal(2f, marker.transform.position.y, 3);
		Assert.Same(marker.transform, ai.target);
	}

	[Fact]
	public void PedestrianVehicleTriggerSetsItselfUp()
	{
		var trigger = Make("Crossing");
		var body = trigger.AddComponent<Rigidbody>();
		var box = trigger.AddComponent<BoxCollider>();
		var node = trigger.AddComponent<PedestrianNode>();
		var check = trigger.AddComponent<PedestrianVehicleCheckTrigger>();
		Host.Step(0.02f);
		// One step is enough for the checker to take the PedestrianNode on its own object, turn
		// gravity off and make its box a trigger.
		Assert.Same(node, check.m_node);
		Assert.False(body.useGravity);
		Assert.True(box.isTrigger);
	}

	[Fact]
	public void AxesTurnAndMoveThePlayer()
	{
		var walker = Add<Player>("Walker");
		Input.axes["Horizontal"] = 1f;
		// Horizontal at 1 for 1.5 turns the walker to a yaw of 90.
		Host.Run(1.5f);
		Assert.Equal(90f, walker.transform.eulerAngles.y, 1);
		Input.axes["Horizontal"] = 0f;
		Input.axes["Vertical"] = 1f;
		Host.Run(1f);
		// Vertical at 1 for 1 then moves it 10 along its forward, which is now +x, with z
		// unchanged.
		Assert.Equal(10f, walker.transform.position.x, 1);
		Assert.Equal(0f, walker.transform.position.z, 1);
	}

	[Fact]
	public void SpeedToggleStopsThenSetsTheCharactersSpeeds()
	{
		var stay = Add<playerstay>("SpeedButton");
		stay.characterspeed = new[] { Add<NavMeshAgent>("A").gameObject, Add<NavMeshAgent>("B").gameObject, Add<NavMeshAgent>("C").gameObject };
		stay.headerchange = Add<Image>("Header");
		stay.character1header = new Sprite();
		stay.character2header = new Sprite();
		// The first speedset stops all three agents and shows character1header.
		stay.speedset();
		Assert.All(stay.characterspeed, c => Assert.Equal(0f, c.GetComponent<NavMeshAgent>().speed));
		Assert.Same(stay.character1header, stay.headerchange.sprite);
		// The second sets the speeds to 0.85, 1 and 0.7 in order and shows character2header.
		stay.speedset();
		Assert.Equal(new[] { 0.85f, 1f, 0.7f }, System.Array.ConvertAll(stay.characterspeed, c => c.GetComponent<NavMeshAgent>().speed));
		Assert.Same(stay.character2header, stay.headerchange.sprite);
	}
}
