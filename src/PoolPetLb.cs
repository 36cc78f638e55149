/*
 * Plays a pet label's position, scale and alpha tweens from the start and, after resetTime
 * seconds, returns its object to PoolMrg's pet label pool.
 */
using UnityEngine;
using BRABEDEX;

public class PoolPetLb : MonoBehaviour {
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
			// The timer may outlive this component, and a destroyed Unity object compares equal to
			// null, so this return prevents pooling a destroyed object.
			if( (UnityEngine.Object)this == null) return;
			PoolMrg.GetInstance().removePetLb(this.gameObject);
		}, new object[0]);
	}
}
