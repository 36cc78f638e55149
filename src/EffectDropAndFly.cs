/*
 * Animates a pickup effect in two phases: a short drop to a random nearby point, then a flight to
 * a UI icon's on-screen position, after which it plays a sound, returns itself to PoolMrg when
 * pooled and pulses the icon's TweenScale. play starts it by picking the target, launching the
 * DropAndFly coroutine that flips the phase and finishes up, and recording positions. FixedUpdate
 * moves the object each tick from the shared time and dropping fields, and rescales particles and
 * trail by camera distance so their apparent size holds steady.
 */
using UnityEngine;
using System.Collections;

public class EffectDropAndFly : MonoBehaviour {

	public float dropTime = 0.2f;
	public float flyTime = 1f;
	public float uiPosZ = 7f;

	static float dropOffsetX = 1f;
	static  float dropOffsetZ = 0.6f;

	bool dropping = true;

	Vector3 startPos;
	Vector3 dropPos;
	Vector3 endPos;	
	float time;
	float startDis;
	ParticleSystem par ;
	TrailRenderer trail;
	float trailStartWidth;
	float trailEndWidth;
	bool isGetAtPoolMrg = true;

	GameObject goldIcon;

	public void SetTarget(GameObject obj)
	{
		goldIcon = obj;
	}

	public void play(GameObject UIBattleIconCoin, bool isGetAtPoolMrg = true)
	{
		this.isGetAtPoolMrg = isGetAtPoolMrg;
		// A target set earlier through SetTarget takes precedence over the argument.
		if(goldIcon == null)
		{
			goldIcon = UIBattleIconCoin;
		}
		// With no icon there is nowhere to fly, so a pooled effect is handed back at once.
		if (goldIcon == null)
		{
			if (isGetAtPoolMrg) {
				PoolMrg.GetInstance().removeCoinObj(gameObject);
			}
			return;
		}

		dropping = true;
		StartCoroutine(DropAndFly());
		calculateEndPos();
		startPos = transform.position;
		// The drop point is offset by up to ±1 on x and ±0.6 on z at the start height.
		dropPos = new Vector3(startPos.x + Random.Range(-dropOffsetX, dropOffsetX),
		                      startPos.y,
		                      startPos.z + Random.Range(-dropOffsetZ, dropOffsetZ));
		startDis = Vector3.Distance(Camera.main.transform.position, transform.position);
		par = transform.GetComponentInChildren<ParticleSystem>();
		trail = transform.GetComponentInChildren<TrailRenderer>();
		if (trail != null) 
		{			
			trailStartWidth = trail.startWidth;
			trailEndWidth = trail.endWidth;
		}
	}
	
	void Start () {
	}

	protected IEnumerator  DropAndFly()
	{
		yield return new WaitForSeconds(dropTime);
		// The clock restarts so the flight lerp runs from 0 to 1 over flyTime.
		time = 0;
		dropping = false;

		yield return new WaitForSeconds(flyTime);

		LuaFramework.Util.CallMethod("SoundManager", "PlaySound", 18);
		
		if (isGetAtPoolMrg) {
			PoolMrg.GetInstance().removeCoinObj(gameObject);
		}
		// 金币子节点上如果带了TweenScale,动态删除金币的时候,这个挂在主节点上的TweenScale也会被删除（因为层级不对)
		// 为了解决这个问题,再增加对父节点是否包含TweenScale 的判定
		StopCoroutine(DropAndFly());
		if (goldIcon != null)
        {
			TweenScale tw = goldIcon.GetComponent<TweenScale>();			
            if (tw != null)
            {
				tw.PlayForward();
                tw.ResetToBeginning();
            }
			else
			{
				tw = goldIcon.transform.parent.GetComponent<TweenScale>();
				if(tw != null)
				{
					tw.PlayForward();
					tw.ResetToBeginning();
				}
			}
		}
	}

	void calculateEndPos()
	{
		if(goldIcon == null)
		{
			return;
		}
		// The icon's screen position, taken uiPosZ units in front of the main camera, is the world
		// point that appears over the icon.
		Vector3 target = UICamera.mainCamera.WorldToScreenPoint(goldIcon.transform.position);
		target.z = uiPosZ;
		target = Camera.main.ScreenToWorldPoint(target);
		endPos = target;
	}

	void FixedUpdate () 
	{
		if(gameObject == null)
			return;
		time += Time.deltaTime;
		if (dropping)
		{	
			// Lerp clamps t at 1, so the object rests at dropPos if ticks outlast dropTime; time
			// 0.1 of 0.2 puts it halfway.
			transform.position = Vector3.Lerp(startPos, dropPos, time / dropTime);
		}
		else
		{
			// Recomputed each tick so the flight follows the icon if it or the camera moves.
			calculateEndPos();
			transform.position = Vector3.Lerp(dropPos, endPos, time / flyTime);
		}

		float dis = Vector3.Distance(Camera.main.transform.position, transform.position);
		// Starting 10 units from the camera and now at 5 gives scale 0.5, halving particles and
		// trail widths.
		float scale = dis / startDis;
		if (par != null)
		{
			par.transform.localScale = new Vector3(scale, scale, scale);
		}
		if (trail != null)
		{
			trail.startWidth = trailStartWidth * scale;
			trail.endWidth = trailEndWidth * scale;
		}
	}

	void OnDestroy()
	{
		StopCoroutine(DropAndFly());
	}
}
