using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the objects that its scene would hold on an empty engine, steps it, and ends
/// with no exception logged by the game's code.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Host.Reset();
		AlternateAdCall.lastPlacement = null;
		TorlaRa.AndroidInAppPurchases.payNext = false;
	}

	public void Dispose() => Assert.Empty(Host.errors);

	protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static GameObject Inactive(string name)
	{
		GameObject go = Make(name);
		go.SetActive(false);
		return go;
	}

	protected static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
		Make(name, tag).AddComponent<T>();

	protected GameManager gm;
	protected UIController ui;
	protected PlayerScript player;

	/// <summary>A level's core: main camera, UIController with its panels, GameManager and the
	/// player "ThirdPersonController" with its health, animator, sound and controls.</summary>
	protected GameManager Level()
	{
		Add<Camera>("_Main Camera", "MainCamera");
		ui = Add<UIController>("UIController");
		ui.InGameUI = Make("InGameUI");
		ui.levelCompletePanel = Inactive("Complete");
		ui.levelFailedPanel = Inactive("Failed");
		gm = Add<GameManager>("GameManager");
		gm.UIController = ui;
		GameObject p = Make("ThirdPersonController", "Player");
		p.AddComponent<HealthManager>().health = 100;
		p.AddComponent<Animator>();
		p.AddComponent<AudioSource>();
		p.AddComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>();
		p.AddComponent<CapsuleCollider>();
		player = p.AddComponent<PlayerScript>();
		player.gameManager = gm;
		player.bloodParticle = Make("Blood");
		player.getHitAudio = new[] { new AudioClip() };
		gm.player = p;
		return gm;
	}

	/// <summary>A navmesh character with 100 health: the body that enemies and bystanders share.</summary>
	static GameObject Character(string name, string tag)
	{
		GameObject c = Make(name, tag);
		c.AddComponent<NavMeshAgent>();
		c.AddComponent<Animator>();
		c.AddComponent<AudioSource>();
		c.AddComponent<CapsuleCollider>();
		c.AddComponent<HealthManager>().health = 100;
		c.AddComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>();
		return c;
	}

	/// <summary>A shooter or puncher as the levels hold them, with its right forearm's hit check.</summary>
	protected EnemyAI Enemy(string name = "Enemy")
	{
		GameObject e = Character(name, "Enemy");
		e.AddComponent<Rigidbody>();
		var ai = e.AddComponent<EnemyAI>();
		ai.gameManager = gm;
		ai.player = gm.player;
		ai.bloodParticle = player.bloodParticle;
		ai.getHitAudio = new[] { new AudioClip() };
		ai.forearm = Make("mixamorig:RightForeArm", "Untagged", e);
		ai.forearm.AddComponent<BoxCollider>().isTrigger = true;
		ai.forearm.AddComponent<HitCheck>().eai = ai;
		return ai;
	}

	/// <summary>A bystander that panics when aimed at (NPCScript).</summary>
	protected NPCScript Bystander(string name = "Bystander")
	{
		var npc = Character(name, "NPC").AddComponent<NPCScript>();
		npc.gameManager = gm;
		npc.bloodParticle = player.bloodParticle;
		return npc;
	}

	/// <summary>A walking pedestrian (NPCScript2).</summary>
	protected NPCScript2 Pedestrian(string name = "Pedestrian")
	{
		GameObject g = Make(name, "Pedestrian");
		g.AddComponent<Animator>();
		g.AddComponent<Rigidbody>();
		g.AddComponent<CapsuleCollider>();
		g.AddComponent<AudioSource>();
		var p = g.AddComponent<NPCScript2>();
		p.bloodParticle = player.bloodParticle;
		return p;
	}

	/// <summary>An arrow over two mission points.</summary>
	protected T Arrow<T>(string name) where T : LookAt, new()
	{
		if (gm.missionPoints.Length == 0) gm.missionPoints = new[] { Make("Point1"), Make("Point2") };
		var arrow = Add<T>(name);
		arrow.gameManager = gm;
		return arrow;
	}

	protected PickupItemScript Pickup(string name, GameObject interactButton)
	{
		var p = Add<PickupItemScript>(name);
		p.gameManager = gm;
		p.interactButton = interactButton;
		return p;
	}

	/// <summary>Delivers a contact as the engine would: the message with the other's collider.</summary>
	protected static void Touch(Component receiver, Component other, string message = "OnTriggerEnter") =>
		receiver.SendMessage(message, other.GetComponent<Collider>() ?? other.gameObject.AddComponent<BoxCollider>());

	protected static Button ButtonOff(string name)
	{
		var b = Add<Button>(name);
		b.interactable = false;
		return b;
	}
}
