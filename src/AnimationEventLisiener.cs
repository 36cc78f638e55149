/*
 * Relays a string passed to the private onEvent method on to CallBack, if one is assigned.
 */
using UnityEngine;
public class AnimationEventLisiener : MonoBehaviour {
	
	public delegate void OnAnimationEvent(string s);
	public OnAnimationEvent CallBack;
	
	private void onEvent(string s)
	{
        if (CallBack != null)
        {
            CallBack(s);
        }
	}

}
