using UnityEngine;

/// <summary>
/// 可以代替SpringPanel的
/// </summary>
[AddComponentMenu("NGUIEx/Spring Widget")]
public class SpringWidget : MonoBehaviour
{
	/// <summary>
	/// Set only while onFinished runs, so a callback can tell which spring finished. It is null at
	/// all other times.
	/// </summary>
	static public SpringWidget current;

	/// <summary>
	/// Delegate to set to be notified when the spring finishes its job.
	/// </summary>

	public OnFinished onFinished;

	public delegate void OnFinished();

	/// <summary>
	/// Target position the object will be moving towards.
	/// </summary>

	public Vector3 target = Vector3.zero;

	/// <summary>
	/// Strength of the spring. The higher the value, the faster the movement.
	/// </summary>

	public float strength = 10f;

	Transform mTrans;
	UIScrollView mDrag;

	void Start()
	{
		mTrans = transform;
	}

	void Update()
	{
		AdvanceTowardsPosition();
	}

	/// <summary>
	/// Advance toward the target position.
	/// </summary>

	protected virtual void AdvanceTowardsPosition()
	{
		float delta = RealTime.deltaTime;

		bool trigger = false;
		Vector3 before = mTrans.localPosition;
		
		// Uses NGUI's real-time delta, so the spring keeps moving when Time.timeScale is changed.
		Vector3 after = NGUIMath.SpringLerp(mTrans.localPosition, target, strength, delta);
		
		// If the remaining distance is insignificant, snap to the end position and finish the movement
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			// Disabling stops Update once the target is reached. Begin re-enables the component
			// for the next move.
			enabled = false;
			trigger = true;
		}

		// Move toward the target
		mTrans.localPosition = after;
		
		// Calculate the offset applied in this operation
		Vector3 offset = after - before;

		
		// Notify the listener delegate
		if (trigger && onFinished != null)
		{
			current = this;
			onFinished();
			current = null;
		}
	}
	
	/// <summary>
	/// Start the tweening process.
	/// </summary>
	
	static public SpringWidget Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringWidget comp = go.GetComponent<SpringWidget>();
		if (comp == null) comp = go.AddComponent<SpringWidget>();
		comp.target = pos;
		comp.strength = strength;
		// Clears any callback from an earlier Begin, so a new callback has to be assigned after
		// Begin returns.
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}
