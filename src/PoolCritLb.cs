/*
 * Replays a pooled crit label's position, scale and alpha tweens from their start after resetting
 * it through ResetTweenPos. After resetTime seconds it hands the object back to PoolMrg, into the
 * pet-crit or the plain crit pool as bPet selects.
 */
using UnityEngine;
using BRABEDEX;

public class PoolCritLb : MonoBehaviour {
	public float resetTime = 0.5f;

	public void play(bool bPet) {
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
			// The timer can fire after this component is destroyed, and Unity's equality makes a
			// destroyed object compare equal to null, so this skips returning a dead object to the
			// pool.
			if( (UnityEngine.Object)this == null) return;
			if( bPet ) {
				PoolMrg.GetInstance().removeCritPetLb(this.gameObject);
			} else {
				PoolMrg.GetInstance().removeCritLb(this.gameObject);
			}
		}, new object[0]);
	}
}
