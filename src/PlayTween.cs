using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayTween : MonoBehaviour
{
	/// <summary>
	/// A fresh tween is built from the stored one each time the object is enabled, so the animation
	/// replays from the start; the old component is then destroyed.
	/// </summary>
	private void OnEnable()
	{
		if (base.GetComponent<TweenPosition>())
		{
			// The Image is hidden while the object moves to the start pose so a frame at the old
			// position is not drawn; an Image component is needed.
			base.GetComponent<Image>().enabled = false;
			TweenPosition component = base.GetComponent<TweenPosition>();
			base.transform.localPosition = component.from;
			base.GetComponent<Image>().enabled = true;
			TweenPosition tweenPosition = base.gameObject.AddComponent<TweenPosition>();
			tweenPosition.from = component.from;
			tweenPosition.to = component.to;
			tweenPosition.animationCurve = component.animationCurve;
			tweenPosition.duration = component.duration;
			tweenPosition.delay = component.delay;
			tweenPosition.onFinished = component.onFinished;
			tweenPosition.PlayForward();
			UnityEngine.Object.Destroy(component);
		}
		// Both tween types can run together when both are present.
		if (base.GetComponent<TweenScale>())
		{
			base.GetComponent<Image>().enabled = false;
			TweenScale component2 = base.GetComponent<TweenScale>();
			base.transform.localScale = component2.from;
			base.GetComponent<Image>().enabled = true;
			TweenScale tweenScale = base.gameObject.AddComponent<TweenScale>();
			tweenScale.from = component2.from;
			tweenScale.to = component2.to;
			tweenScale.animationCurve = component2.animationCurve;
			tweenScale.duration = component2.duration;
			tweenScale.delay = component2.delay;
			tweenScale.onFinished = component2.onFinished;
			tweenScale.PlayForward();
			UnityEngine.Object.Destroy(component2);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
