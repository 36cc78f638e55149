/*
 * Drives a pooled particle effect through three timed phases. It drops for dropAniTime, rests for
 * dropStopTime plus a scaled delay, then flies its child particle system toward a target until it
 * comes within disParticleOnDestroy or its fly time runs out. SetData must be called first: it
 * stores the settings, finds the child ParticleSystem and starts the DropAndFly coroutine. The
 * coroutine switches the state, and FixedUpdate moves the particle only in the Fly state. Arrival
 * or the end of the coroutine hands the object back through PoolMrg, and _bCanUpdate stops any
 * further movement.
 */
using UnityEngine;
using System.Collections;

public class EffectDropAndMoveToTarget : MonoBehaviour 
{
    public GameObject trail;
    public Vector2 speedRange = new Vector2(0.05f, 0.3f);
	public float dropAniTime         = 1.6f;	    //粒子下降动画时间1.6
	public float disParticleOnDestroy = 0.1f;
	public float dropStopTime        = 0.3f;		//下降之后停留的时间0.3
	/// <summary>
	/// Multiplies the delay passed to SetData; with delay 0.5 and the defaults the rest phase lasts
	/// 0.3 + 0.5 * 6 = 3.3 seconds.
	/// </summary>
	public float delayRatio          = 6;			//随机值比例6
	
	private float aniYScale = 1;
	private Vector3 dropPos;
	private ParticleSystem partic  = null;
	private Transform target	   = null;
	/// <summary>
	/// Added to the target's position so the particle aims 0.4 units above the target's pivot.
	/// </summary>
	private Vector3 targetHigh     = new Vector3(0,0.4f,0);
	
	private float flyTime          = 0;          //粒子飞行时间
	private Vector3 startPos       = Vector3.zero;
	private float speedParticle    = 0.05f;
	private float time;
	enum State
	{	Drop,
		Stop,
		Fly
	}
	private State state;
	private float delay;
    private bool _bCanUpdate = false;
    
    void Start()
    {
    }
	
	//停留dropPos位置, 延迟delay秒后运动到target
	public void SetData(Vector3 dropPos, float yScale, float delay, GameObject targetObj)
	{
		this.dropPos   = dropPos;
        this.aniYScale = yScale;
		this.delay	   = delay;
		
		// Passing true also searches inactive children, so the particle is found while the object
		// is still disabled. A child ParticleSystem must exist or the next line throws.
		this.partic = transform.GetComponentInChildren<ParticleSystem>(true);
		// Puts the particle back one unit above the root, undoing any movement from an earlier
		// flight.
		partic.transform.localPosition = new Vector3(0, 1, 0);
		gameObject.SetActive(true);
        
        // With no target there is nothing to fly to, so the object goes straight back to the pool
        // and no coroutine starts.
        if (targetObj == null)
        {
            PoolMrg.GetInstance().removeSkillObjObj(this.gameObject);
            return;
        }

        target = targetObj.transform;
		targetHigh = new Vector3(0,0.4f,0);

        _bCanUpdate = true;
		time = 0;
		state = State.Drop;
		startPos  = Vector3.zero;

        // Y is multiplied rather than set, so it compounds with the scale the object already has;
        // the Fly phase later sets Y equal to X.
        transform.localScale = new Vector3(transform.localScale.x,
                                         transform.localScale.y * aniYScale,
                                         transform.localScale.z);

        // The trail stays hidden during the drop and rest phases and is shown only when flying.
        if(null != trail)
        {
            trail.SetActive(false);
        }

        StartCoroutine(DropAndFly());
	}
    protected IEnumerator DropAndFly()
    {
        //降落时间
        yield return new WaitForSeconds(dropAniTime);	//1.6f
        state = State.Stop;

        //停留时间
        yield return new WaitForSeconds(dropStopTime + delay * delayRatio);

        //从0.3s的静止到飞向目标
        state = State.Fly;

        // Setting Y equal to X removes the aniYScale stretch for the flight.
        transform.localScale = new Vector3(transform.localScale.x,
                                         transform.localScale.x,
                                         transform.localScale.z);

        time = 0;
        // Fly time is the part of the particle lifetime left after the drop; a startLifetime of
        // 3.6 gives 3.6 - 1.6 = 2 seconds.
        flyTime = partic.startLifetime - dropAniTime;

        if (null != trail)
        {
            trail.SetActive(true);
        }
        //飞行时间
        yield return new WaitForSeconds(flyTime);
        
        // Timeout path: if the particle has not reached the target within flyTime, the object is
        // returned anyway.
        _bCanUpdate = false;
        PoolMrg.GetInstance().removeSkillObjObj(this.gameObject);
        StopCoroutine(DropAndFly());
    }
	
	void FixedUpdate()
	{
        if (!_bCanUpdate)
        {
            return;
        }

        if (gameObject == null)
            return;
		if(state == State.Drop)
		{
			// During Drop only the clock advances; the particle is not moved here.
			time += Time.deltaTime;
		}
		else if(state == State.Fly)
		{
			time += Time.deltaTime;
			Vector3 targetPos =  target.position + targetHigh;
			float dis = Vector3.Distance(partic.transform.position, targetPos);
			// Arrival within disParticleOnDestroy returns the object at once, ahead of the
			// coroutine's timeout.
			if( dis <= disParticleOnDestroy ) //到达目的地后立即消失
			{
                _bCanUpdate = false;
                PoolMrg.GetInstance().removeSkillObjObj(this.gameObject);
                StopCoroutine(DropAndFly());
			}
			else
			{
                // Speed rises linearly from speedRange.x to speedRange.y over flyTime, and Lerp
                // clamps it there afterwards; halfway through (ratio 0.5) gives 0.05 + 0.25 * 0.5
                // = 0.175 units per step.
                speedParticle = Mathf.Lerp(speedRange.x, speedRange.y, time / flyTime);
				partic.transform.LookAt(targetPos); 
				// After aiming with LookAt, a fixed -90 degree tilt about the local X axis is
				// applied on top.
				partic.transform.Rotate(new Vector3(-90,0,0)); 
				
				// MoveTowards never overshoots, so the final step is capped at the remaining
				// distance.
				partic.transform.position = Vector3.MoveTowards(partic.transform.position, targetPos, speedParticle);
			}
		}
	}
    private void OnDestroy()
    {
        StopCoroutine(DropAndFly());
    }
}
