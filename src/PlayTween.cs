/*
 * Replays the object's position and scale tweens each time it is enabled. For each tween type
 * present, it snaps the transform to the tween's start value, adds a fresh tween with the copied
 * settings, plays it forward and destroys the old one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayTween : MonoBehaviour
{
	private void OnEnable()
	{
		if (base.GetComponent<TweenPosition>())
		{
			base.GetComponent<Image>().enabled = false;
			// The settings are copied from the existing tween into a new one, which starts from
			// the beginning, and the old component is destroyed only after the copy. An Image
			// component is required, since it is toggled without a check.
			TweenPosition stored = base.GetComponent<TweenPosition>();
			base.transform.localPosition = stored.from;
			base.GetComponent<Image>().enabled = true;
			TweenPosition tweenPosition = base.gameObject.AddComponent<TweenPosition>();
			tweenPosition.from = stored.from;
			tweenPosition.to = stored.to;
			tweenPosition.animationCurve = stored.animationCurve;
			tweenPosition.duration = stored.duration;
			tweenPosition.delay = stored.delay;
			tweenPosition.onFinished = stored.onFinished;
			tweenPosition.PlayForward();
			UnityEngine.Object.Destroy(stored);
		}
		// Runs independently of the position branch, so an object with both tweens restarts both.
		if (base.GetComponent<TweenScale>())
		{
			base.GetComponent<Image>().enabled = false;
			TweenScale stored = base.GetComponent<TweenScale>();
			base.transform.localScale = stored.from;
			base.GetComponent<Image>().enabled = true;
			TweenScale tweenScale = base.gameObject.AddComponent<TweenScale>();
			tweenScale.from = stored.from;
			tweenScale.to = stored.to;
			tweenScale.animationCurve = stored.animationCurve;
			tweenScale.duration = stored.duration;
			tweenScale.delay = stored.delay;
			tweenScale.onFinished = stored.onFinished;
			tweenScale.PlayForward();
			UnityEngine.Object.Destroy(stored);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
