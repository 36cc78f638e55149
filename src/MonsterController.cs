/*
 * Runs a monster actor. Init picks an AI object from m_ai_type and records the spawn point.
 * SetTarget and updateAttackPoint claim a free attack slot around a player target, and doFallback
 * sends the monster home at full health. Slots are shared state: each PlayerController's
 * m_attackPointTarget array records which monster holds each offset, and a monster releases its
 * slot before taking a new target. AI type 9 uses a one-shot flag shared by FixedUpdate and
 * OnDeath, and types 4 and 2 have their own disappear sequences.
 */
using UnityEngine;
using Debugger;
using BehaviorTree;
using LuaFramework;

public class MonsterController : Actor
{
    public string m_monsterName;
    public Vector3 SpawnPosition;

    public int m_attackPointIndex = -1;

    public float m_lifeTimeExplode = 10f; //存活时间10秒

    float _curTime;
    public string m_aiParam;
    bool isCastLastSkill;
    public float percent = 0.5f;

    public override void Init()
    {
        m_actorCamp = ActorCamp.Monster;

        // Type 1 gets the normal AI only when the actor is not a trap. Any type not listed here
        // leaves m_baseAi as it was before base.Init runs.
        if (m_ai_type == 1 && m_actorType != ActorType.Trap)
        {
            m_baseAi = new BaseAINormal(this);
        }
        else if (m_ai_type == 2)
        {
            m_baseAi = new ChestMonsterAI(this);
        }
        else if (m_ai_type == 3)
        {
            m_baseAi = new WormAI(this);
        }
        else if (m_ai_type == 4)
        {
            m_baseAi = new BaseAINormal(this);
        }
        else if (m_ai_type == 7)
        {
            m_baseAi = new BaseAINormal(this);
        }
        else if (m_ai_type == 8)
        {
            m_baseAi = new BaseAINormal(this);
        }
        else if (m_ai_type == 9)
        {
            m_baseAi = new BaseAINormal(this);
        }
        else if (m_ai_type == 10)
        {
            m_baseAi = new GuildBossAI(this);
        }

        SpawnPosition = this.transform.position;
        base.Init();
    }

    /// <summary>
    /// For AI type 9, death does not run base.OnDeath. The first call casts the skill through Lua
    /// and plays the attack action. Once isCastLastSkill is set, whether here or by the low-health
    /// check in FixedUpdate, later calls do nothing.
    /// </summary>
    public override void OnDeath()
    {
        if (m_ai_type == 9)
        {
            if (!this.isCastLastSkill)
            {
                isCastLastSkill = true;
                Util.CallMethod("Battle", "createSkill", 2056, this);
                transSelfAction(ActionType.Attack, 2056);
            }
        }
        else
        {
            base.OnDeath();
            transSelfAction(ActionType.Dead);
        }
    }

    /// <summary>
    /// Registers this monster in the battle's monster list; onDisappear removes it again.
    /// </summary>
    public void SetMonsterId(int monsterId)
    {
        LevelBattle.getInstance().addMonster2List(this);
    }

    public override void InitAttr()
    {

    }

    /// <summary>
    /// Clearing the target first also frees any attack slot held on the old player. The detect
    /// sphere is then shrunk back to view distance after MonsterDetectArea widened it to pursuit
    /// distance.
    /// </summary>
    public void doFallback()
    {
        SetTarget(null);
        foreach (CSBuffBase bf in m_buffs)
        {
            bf.doEnd();
        }

        Util.CallMethod("Battle", "monsterDoFallCallLua", this);

        ResetToSpwanPosition();

        AddHpToMax();

        transSelfAction(ActionType.Idle, null);
        SphereCollider sphereCollider = transform.Find("detect").GetComponent<SphereCollider>();
        if (sphereCollider)
        {
            sphereCollider.radius = _view_distance;
        }
    }

    public override void SetTarget(GameObject target)
    {
        // While the monster is attracted, the target is simply cleared, without releasing the slot
        // or calling the base class.
        if (m_bAttract)
        {
            m_target = null;
        }
        else
        {
            if (target != null)
            {
                // When the Lua value playerPosition is 4, a player target in a different room is
                // refused and the current target stays unchanged.
                int playerPosition = LuaData.getInstance().TryInt("GameMain", "playerPosition");
                if (4 == playerPosition)
                {
                    PlayerController pc = target.GetComponent<PlayerController>();
                    if (pc != null && pc.m_roomId != m_roomId)
                    {
                        return;
                    }
                }
            }

            // The old slot must be freed before the base call replaces m_target, because after
            // that the old player can no longer be reached from here.
            if (m_target != null)
            {
                PlayerController model = m_target.GetComponent<PlayerController>();
                if (model != null)
                {
                    if (m_attackPointIndex != -1)
                    {
                        model.m_attackPointTarget[m_attackPointIndex] = null;
                        m_attackPointIndex = -1;
                    }
                }
            }
            
            base.SetTarget(target);

            updateAttackPoint();
        }
    }

