using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Utility;
using Xunit;

public class CombatTests : SceneTest
{
	/// <summary>
	/// Throws a NullReferenceException when the object has no HealthManager, because GetComponent
	/// then returns null.
	/// </summary>
	static int Health(Component c) => c.GetComponent<HealthManager>().health;

	static bool Anim(Component c, string parameter) => c.GetComponent<Animator>().GetBool(parameter);

	/// <summary>Puts a target where the main camera (at the origin, facing +z) looks.</summary>
	static void InSight(Component target) => target.transform.position = new Vector3(0f, 0f, 5f);

	static void OutOfSight(Component target) => target.transform.position = new Vector3(100f, 0f, 0f);

	/// <summary>
	/// Subtracts one for the "Mark" template made in Gun, which carries the tag itself; clones keep
	/// their source's tag, so the template plus three shots gives 4 found and 3 counted. Only
	/// active objects are found.
	/// </summary>
	static int Marks() => GameObject.FindGameObjectsWithTag("Mark").Length - 1;

	/// <summary>
	/// Damage 40 is what turns a full 100 health into the 60 asserted in the gun tests.
	/// </summary>
	PlayerWeaponScript Gun(PlayerWeaponScript.WeaponType type, params string[] enemyTags)
	{
		var gun = Add<PlayerWeaponScript>("Gun");
		gun.gameObject.AddComponent<AudioSource>();
		gun.weaponType = type;
		gun.damage = 40;
		gun.limit = 50f;
		gun.enemyTags.AddRange(enemyTags);
		// The flash starts inactive so that a shot's activation of it can be observed.
		gun.muzzleFlash = Inactive("Flash");
		gun.hitMark = Make("Mark", "Mark");
		gun.hitMark_Gun = Make("Spark", "Spark");
		gun.slider_stunt = Add<Image>("Reload").gameObject;
		// The reload image starts disabled so the stun gun lock can be seen switching it on and
		// off again.
		gun.slider_stunt.GetComponent<Image>().enabled = false;
		gun.slider_stunt.AddComponent<Animation>();
		return gun;
	}

	carhit Destructible()
	{
		// Tagged "Crate" so it matches the hand's target list and the gun tests' tag lists.
		var box = Add<carhit>("Crate", "Crate");
		box.gameObject.AddComponent<HealthManager>().health = 100;
		box.gameObject.AddComponent<AudioSource>();
		box.getHitAudio = new[] { new AudioClip() };
		return box;
	}

	PlayerAttackCheck Hand()
	{
		// A child of the player named RightHand; Touch on this component is what delivers limb
		// contacts.
		var hand = Make("RightHand", "Untagged", player.gameObject).AddComponent<PlayerAttackCheck>();
		hand.ps = player;
		hand.targetTags.AddRange(new[] { "Enemy", "NPC", "Pedestrian", "Crate" });
		return hand;
	}

	[Fact]
	public void SwitchingCharactersMovesThePlayerTagCamerasHeaderAndFollowers()
	{
		Level();
		GameObject Character(GameObject g)
		{
			g.AddComponent<NavMeshAgent>();
			g.AddComponent<AICharacterControl>();
			// AddComponent would put a second controller on an object that already has one, so it
			// is added only where missing.
			if (!g.GetComponent<ThirdPersonUserControl>()) g.AddComponent<ThirdPersonUserControl>();
			return g;
		}
		var cm = Add<CharacterManager>("CharacterManager");
		cm.character1obj = Character(player.gameObject);
		cm.character2obj = Character(Make("Second"));
		cm.character3obj = Character(Make("Third"));
		cm.camerachange = Add<DoneCameraMovement>("PlayerCamera").gameObject;
		cm.mapcamerachange = Add<FollowTarget>("MapCamera").gameObject;
		cm.headerchange = Add<Image>("Header");
		cm.character2header = new Sprite();
		cm.gunFireButton = Make("GunButton");
		cm.characterchange_sprite = Add<Animator>("Picker").gameObject;
		Button g1 = Add<Button>("g1");
		Add<Button>("g2");
		Add<Button>("g3");
		cm.AIFollowPlayer = true;
		gm.arrow2D = Arrow<LookAt2D>("Arrow2D");
		gm.arrow2D.gameObject.AddComponent<FollowTarget>();
		// The first frame makes character 1 the one tagged Player and sets the shared
		// UIController.characternumber to 1.
		Host.Step(0.02f);
		Assert.Equal("Player", player.tag);
		Assert.Equal(1, UIController.characternumber);
		Assert.True(cm.gunFireButton.activeSelf);

		cm.characterchange2();
		Transform second = cm.character2obj.transform;
		Assert.Equal(new[] { "OtherPlayer", "Player", "OtherPlayer" }, new[] { player.tag, second.tag, cm.character3obj.tag });
		Assert.Same(second, cm.camerachange.GetComponent<DoneCameraMovement>().player);
		Assert.Same(second, cm.mapcamerachange.GetComponent<FollowTarget>().target);
		Assert.Same(second, gm.arrow2D.GetComponent<FollowTarget>().target);
		Assert.Equal(2, UIController.characternumber);
		Assert.Same(cm.character2header, cm.headerchange.sprite);
		Assert.False(cm.gunFireButton.activeSelf);
		Assert.Same(second, player.GetComponent<AICharacterControl>().target);
		Assert.True(player.GetComponent<NavMeshAgent>().enabled && !second.GetComponent<NavMeshAgent>().enabled);

		// Only g1 is checked; g2 and g3 are only created. The first call plays "characchange" and
		// enables g1, the second disables it, and a third call followed by spritechangetozero
		// leaves "minuschange" playing with g1 still off.
		cm.spritechange();
		Assert.True(cm.characterchange_sprite.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("characchange") && g1.enabled);
		cm.spritechange();
		Assert.False(g1.enabled);
		cm.spritechange();
		cm.spritechangetozero();
		Assert.True(cm.characterchange_sprite.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("minuschange") && !g1.enabled);
	}

