/*
 * Shows the visual effects of a skill step and finishes after a set time. SetAnim splits
 * '|'-separated effect names and attach points; the first name is the main effect, loaded on its
 * own with LoadCallBack, while the rest load as a batch and are placed by showEffect, each paired
 * with the point at the same index. The timer in OnUpdate starts only after the main effect's
 * callback, and OnRelease destroys every object made.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillActionEffect : SkillAction {

	public string m_effectName;
	public float m_effectTime;
    public string m_effectPoint;
    public bool bAttackRole;

	protected float m_duration;
	protected float m_curTime;
	protected bool bCanUpdate;
	public GameObject m_effectObj;
    private string[] paths;
    private string[] points;

	/// <summary>
	/// Secondary effect instances, destroyed together with the main one.
	/// </summary>
	private List<GameObject> m_effObjs = new List<GameObject>();
    List<string> nextPoints = new List<string>();
    List<string> nextPaths = new List<string>();

    /// <summary>
    /// m_effectPoint must be set before this call, as it is split here. Split always returns at
    /// least one part, so the first point becomes the main point; names "a|b" with points "hand|"
    /// give main effect a at hand and b with an empty point.
    /// </summary>
    public void SetAnim(string effectName)
    {
        m_effectName = effectName;
        paths = m_effectName.Split('|');
        points = m_effectPoint.Split('|');
        if (points.Length > 0)
        {
            m_effectPoint = points[0];
        }
        for (var i = 1; i < points.Length; i++)
        {
            nextPoints.Add(points[i]);
        }
        for (var i = 1; i < paths.Length; i++)
        {
            string path = "Arts/FX/Prefab/" + paths[i];
            nextPaths.Add(path);
        }
    }

	public override void OnPlay()
	{
		base.OnPlay();
		bCanUpdate = false;
		m_curTime = 0;
		// An empty name finishes at once without loading anything.
		if(m_effectName == null || m_effectName == string.Empty)
		{
			m_finish = true;
			return;
		}
		var AssetLoader = LevelBattle.getInstance().m_assetLoader;
        if (paths.Length > 0)
        {
            AssetLoader.LoadAssetSub("Arts/FX/Prefab/" + paths[0], LoadCallBack);
        }
        foreach (var path in nextPaths)
        {
            AssetLoader.LoadAsset(path);
        }
        // The batch callback places the secondary effects after LoadingAsset completes, while the
        // main effect arrives through LoadAssetSub's own callback.
        AssetLoader.LoadAssetCallback callback = () =>
        {
            this.showEffect(this.nextPaths, this.nextPoints);
        };
		AssetLoader.RegisterCallBack (callback);
		AssetLoader.LoadingAsset ();
	}

	/// <summary>
	/// Effects past the end of effectPoint or with an empty point are parented to the attacker when
	/// bAttackRole is set, otherwise passed to setChildEffPos with mode 2 and the attacker's
	/// position and given its facing; a named point missing from the hierarchy falls back to the
	/// attacker's root.
	/// </summary>
	public virtual void showEffect(List<string> paths, List<string> effectPoint)
	{
		var AssetLoader = LevelBattle.getInstance().m_assetLoader;
        for (var i = 0; i < paths.Count; i++)
        {
            var go = GameObject.Instantiate(AssetLoader.GetAsset(paths[i])) as GameObject;
            LevelBattle.getInstance().checkSkillEffect(go, m_skill.m_attacker, m_skill.m_skillID);
            if (effectPoint.Count > i)
            {
                if (effectPoint[i] != string.Empty)
                {
                    var mEffectPoint = m_skill.m_attacker.transform.FindChild(effectPoint[i]);
                    if (mEffectPoint != null)
                    {
                        go.transform.SetParent(mEffectPoint);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        go.transform.SetParent(m_skill.m_attacker.transform);
                        m_skill.m_attacker.setChildEffPos(ref go, 1, Vector3.zero);
                        go.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                    }
                }
                else
                {
                    if (bAttackRole)
                    {
                        go.transform.SetParent(m_skill.m_attacker.transform);
                        m_skill.m_attacker.setChildEffPos(ref go, 1, Vector3.zero);
                        go.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        m_skill.m_attacker.setChildEffPos(ref go, 2, m_skill.m_attacker.transform.position);
                        go.transform.rotation = m_skill.m_attacker.transform.rotation;
                    }
                }
            }
            else
            {
                if (bAttackRole)
                {
                    go.transform.SetParent(m_skill.m_attacker.transform);
                    m_skill.m_attacker.setChildEffPos(ref go, 1, Vector3.zero);
                    go.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                }
                else
                {
                    m_skill.m_attacker.setChildEffPos(ref go, 2, m_skill.m_attacker.transform.position);
                    go.transform.rotation = m_skill.m_attacker.transform.rotation;
                }
            }
            m_effObjs.Add(go);
        }

	}
    /// <summary>
    /// Gives every NcAttachPrefab the attacker's atk_speed as speed and divides its delay by it,
    /// e.g. atk_speed 2 halves a 0.6 s delay to 0.3 s.
    /// </summary>
    void changePlayerNormalSkillSpeed(GameObject eff)
    {
        var prefabList = eff.GetComponentsInChildren<NcAttachPrefab>();
        foreach (var ap in prefabList)
        {
            ap.m_fPrefabSpeed = m_skill.m_attacker.getAttrValue("atk_speed");
            ap.m_fDelayTime /= m_skill.m_attacker.getAttrValue("atk_speed");
        }
    }

	public override void OnRelease()
	{

		base.OnRelease();
        if (m_effectObj)
        {
            GameObject.Destroy(m_effectObj);
            m_effectObj = null;
        }
        foreach(var obj in m_effObjs)
        {
            GameObject.Destroy(obj);
        }
        m_effObjs.Clear();
	}

    public override void Interrupt()
    {
        base.Interrupt();
        m_curTime = 0f;
		if(m_effectObj)
            OnRelease();
		m_finish = true;
    }

    /// <summary>
    /// Receives the main effect asset. bCanUpdate is set before any early return, and a null asset
    /// finishes the action. All existing main and secondary objects are destroyed before the new
    /// instance is made.
    /// </summary>
    private void LoadCallBack(string assetName, UnityEngine.Object obj)
    {
        bCanUpdate = true;
        if (obj == null)
        {
            m_finish = true;
            return;
        }
        if (m_effectObj)
        {
            GameObject.Destroy(m_effectObj);
            m_effectObj = null;
        }
        foreach (var obj2 in m_effObjs)
        {
            GameObject.Destroy(obj2);
        }
        m_effObjs.Clear();
        var atkActor = m_skill.m_attacker;
        if (null == atkActor)
        {
            return;
        }
        m_effectObj = GameObject.Instantiate(obj) as GameObject;
        if (m_effectObj == null)
        {
            Interrupt();
            return;
        }
        LevelBattle.getInstance().checkSkillEffect(m_effectObj, atkActor, m_skill.m_skillID);
        m_duration = m_effectTime;
        // With a point the effect is parented to it or to the attacker's root and sped up; without
        // one it goes through setChildEffPos with the attacker's position and is parented and sped
        // up only when bAttackRole is set.
        if (!string.IsNullOrEmpty(m_effectPoint) && m_effectPoint != null)
        {
            if (null == m_skill.m_attacker)
            {
                return;
            }
            var mainPoint = m_skill.m_attacker.transform.FindChild(m_effectPoint);
            m_effectObj.transform.parent = mainPoint != null ? mainPoint : m_skill.m_attacker.transform;
            m_effectObj.transform.localPosition = Vector3.zero;
            m_effectObj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            changeSpeed();
        }
        else
        {
            m_skill.m_attacker.setChildEffPos(ref m_effectObj, 2, atkActor.transform.position);
            m_effectObj.transform.rotation = atkActor.transform.rotation;
            if (bAttackRole)
            {
                m_effectObj.transform.parent = atkActor.transform;
                m_skill.m_attacker.setChildEffPos(ref m_effectObj, 1, Vector3.zero);
                m_effectObj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                changeSpeed();
            }
        }
        var scale = m_skill.m_attacker.transform.localScale.x;
        // The attacker's x scale multiplies the transform scale only when it differs from 1.
        if(scale != 1.0f)
        {
            m_effectObj.transform.localScale = m_effectObj.transform.localScale * scale;
        }
        // Unlike PVXSkillEffect, this applies to normal skills of any actor type.
        if (m_skill.m_bNormalSkill)
        {
            changePlayerNormalSkillSpeed(m_effectObj);
        }
    }
    void changeSpeed()
    {
        LevelBattle.getInstance().chnageEffectSpeed(m_effectObj, m_skill.m_attacker.getAttrValue("atk_speed"));
    }
	
	/// <summary>
	/// Counts deltaTime only after the main effect's callback; with m_effectTime 1.2 the action
	/// finishes on the first update at or past 1.2 s, and a zero time finishes on the first update.
	/// </summary>
	public override void OnUpdate(float deltaTime)
	{
		if(!bCanUpdate)
			return;
		m_curTime += deltaTime;
		if(m_curTime >= m_duration)
		{
			m_finish = true;
		}
	}

}
