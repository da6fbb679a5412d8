// Stand-ins for the UI tween packages that the menus use, written from how src/ calls them.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Toggles its panel between open and closed; the animation takes duration seconds.</summary>
public class EasyTween : MonoBehaviour
{
	public float duration = 0.5f;
	public bool opened;

	public void OpenCloseObjectAnimation()
	{
		opened = !opened;
	}

	public float GetAnimationDuration()
	{
		return duration;
	}
}

public class ActivateOnEnable : MonoBehaviour
{
	public EasyTween EasyTweenStart;

	IEnumerator PlayTween()
	{
		yield return new WaitForEndOfFrame();
		EasyTweenStart.OpenCloseObjectAnimation();
	}
}

/// <summary>While enabled: after delay, moves a value from -> to over duration, then turns itself
/// off, ready to play again, and runs onFinished. Disabled, it stops where it is.</summary>
public abstract class Tweener : MonoBehaviour
{
	public Vector3 from, to;
	public AnimationCurve animationCurve;
	public float duration = 1f, delay;
	public List<System.Action> onFinished = new List<System.Action>();
	float elapsed;

	/// <summary>Plays from the start.</summary>
	public void PlayForward()
	{
		elapsed = 0f;
		enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? (elapsed - delay) / duration : 1f;
		if (t < 0f) return;
		Apply(Vector3.Lerp(from, to, t));
		if (t >= 1f)
		{
			elapsed = 0f;
			enabled = false;
			foreach (System.Action finished in onFinished) finished();
		}
	}

	protected abstract void Apply(Vector3 value);
}

public class TweenPosition : Tweener
{
	protected override void Apply(Vector3 value) => transform.localPosition = value;
}

public class TweenScale : Tweener
{
	protected override void Apply(Vector3 value) => transform.localScale = value;
}