	[Fact]
	public void PlayerLimbsDamageEnemiesBystandersPedestriansAndCrates()
	{
		Level();
		PlayerAttackCheck hand = Hand();
		EnemyAI enemy = Enemy();
		NPCScript npc = Bystander();
		NPCScript2 walker = Pedestrian();
		carhit crate = Destructible();
		Host.Step(0.02f);
		// One raised flag stays up for all the touches below, across every target.
		player.SendMessage("SetRightHandHittingTrue");
		Touch(hand, enemy);
		// Two back-to-back touches leave the enemy at 50 of 100, so the repeated touch is not
		// counted as a fresh hit.
		Touch(hand, enemy);
		Assert.Equal(50, Health(enemy));
		// After half a second one touch takes the remaining 50 and the enemy dies.
		Host.Run(0.5f);
		Touch(hand, enemy);
		Assert.True(enemy.isDead);
		Touch(hand, npc);
		// A single hit kills the pedestrian, while the bystander and crate lose half their health
		// like the enemy did.
		Touch(hand, walker);
		Touch(hand, crate);
		Assert.Equal(50, Health(npc));
		Assert.True(walker.isDead);
		Assert.Equal(50, Health(crate));
	}

	[Fact]
	public void LimbsDealNoDamageWhileTheirFlagIsDownOrToUnlistedTags()
	{
		Level();
		PlayerAttackCheck hand = Hand();
		EnemyAI enemy = Enemy();
		NPCScript friend = Bystander();
		// "Friend" is not in the hand's target list, so it must stay at full health even with the
		// right-hand flag up.
		friend.tag = "Friend";
		Host.Step(0.02f);
		// Raising the left-foot flag does not arm this right-hand hitbox.
		player.SendMessage("SetLeftFootHittingTrue");
		Touch(hand, enemy);
		player.SendMessage("SetRightHandHittingTrue");
		// Lowering the flag right after raising it leaves the hand unable to hit.
		player.SendMessage("SetRightHandHittingFalse");
		Touch(hand, enemy);
		player.SendMessage("SetRightHandHittingTrue");
		Touch(hand, friend);
		Assert.Equal(100, Health(enemy));
		Assert.Equal(100, Health(friend));
	}

