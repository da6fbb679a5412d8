/*
 * Plays the assigned EasyTween's open/close animation once when the object starts.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
	public EasyTween EasyTweenStart;
	void Start () 
	{
		FadeInOut ();
	}
	
	void Update ()
	{
	
	}

	public void FadeInOut ()
	{
		EasyTweenStart.OpenCloseObjectAnimation();
	}
}
