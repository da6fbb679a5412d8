// Stand-in for the Unity engine, not the engine itself: the built-in components that src/ uses,
// holding their state. Nothing is rendered, played or simulated; a NavMeshAgent walks straight.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag, mass = 1f;
		public bool isKinematic, useGravity = true;

		public void AddForce(Vector3 force) => velocity = velocity + force / mass;
		public void AddTorque(float x, float y, float z) => angularVelocity = angularVelocity + new Vector3(x, y, z) / mass;
	}

	/// <summary>For raycasts every collider is a box around its transform (1 unit unless sized).</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 BoxSize() => Vector3.one;
		internal virtual Vector3 BoxCenter() => Vector3.zero;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override Vector3 BoxSize() => size;
		internal override Vector3 BoxCenter() => center;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;

		internal override Vector3 BoxSize() => new Vector3(radius * 2f, height, radius * 2f);
		internal override Vector3 BoxCenter() => center;
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class CharacterJoint : Component { }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f, fieldOfView = 60f;
		public int pixelWidth = 800, pixelHeight = 600;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>A pinhole camera: the screen's centre looks along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0), half = pixelHeight / 2f;
			var local = new Vector3((position.x - pixelWidth / 2f) / half * tan, (position.y - half) / half * tan, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	/// <summary>Parameters and the current state; a trigger is a bool parameter that stays set.
	/// Each copy has its own.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		string state = "";

		internal override Component CloneFor(GameObject owner)
		{
			var c = (Animator)base.CloneFor(owner);
			c.bools = new Dictionary<string, bool>(bools);
			c.ints = new Dictionary<string, int>(ints);
			return c;
		}

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetInteger(string name, int value) => ints[name] = value;
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public void SetTrigger(string name) => bools[name] = true;
		public void Play(string stateName) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) => state == name;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Play(string animation) => isPlaying = true;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => isPlaying = true;
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AnimationCurve { }

	public class Collision
	{
		public GameObject gameObject { get; }

		public Collision(GameObject other) { gameObject = other; }
	}

	/// <summary>No navmesh: each frame the agent walks straight toward its destination at speed
	/// until it is within stoppingDistance, or there.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f, stoppingDistance;
		Vector3? goal;

		public Vector3 destination { get => goal ?? transform.position; set => goal = value; }

		public float remainingDistance => goal.HasValue ? Vector3.Distance(transform.position, goal.Value) : 0f;

		public bool SetDestination(Vector3 target)
		{
			goal = target;
			return true;
		}

		void Update()
		{
			float left = remainingDistance;
			if (left <= stoppingDistance) return;
			float step = speed * Time.deltaTime;
			transform.position = step >= left ? goal.Value : transform.position + (goal.Value - transform.position).normalized * step;
		}
	}
}
