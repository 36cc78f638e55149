/*
 * hit() restarts target by deactivating and reactivating it, and with a positive hideDelay it
 * hides target again that many seconds later.
 */
using UnityEngine;
using System.Collections;

/*
 * target指 要激活的特效对象,最好使用null活normal状态的特效,因为特效在hierarchy上得是active状态的
 * hideDelay为自动隐藏特效所需要的时间
 */
public class PlayParticleOnAniEvent : MonoBehaviour
{
	public GameObject target = null;
	public float hideDelay = 0;
	Coroutine co = null;

    void hit()
    {
		target.SetActive(false);
		target.SetActive(true);

		// Stopping a pending hide lets a repeat hit run its full delay.
		if(co != null)
		{
			StopCoroutine (co);
		}
		
		if(hideDelay > 0)
		{
			co = StartCoroutine (onHideDelay ());
		}

    }

	IEnumerator onHideDelay()
	{
		yield return new WaitForSeconds (hideDelay);
		target.SetActive (false);
		
	}
}
