/*
 * Restarts a player damage label's position, scale and alpha tweens, then returns its object to
 * PoolMrg's player label pool after resetTime seconds.
 */
using UnityEngine;
using BRABEDEX;

public class PoolPlayerLb : MonoBehaviour {
	public float resetTime = 0.5f;

	public void play() {
		// set position to init
		ResetTweenPos resetTweenPos = GetComponent<ResetTweenPos>();
		resetTweenPos.resetPos();
		// excute twenn postion
		TweenPosition tweenPosition = GetComponent<TweenPosition>();
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();

		// excute twenn scale
		TweenScale tweenScale = GetComponent<TweenScale>();
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		// excute twenn alpha
		TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		
		// remove delay
		TimerManager.self.AddOneTimer (resetTime, (args) => {
			// Unity's null comparison is true once the component is destroyed, so a label
			// destroyed before the timer fires is not handed back.
			if( (UnityEngine.Object)this == null) return;
			PoolMrg.GetInstance().removePlayerLb(this.gameObject);
		}, new object[0]);
	}
}