	[Fact]
	public void EnemyPunchHurtsThePlayerOncePerSwingAndKillsAtZero()
	{
		Level();
		EnemyAI enemy = Enemy();
		HitCheck arm = enemy.forearm.GetComponent<HitCheck>();
		arm.HitObjectTag = "Player";
		Host.Step(0.02f);
		enemy.SendMessage("SetHittingTrue");
		// The second touch in the same swing deals nothing; only one 50-point hit lands, leaving
		// 50.
		Touch(arm, player);
		Touch(arm, player);
		Assert.Equal(50, Health(player));
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Assert.True(player.GetComponent<AudioSource>().isPlaying);
		// While the player cannot be hit, a newly armed swing does no damage.
		player.SendMessage("CanGetHitFalse");
		enemy.SendMessage("SetHittingTrue");
		Touch(arm, player);
		Assert.Equal(50, Health(player));
		player.SendMessage("CanGetHitTrue");
		enemy.SendMessage("SetHittingTrue");
		Touch(arm, player);
		Assert.Equal(0, Health(player));
		// Health 0 plays the death animation and ends the game; the failed panel appears between
		// 3.9 and 4.1 seconds later.
		Assert.True(Anim(player, "Dead") && gm.ended);
		Host.Run(3.9f);
		Assert.False(ui.levelFailedPanel.activeSelf);
		Host.Run(0.2f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void ReachingTheTargetCompletesTheLevelAndHidesTheArrows()
	{
		Level();
		player.arrow = Arrow<LookAt>("PlayerArrow");
		gm.arrow = Arrow<LookAt>("Arrow");
		gm.arrow2D = Arrow<LookAt2D>("Arrow2D");
		Host.Step(0.02f);
		// A collider tagged "Target" is the goal; the complete panel follows within 1.1 seconds.
		Touch(player, Add<BoxCollider>("Goal", "Target"));
		Assert.False(player.arrow.gameObject.activeSelf || gm.arrow.gameObject.activeSelf || gm.arrow2D.gameObject.activeSelf);
		Host.Run(1.1f);
		Assert.True(ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void BlinkingLaserSoundsTheAlarmFlashesTheLightsAndFails()
	{
		Level();
		gm.alarmSound = Inactive("Alarm");
		gm.alarmLights = Inactive("Lights");
		var laser = Add<LaserEnableDisable>("Laser", "Laser");
		laser.gameObject.AddComponent<BoxCollider>();
		laser.gameObject.AddComponent<MeshRenderer>();
		// The laser's collider and renderer are off 3.1 seconds in and back on by 5.1 seconds.
		Host.Run(3.1f);
		Assert.False(laser.GetComponent<BoxCollider>().enabled || laser.GetComponent<MeshRenderer>().enabled);
		Host.Run(2f);
		Assert.True(laser.GetComponent<BoxCollider>().enabled && laser.GetComponent<MeshRenderer>().enabled);
		// Touching the laser while it is lit sounds the alarm at once.
		Touch(player, laser);
		Assert.True(gm.alarmSound.activeSelf && gm.alarmLights.activeSelf);
		// The ambient light is red about a second after the alarm, white again a second after
		// that, and the level has failed by the third second.
		Host.Run(1.05f);
		Assert.Equal(Color.red, RenderSettings.ambientLight);
		Host.Run(1f);
		Assert.Equal(Color.white, RenderSettings.ambientLight);
		Host.Run(1f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void LeavingTheBoundaryFails()
	{
		Level();
		Host.Step(0.02f);
		// Leaving a "Boundary" area is delivered as OnTriggerExit, not as an enter.
		Touch(player, Add<BoxCollider>("Area", "Boundary"), "OnTriggerExit");
		Host.Run(1.1f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void ThrowItemsAreCappedCountedAndThrownWithForce()
	{
		Level();
		ui.totalshoes = Add<Text>("Shoes").gameObject;
		ui.throwButton = Inactive("ThrowButton");
		player.maxThrowObjects = 2;
		player.throwItems = new[] { Make("Shoe", "Thrown") };
		player.throwItems[0].AddComponent<Rigidbody>();
		player.throwItemSpawnPosition = player.transform;
		player.throwItemForceY = 100f;
		player.throwItemForceZ = 200f;
		Host.Step(0.02f);
		// Adding 5 with a cap of 2 leaves 2, shown as text, and the throw button appears.
		player.AddThrowObjects(5);
		Assert.Equal("2", ui.totalshoes.GetComponent<Text>().text);
		Assert.True(ui.throwButton.activeSelf);
		player.ThrowItem();
		Assert.Equal("1", ui.totalshoes.GetComponent<Text>().text);
		player.ThrowItem();
		player.ThrowItem();
		// Three tagged objects are the template "Shoe" plus two clones, so the third throw, made
		// with none left, spawned nothing.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Thrown").Length);
		// The clone's velocity equals the two force settings: 100 up and 200 forward.
		Assert.Equal(new Vector3(0f, 100f, 200f), GameObject.Find("Shoe(Clone)").GetComponent<Rigidbody>().velocity);
		Assert.Equal("0", ui.totalshoes.GetComponent<Text>().text);
		Assert.False(ui.throwButton.activeSelf);
	}

	[Fact]
	public void GunsHitWhatTheCameraLooksAt()
	{
		Level();
		PlayerWeaponScript gun = Gun(PlayerWeaponScript.WeaponType.Rifle, "Enemy", "Pedestrian", "NPC");
		EnemyAI enemy = Enemy();
		NPCScript2 walker = Pedestrian();
		NPCScript npc = Bystander();
		GameObject wall = Add<BoxCollider>("Wall").gameObject;
		// Every target starts far from the line of sight, and each one is brought in alone so a
		// shot can only meet that one.
		foreach (Component c in new Component[] { enemy, walker, npc, wall.transform }) OutOfSight(c);
		Host.Step(0.02f);
		InSight(enemy);
		// One 40-point rifle hit takes the enemy from 100 to 60 and shows the muzzle flash.
		gun.Fire();
		Assert.Equal(60, Health(enemy));
		Assert.True(gun.muzzleFlash.activeSelf);
		OutOfSight(enemy);
		InSight(walker);
		gun.Fire();
		Assert.True(walker.isDead);
		OutOfSight(walker);
		InSight(npc);
		gun.Fire();
		Assert.Equal(60, Health(npc));
		OutOfSight(npc);
		InSight(wall.transform);
		gun.Fire();
		// A wall hit leaves a mark at z 4.475, between the camera and the wall's centre at z 5.
		Assert.Equal(new Vector3(0f, 0f, 4.475f), GameObject.Find("Mark(Clone)").transform.position);
	}

	[Fact]
	public void StunGunTaserKillsAndIsLockedForTwoSeconds()
	{
		Level();
		PlayerWeaponScript gun = Gun(PlayerWeaponScript.WeaponType.StunGun, "Enemy");
		gun.damage = 100;
		EnemyAI enemy = Enemy();
		// A child named "mixamorig:Hips" under the enemy, which the asserted parent of the mark
		// must equal.
		GameObject hips = Make("mixamorig:Hips", "Untagged", enemy.gameObject);
		InSight(enemy);
		Host.Step(0.02f);
		// Damage 100 kills at once and plays "DeadTease"; the reload image and its Animation start
		// the lock.
		gun.Fire();
		Assert.True(enemy.isDead && Anim(enemy, "DeadTease"));
		Assert.Same(hips.transform, GameObject.Find("Mark(Clone)").transform.parent);
		Assert.True(gun.slider_stunt.GetComponent<Image>().enabled && gun.slider_stunt.GetComponent<Animation>().isPlaying);
		// The wall gives a later shot something that is not an enemy, so a Spark clone shows that
		// the shot went off.
		InSight(Add<BoxCollider>("Wall"));
		Host.Run(1.9f);
		// At 1.9 seconds the gun is still locked and makes no spark.
		gun.Fire();
		Assert.Null(GameObject.Find("Spark(Clone)"));
		// By 2.1 seconds the lock has ended, the reload image is off and the next shot fires.
		Host.Run(0.2f);
		Assert.False(gun.slider_stunt.GetComponent<Image>().enabled);
		gun.Fire();
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
	}

	[Fact]
	public void AimingAtABystanderMakesItPanicUntilTheAimLeaves()
	{
		Level();
		var aim = player.gameObject.AddComponent<WeaponManagerScript>();
		aim.weapon = Gun(PlayerWeaponScript.WeaponType.Rifle, "NPC");
		NPCScript npc = Bystander();
		InSight(npc);
		// Two 0.02-second frames are enough for the aim to find the bystander and for it to start
		// panicking.
		Host.Run(0.04f);
		Assert.True(aim.lookingAtEnemy && npc.isTargeted && Anim(npc, "PanicAfraid"));
		OutOfSight(npc);
		Host.Step(0.02f);
		Assert.False(aim.lookingAtEnemy || npc.isTargeted || Anim(npc, "PanicAfraid"));
		// With canBeTargeted off, being in sight no longer marks the bystander as targeted.
		npc.canBeTargeted = false;
		InSight(npc);
		Host.Step(0.02f);
		Assert.False(npc.isTargeted);
	}

	[Fact]
	public void HealthBarsFollowHealth()
	{
		Level();
		var bar = Add<Image>("HealthBar").gameObject.AddComponent<HealthbarScript>();
		EnemyAI enemy = Enemy();
		var enemyBar = Make("Bar", "Untagged", Make("Canvas", "Untagged", enemy.gameObject)).AddComponent<EnemyHealthBarScript>();
		var innocent = Add<HealthManager>("Innocent Bob");
		innocent.health = 100;
		Host.Step(0.02f);
		// The HealthManager on the object named "Innocent Bob" has both health and maxHealth set
		// to 10 after the first frame, whatever it was given.
		Assert.Equal(10, innocent.health);
		Assert.Equal(10, innocent.maxHealth);
		player.GetComponent<HealthManager>().health = 30;
		enemy.GetComponent<HealthManager>().health = 50;
		Host.Step(0.02f);
		// 30 of the player's 100 gives a fill of 0.3; the enemy's 50 of 100 scales its bar to 0.5
		// in x.
		Assert.Equal(0.3f, bar.GetComponent<Image>().fillAmount, 3);
		Assert.Equal(0.5f, enemyBar.transform.localScale.x);
		enemy.GetComponent<HealthManager>().health = 0;
		// At zero health the enemy's bar is destroyed within 0.1 seconds, so it compares as false.
		Host.Run(0.1f);
		Assert.False(enemyBar);
	}

	[Fact]
	public void PuncherTakesItsStanceInRangeAndPunchesEveryReHitTime()
	{
		Level();
		EnemyAI enemy = Enemy();
		enemy.reHitTime = 1f;
		enemy.playerDetected = false;
		// Walking from 10 units away to a stopping distance of 1 at speed 2 takes 4.5 seconds,
		// which falls between the checks at 2 and 5 seconds.
		enemy.transform.position = new Vector3(0f, 0f, 10f);
		enemy.GetComponent<NavMeshAgent>().speed = 2f;
		enemy.GetComponent<NavMeshAgent>().stoppingDistance = 1f;
		enemy.GetComponent<AICharacterControl>().target = player.transform;
		Host.Step(0.02f);
		// Detection is turned on only after the first frame, so the approach starts from this
		// point.
		enemy.playerDetected = true;
		Host.Run(2f);
		Assert.False(Anim(enemy, "FightStance") || Anim(enemy, "Punch") || Anim(enemy, "StartingAction"));
		Host.Run(3f);
		Assert.True(Anim(enemy, "FightStance"));
		Assert.False(Anim(enemy, "Punch"));
		Host.Run(1f);
		Assert.True(Anim(enemy, "Punch"));
		// The test clears Punch itself so that the next true value shows a new punch; with
		// reHitTime 1 the next second shows HitStick and the one after a punch again.
		enemy.GetComponent<Animator>().SetBool("Punch", false);
		Host.Run(1f);
		Assert.True(Anim(enemy, "HitStick"));
		Host.Run(1f);
		Assert.True(Anim(enemy, "Punch"));
		enemy.GetComponent<Animator>().SetBool("Punch", false);
		// Putting the player 30 units behind drops the stance and the punch within 3 seconds.
		player.transform.position = new Vector3(0f, 0f, -30f);
		Host.Run(3f);
		Assert.False(Anim(enemy, "FightStance") || Anim(enemy, "Punch"));
		// Putting the player on the enemy's own position brings back stance and punch within 1.1
		// seconds.
		player.transform.position = enemy.transform.position;
		Host.Run(1.1f);
		Assert.True(Anim(enemy, "FightStance") && Anim(enemy, "Punch"));
	}

	[Fact]
	public void ShooterFiresThreeThenBurstsOfTwo()
	{
		Level();
		EnemyAI shooter = Enemy("Shooter");
		shooter.transform.position = new Vector3(0f, 0f, 3f);
		var aim = shooter.gameObject.AddComponent<WeaponManagerScript>();
		aim.weapon = Gun(PlayerWeaponScript.WeaponType.Pistol, "Player");
		// The shooter 3 units in front fires three shots in its first second, then two more in
		// each following five-second run.
		Host.Run(1f);
		Assert.True(aim.lookingAtEnemy);
		Assert.Equal(3, Marks());
		Host.Run(5f);
		Assert.Equal(5, Marks());
		Host.Run(5f);
		Assert.Equal(7, Marks());
	}

	[Fact]
	public void EnemyDeathCountsRunsItsListsAndSwitchesTheBodyOff()
	{
		Level();
		gm.levelEnemies = 1;
		gm.completeIfEnemiesDefeated = true;
		gm.arrow = Arrow<LookAt>("Arrow");
		gm.objective = Add<Text>("Objective");
		gm.objective.gameObject.AddComponent<EasyTween>();
		gm.objective_all = new[] { "Beat him", "Run" };
		EnemyAI enemy = Enemy();
		EnemyAI buddy = Enemy("Buddy");
		buddy.gameObject.AddComponent<RunCirclesNavMesh>().enabled = false;
		enemy.transform.position = new Vector3(2f, 0f, 0f);
		enemy.instantiateObject = new[] { Inactive("Key") };
		// A new enum array holds the enum's zero value, so each list here uses its first option.
		enemy.instantiateAfter = new EnemyAI.EnableAfter[1];
		enemy.enableObject = new[] { Inactive("Reward") };
		enemy.enableAfter = new EnemyAI.EnableAfter[1];
		enemy.disableobject = new[] { Make("Door") };
		enemy.disableAfter = new EnemyAI.DisableAfter[1];
		enemy.updateArrow = true;
		enemy.FunctionName = new[] { "objChange" };
		enemy.EnableFunction = new EnemyAI.EnableAfter[1];
		enemy.enableObject_Animation = new[] { buddy.gameObject };
		enemy.enableAfter_Animation = new EnemyAI.EnableAfter[1];
		Host.Step(0.02f);
		// One 100-point hit kills, untags the enemy, counts one defeat and, with one enemy in the
		// level, ends the game.
		enemy.GetHit(100);
		Assert.True(enemy.isDead && Anim(enemy, "Dead") && gm.ended);
		Assert.Equal("Untagged", enemy.tag);
		Assert.Equal(1, gm.enemiesDefeated);
		Assert.False(enemy.enabled || enemy.GetComponent<AICharacterControl>().enabled || enemy.GetComponent<CapsuleCollider>().enabled);
		Assert.False(enemy.forearm.GetComponent<BoxCollider>().enabled || enemy.forearm.GetComponent<HitCheck>().enabled);
		// The spawned object appears 1 unit above the enemy's position of (2, 0, 0).
		Assert.Equal(new Vector3(2f, 1f, 0f), enemy.instantiateObject[0].transform.position);
		Assert.True(enemy.instantiateObject[0].activeSelf && enemy.enableObject[0].activeSelf);
		Assert.False(enemy.disableobject[0].activeSelf);
		// updateArrow moves the arrow to target 1, and the "objChange" function shows the second
		// objective, "Run".
		Assert.Equal(1, gm.arrow.currentTarget);
		Assert.Equal("Run", gm.objective.text);
		Assert.True(buddy.GetComponent<RunCirclesNavMesh>().enabled);
		// The dead body stays active until between 5.9 and 6.1 seconds, then the complete panel
		// shows.
		Host.Run(5.9f);
		Assert.True(enemy.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.True(ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void ADeathCountsOnceAndCountRulesFireOnlyOnTheKillThatReachesThem()
	{
		Level();
		gm.levelEnemies = 3;
		GameObject reward = Inactive("Reward");
		EnemyAI[] enemies = { Enemy("A"), Enemy("B"), Enemy("C") };
		foreach (EnemyAI e in enemies)
		{
			e.enableObject = new[] { reward };
			e.enableAfter = new[] { EnemyAI.EnableAfter.NumberOfEnemies };
			e.numberOfEnemies2 = new[] { 2 };
		}
		Host.Step(0.02f);
		// Hitting an already dead enemy twice more still counts only one defeat.
		for (int i = 0; i < 3; i++) enemies[0].GetHit(100);
		Assert.Equal(1, gm.enemiesDefeated);
		Assert.False(reward.activeSelf);
		enemies[1].GetHit(100);
		Assert.True(reward.activeSelf);
		// The reward is switched off by the test so a later kill that re-enabled it would be
		// caught.
		reward.SetActive(false);
		// The third death passes the count of 2, so the rule, which fires only on the kill
		// reaching it, leaves the reward off.
		enemies[2].GetHit(100);
		Assert.Equal(3, gm.enemiesDefeated);
		Assert.False(reward.activeSelf);
	}

	/// <summary>A guard's sight trigger, the suspicion slider, and the player walking into sight.</summary>
	EnemyAI GuardSeesThePlayer()
	{
		EnemyAI guard = Enemy("Guard");
		guard.playerDetected = false;
		guard.gameObject.AddComponent<RunCirclesNavMesh>();
		var sight = Make("Sight", "Untagged", guard.gameObject).AddComponent<PlayerDetected>();
		sight.parentEnemyObject = guard.gameObject;
		Add<Slider>("ChildSlider").gameObject.AddComponent<slider_dec>();
		Host.Step(0.02f);
		Touch(sight, player);
		Host.Step(0.02f);
		// The suspicion slider's script is gone after the sighting; this holds in both tests that
		// use this helper, disguised or not.
		Assert.Null(GameObject.Find("ChildSlider").GetComponent<slider_dec>());
		return guard;
	}

	[Fact]
	public void SightingThePlayerTurnsTheGuardOnHimOnce()
	{
		Level();
		EnemyAI guard = GuardSeesThePlayer();
		Assert.False(guard.GetComponent<RunCirclesNavMesh>().enabled || Anim(guard, "Talking") || Anim(guard, "StartingAction"));
		Assert.Same(player.transform, guard.GetComponent<AICharacterControl>().target);
		Assert.True(guard.playerDetected);
		Assert.False(guard.transform.Find("Sight").gameObject.activeSelf);
	}

	[Fact]
	public void ThePoliceDisguisePassesUnseen()
	{
		Level();
		// With this exact player name the guard does not detect the player and keeps circling with
		// its sight still active.
		player.name = "PoliceDisguise";
		EnemyAI guard = GuardSeesThePlayer();
		Assert.False(guard.playerDetected);
		Assert.True(guard.GetComponent<RunCirclesNavMesh>().enabled && guard.transform.Find("Sight").gameObject.activeSelf);
	}

	[Fact]
	public void TalkActivateAndEndTriggers()
	{
		Level();
		EnemyAI guard = Enemy("Guard");
		guard.playerDetected = false;
		var talk = Add<enemytalk>("TalkZone");
		talk.lookatplayer = Make("Spot");
		// The spot lies on the +x side, so a guard turned toward it faces a yaw of 90 degrees.
		talk.lookatplayer.transform.position = new Vector3(5f, 0f, 0f);
		var wake = Add<enemytrigger>("WakeZone");
		wake.enemyactive = new[] { Inactive("Ambush") };
		// The ambush object is tagged Enemy like the guard, and both are inactive once the player
		// reaches the exit.
		wake.enemyactive[0].tag = "Enemy";
		Host.Step(0.02f);
		Touch(talk, guard);
		Assert.True(Anim(guard, "Talking"));
		Assert.Equal(90f, guard.transform.eulerAngles.y, 2);
		Touch(talk, guard, "OnTriggerExit");
		Assert.False(Anim(guard, "Talking"));
		Touch(wake, player);
		Assert.True(wake.enemyactive[0].activeSelf);
		Touch(Add<endgame>("Exit"), player);
		Assert.False(guard.gameObject.activeSelf || wake.enemyactive[0].activeSelf);
		Host.Run(0.6f);
		// The complete panel follows the exit within 0.6 seconds.
		Assert.True(ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void AnEnemyReachingTheEndFails()
	{
		Level();
		Host.Step(0.02f);
		// The exit fails the level when an enemy, rather than the player, reaches it.
		Touch(Add<endgame>("Exit"), Enemy());
		Host.Run(1.1f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void PoliceStopWhileThePlayerStaysThenCircleAgain()
	{
		Level();
		EnemyAI police = Enemy("Police");
		police.playerDetected = false;
		police.GetComponent<NavMeshAgent>().stoppingDistance = 0.4f;
		var circles = police.gameObject.AddComponent<RunCirclesNavMesh>();
		circles.waypoint = new[] { Make("W0").transform, Make("W1").transform, Make("W2").transform };
		// The police must visit these three points in order, each farther apart than the 0.4
		// stopping distance.
		circles.waypoint[0].position = new Vector3(1f, 0f, 2f);
		circles.waypoint[1].position = new Vector3(-1.5f, 0f, -2f);
		circles.waypoint[2].position = new Vector3(3f, 0f, 0f);
		var zone = Add<stop_police>("StopZone");
		zone.policestop = new[] { police.gameObject };
		zone.active = new[] { Inactive("Warning") };
		var dragBar = Add<TweenScale>("Image (1)");
		dragBar.from = Vector3.one;
		dragBar.to = new Vector3(0f, 1f, 1f);
		dragBar.duration = 10f;
		dragBar.enabled = false;
		Host.Step(0.02f);
		// Entering the zone sends the police to the first waypoint, stops their circling, drops
		// their health to 10 and shows the warning.
		Touch(zone, player);
		Assert.Same(circles.waypoint[0], police.GetComponent<AICharacterControl>().target);
		Assert.False(circles.enabled);
		Assert.Equal(10, Health(police));
		Assert.True(zone.playerstaying && zone.active[0].activeSelf);
		Host.Run(1f);
		// The bar tweens x from 1 to 0 over 10 seconds, so after 1 second it is at 1 - 1/10 = 0.9.
		Assert.Equal(0.9f, dragBar.transform.localScale.x, 3);
		Touch(zone, player, "OnTriggerExit");
		Assert.False(zone.active[0].activeSelf);
		Host.Run(2.1f);
		// After the player leaves, the bar stays at 0.9, circling resumes, health becomes 1000 and
		// speed 0.5.
		Assert.Equal(0.9f, dragBar.transform.localScale.x, 3);
		Assert.True(circles.enabled);
		Assert.Equal(1000, Health(police));
		Assert.Equal(0.5f, police.GetComponent<NavMeshAgent>().speed);
		var visited = new System.Collections.Generic.List<Transform> { circles.waypoint[0] };
		// Up to 3000 frames of 0.02 seconds each record every change of target until one full lap,
		// ending back at waypoint 0, is seen.
		for (int i = 0; i < 3000 && visited.Count < 4; i++)
		{
			Host.Step(0.02f);
			Transform target = police.GetComponent<AICharacterControl>().target;
			if (target != visited[visited.Count - 1]) visited.Add(target);
		}
		Assert.Equal(new[] { circles.waypoint[0], circles.waypoint[1], circles.waypoint[2], circles.waypoint[0] }, visited);
		// The zone is entered and left, and then re-entered a second later; after that the police
		// stop again with health back at 10.
		Touch(zone, player);
		Touch(zone, player, "OnTriggerExit");
		Host.Run(1f);
		Touch(zone, player);
		Host.Run(1.1f);
		Assert.False(circles.enabled);
		Assert.Equal(10, Health(police));
	}

	[Fact]
	public void SuspicionSliderDrainsEveryFourSecondsAndFailsAtZero()
	{
		Level();
		var slider = Add<Slider>("ChildSlider");
		slider.value = 0.1f;
		slider.gameObject.AddComponent<slider_dec>();
		// After 0.2 seconds the first drain has taken 0.1 down to 0.05, and the next four-second
		// drain reaches 0.
		Host.Run(0.2f);
		Assert.Equal(0.05f, slider.value, 3);
		Host.Run(4f);
		Assert.Equal(0f, slider.value, 3);
		// The value at zero ends the game within the next four seconds, and the failed panel is
		// shown 2.6 seconds after that.
		Host.Run(4f);
		Assert.True(gm.ended);
		Host.Run(2.6f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void CratesBreakOnceCountAsEnemiesAndRunTheirLists()
	{
		Level();
		gm.levelEnemies = 1;
		gm.completeIfEnemiesDefeated = true;
		carhit crate = Destructible();
		crate.enableObject = new[] { Inactive("Debris") };
		crate.enableAfter = new carhit.EnableAfter[1];
		crate.disableobject = new[] { Make("Whole") };
		crate.disableAfter = new carhit.DisableAfter[1];
		Host.Step(0.02f);
		// 60 of 100 leaves 40 and plays the hit sound.
		crate.GetHit(60);
		Assert.Equal(40, Health(crate));
		Assert.True(crate.GetComponent<AudioSource>().isPlaying);
		// The second hit breaks the crate; the third on a broken crate adds no second defeat.
		crate.GetHit(60);
		crate.GetHit(60);
		Assert.Equal(1, gm.enemiesDefeated);
		Assert.True(crate.isDead && crate.enableObject[0].activeSelf && gm.ended);
		Assert.False(crate.disableobject[0].activeSelf);
	}

	[Fact]
	public void BystandersRunToSafePointsAndBecomeTargetableThere()
	{
		Level();
		NPCScript npc = Bystander();
		npc.safePoints = new[] { Make("Safe1").transform, Make("Safe2").transform };
		Host.Step(0.02f);
		Assert.True(Anim(npc, "PanicStand"));
		// Running to safety makes the bystander untargetable, stops PanicStand, picks one of the
		// two points and sets its speed to 1.
		npc.SendMessage("RunToSafePoint");
		Assert.False(npc.canBeTargeted || Anim(npc, "PanicStand"));
		Assert.Contains(npc.GetComponent<AICharacterControl>().target, npc.safePoints);
		Assert.Equal(1f, npc.GetComponent<NavMeshAgent>().speed);
		// Touching a collider tagged "SafePoint" makes it targetable and panicking in place again.
		Touch(npc, Add<BoxCollider>("SafeZone", "SafePoint"));
		Assert.True(npc.canBeTargeted && Anim(npc, "PanicStand"));
	}

	[Fact]
	public void AFastPlayerCarKillsAFlaggedBystanderAndFailsTheLevel()
	{
		Level();
		NPCScript npc = Bystander();
		npc.isfailed = true;
		npc.failed_text = Inactive("DontKill");
		npc.enableObject = new[] { Inactive("Police") };
		npc.enableAfter = new NPCScript.EnableAfter[1];
		var car = Add<Rigidbody>("Car", "PlayerCar");
		Host.Step(0.02f);
		car.velocity = new Vector3(0f, 0f, 1.5f);
		// At 1.5 units per second the car is too slow to kill; at 5 it kills.
		npc.SendMessage("OnCollisionEnter", new Collision(car.gameObject));
		Assert.False(npc.isDead);
		car.velocity = new Vector3(0f, 0f, 5f);
		npc.SendMessage("OnCollisionEnter", new Collision(car.gameObject));
		Assert.True(npc.isDead && Anim(npc, "Dead") && npc.failed_text.activeSelf && npc.enableObject[0].activeSelf);
		Assert.False(npc.enabled || npc.GetComponent<CapsuleCollider>().enabled);
		// Killing a flagged bystander shows the warning, enables the listed object and fails the
		// level within 2.1 seconds.
		Host.Run(2.1f);
		Assert.True(ui.levelFailedPanel.activeSelf);
	}

	[Fact]
	public void PedestrianDeathLeavesABodyAndCanFailTheLevel()
	{
		Level();
		NPCScript2 walker = Pedestrian();
		walker.failedcall = true;
		walker.getHitAudio = new[] { new AudioClip() };
		Host.Step(0.02f);
		walker.OnDeath();
		// Calling OnDeath a second time on a dead pedestrian must not break its state.
		walker.OnDeath();
		Assert.True(Anim(walker, "Dead") && walker.GetComponent<Rigidbody>().isKinematic);
		// After one frame the Rigidbody and collider are gone while the hit sound plays.
		Host.Step(0.02f);
		Assert.Null(walker.GetComponent<Rigidbody>());
		Assert.Null(walker.GetComponent<CapsuleCollider>());
		Assert.True(walker.GetComponent<AudioSource>().isPlaying);
		// Within 2.1 seconds the Animator and AudioSource are removed and, since failedcall is
		// set, the level has failed.
		Host.Run(2.1f);
		Assert.Null(walker.GetComponent<Animator>());
		Assert.Null(walker.GetComponent<AudioSource>());
		Assert.True(ui.levelFailedPanel.activeSelf);
	}
}