    /// <summary>
    /// Picks the nearest free, walkable offset around the target player and claims it by storing
    /// this monster in the player's slot array. For example, with offsets at 3 m, 1.5 m (taken) and
    /// 2 m from the monster, the third slot is chosen at 2 m. Returns the world point from
    /// getAttackPoint.
    /// </summary>
    public Vector3 updateAttackPoint()
    {
        // Dropping the current slot first lets the monster reclaim it or move to a nearer one.
        if (m_target != null)
        {
            PlayerController model = m_target.GetComponent<PlayerController>();
            if (model != null)
            {
                if (m_attackPointIndex != -1)
                {
                    model.m_attackPointTarget[m_attackPointIndex] = null;
                    m_attackPointIndex = -1;
                }
            }
        }

        if (m_target != null)
        {
            PlayerController model = m_target.GetComponent<PlayerController>();
            if (model != null)
            {
                int targetIndex = -1;
                float minDistance = 0;
                // The first free slot sets minDistance, and a later slot wins only when it is
                // strictly closer, so ties keep the lower index.
                for (int i = 0; i < model.m_attackPoints.Length; i++)
                {
                    Vector3 attackPoint = model.m_attackPoints[i];
                    Vector3 point = model.transform.position + attackPoint;
                    if (model.m_attackPointTarget[i] == null &&
                        LevelBattle.getInstance().canMove(point))
                    {
                        if (targetIndex == -1)
                        {
                            targetIndex = i;
                            minDistance = Vector3.Magnitude(transform.position - point);
                        }
                        else
                        {
                            float distance = Vector3.Magnitude(transform.position - point);
                            if (distance < minDistance)
                            {
                                targetIndex = i;
                                minDistance = distance;
                            }
                        }
                    }
                }
                if (targetIndex != -1)
                {
                    m_attackPointIndex = targetIndex;
                    model.m_attackPointTarget[targetIndex] = this;
                }
            }
        }
        return getAttackPoint();
    }

    /// <summary>
    /// Returns the claimed slot's world position, the target's own position when no slot was free,
    /// or Vector3.zero when there is no target.
    /// </summary>
    public Vector3 getAttackPoint()
    {
        if (m_target != null)
        {
            PlayerController model = m_target.GetComponent<PlayerController>();
            if (m_attackPointIndex != -1)
            {
                return model.transform.position + model.m_attackPoints[m_attackPointIndex];
            }
            else
            {
                //没有可以攻击的位置，则盯着目标不走了
                return m_target.transform.position;
            }
        }
        return Vector3.zero;
    }

    public void ResetToSpwanPosition()
    {
        this.transform.position = SpawnPosition;
    }

    public override void FixedUpdate()
    {
        // Example: with percent 0.5 and upper_hp 1000, hp 499 triggers this once. It pauses the
        // monster's AI, sets it idle, and sets the battle's player idle with m_bBackCitying on.
        if (m_ai_type == 9)
        {
            if (getAttrValue("hp") < getAttrValue("upper_hp") * percent && !isCastLastSkill)
            {
                isCastLastSkill = true;
                Util.CallMethod("GuideManager", "onTipShow", "OnGuideBossCrazy");
                Util.CallMethod("GuideManager", "GetBoss", this);
                this.m_baseAi.m_bPause = true;
                transSelfAction(ActionType.Idle);
                LevelBattle.getInstance().m_playerController.m_bBackCitying = true;
                LevelBattle.getInstance().m_playerController.transSelfAction(ActionType.Idle);
            }
        }

        base.FixedUpdate();
    }

    /// <summary>
    /// Type 4 attacks with a skill id parsed from m_aiParam, which must hold an integer or
    /// int.Parse throws. It is hidden after 1.5 s and deleted 0.5 s after that. Type 2 hands the
    /// vanishing to its ChestMonsterAI. Both types stop taking hits.
    /// </summary>
    public void onDisappear()
    {
        LevelBattle.getInstance().removeMonsterList(this);

        if (m_ai_type == 4)
        {
            this._bCanBeHit = false;
            transSelfAction(ActionType.Attack, int.Parse(this.m_aiParam));
            this.m_baseAi.m_bPause = true;
            // Invoke finds methods by name, so renaming dismissGameObject or onDelete quietly
            // breaks this chain.
            Invoke("dismissGameObject", 1.5f);
        }
        else if (m_ai_type == 2)
        {
            this._bCanBeHit = false;
            ((ChestMonsterAI)(this.m_baseAi)).disappear();
        }
    }

    /// <summary>
    /// Marks the monster dead and runs the death handling, then destroys the blood object at once
    /// and the monster's GameObject 2 s later.
    /// </summary>
    void onDelete()
    {
        this.m_death = true;

        OnMonsterDeath();

        if (m_bloodPrefab)
        {
            Destroy(m_bloodPrefab);
        }

        Destroy(this.gameObject, 2f);
    }

    void dismissGameObject()
    {
        this.gameObject.SetActive(false);
        Invoke("onDelete", 0.5f);
    }

    public override void onSkillEnd(int skillId)
    {
        base.onSkillEnd(skillId);
    }

    /// <summary>
    /// The effect loads through the asset loader's callback, is parented to the monster at height
    /// m_high, and is removed by DelayDestroy after 1 s.
    /// </summary>
    public void showBeActiveEffByLeader()
    {
        AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
        assetLoader.LoadAssetSub("Arts/FX/Prefab/skillmonster01/buff_faxian", delegate(string assetName, Object obj)
        {
            GameObject effObj = Instantiate(obj) as GameObject;
            effObj.transform.parent = transform;
            effObj.transform.localPosition = new Vector3(0, m_high, 0);

            DelayDestroy delayDestroy = effObj.AddComponent<DelayDestroy>();
            delayDestroy.delayTime = 1f;
        });
    }
}
