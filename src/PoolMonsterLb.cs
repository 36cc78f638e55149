/*
 * Restarts a monster damage label's position, scale and alpha tweens from the beginning, then
 * returns its object to PoolMrg's monster label pool once resetTime seconds pass.
 */
using UnityEngine;
using BRABEDEX;

public class PoolMonsterLb : MonoBehaviour {
	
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
			// If the label was destroyed before the timer fires, it compares equal to null through
			// Unity's overloaded equality and is not handed back.
			if( (UnityEngine.Object)this == null) return;
			PoolMrg.GetInstance().removeMonsterLb(this.gameObject);
		}, new object[0]);
	}
}
