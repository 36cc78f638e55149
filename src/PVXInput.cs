/*
 * Turns the local player's taps and skill buttons into actions for LevelBattle's master actor. A
 * left click that is not over UI is raycast against the walkable, Monster, Entity and Pvp layers:
 * ground hits become moves, and enemy hits become pursuit or a retargeted attack. When
 * LevelBattle's PVX_BATTLE_LUA flag is set, most entry points forward straight to PVXBattleModel
 * in Lua; otherwise they drive the actor's actions in C#. PlaySkill works out a target position
 * for each skill id before asking Lua to use the skill. Awake must run first because it sets the
 * static instance, the layer mask and the near-attack range.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using LuaFramework;

public class PVXInput : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last PVXInput to wake replaces any earlier one.
    /// </summary>
    public static PVXInput _instance;
    /// <summary>
    /// Filled asynchronously after Awake, so ShowEffect skips the click effect until the asset
    /// arrives.
    /// </summary>
    public GameObject m_prefabEffect;

    private LayerMask m_layerMask;
    /// <summary>
    /// Read once in Awake from Lua; it is the search radius for CheckNearHasTarget and
    /// DoAttackNearlyTarget.
    /// </summary>
    float playerAtkNearMonsterRange;

    /// <summary>
    /// Logs an error but still returns null when no instance has woken yet.
    /// </summary>
    public static PVXInput getInstance()
    {
        if (_instance == null)
        {
            Debug.LogError("error");
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;

        // Each layer contributes one bit, so the raycast in DoLateUpdate only hits colliders on
        // these four layers.
        m_layerMask = 1 << LayerMask.NameToLayer("walkable") | 1 << LayerMask.NameToLayer("Monster")
            | 1 << LayerMask.NameToLayer("Entity") | 1 << LayerMask.NameToLayer("Pvp");

        AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
        loader.LoadAssetSub("Arts/FX/Prefab/battle/Efx_Click_Green", (assetName, obj) =>
        {
            m_prefabEffect = obj as GameObject;
        });

        // Lua's return value is converted to a string and parsed, so a non-numeric result throws
        // here.
        playerAtkNearMonsterRange = float.Parse(Util.CallMethod("Battle", "getPlayerAtkNearMonsterRange")[0].ToString());  
    }

    bool IsClickUI()
    {
        return UICamera.isOverUI;
    }

    void LateUpdate()
    {
        // Only the frame in which the left button goes down counts, so holding it does not repeat,
        // and clicks over UI are ignored.
        if (Input.GetMouseButtonDown(0) && !IsClickUI())
        {
            DoLateUpdate(false);
        }
    }

    /// <summary>
    /// Makes the clicked object the player's target; if the player is mid-attack, that attack is
    /// pointed at the target's current position, otherwise the player switches to Pursuit of it.
    /// </summary>
    void moveToTarget(GameObject target)
    {
        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        player.setTarget(target);

        // 是否能追踪，不然就向玩家寻路过去
        if (player.getCurStatusType() == PVXActionType.Attack)
        {
            ((PVXActionAttack)player.m_curAction).setDestination(target.transform.position, false); 
        }
        else
        {
            player.transSelfAction(PVXActionType.Pursuit, new object[1] { target });
        }
    }

    //执行点击或者长按事件一帧
    public bool DoLateUpdate(bool isShowEffect)
    {
        // True only when the C# path hit a PVXActor; the Lua path and ground hits return false.
        bool hitActor = false;

        // 发射一条射线到屏幕盘鼠标位置
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Rays reach 100 units and a miss does nothing; a plain click on walkable ground calls
        // DoMove with the click effect shown.
        if (Physics.Raycast(ray, out hit, 100, m_layerMask))
        {
            // 要求是其他角色对象，触发追逐,不是的话直接执行移动逻辑
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("walkable") && !isShowEffect)
            {
                // 如果长按屏幕时，不点击到了怪物等，尝试普攻该怪物，则不会显示图标标识
                DoMove(hit.point, true);
            }
            else
            {
                // Reached for non-ground hits, and for ground hits when isShowEffect is true; in
                // the second case the C# path finds no PVXActor and does nothing.
                if (LevelBattle.getInstance().PVX_BATTLE_LUA)
                {
                    Util.CallMethod("PVXBattleModel", "doClickObject", hit.collider.gameObject);
                    return hitActor;
                }

                // 判断获取角色信息，处理
                // 这里将点击到的作为目标归类 ，PVXActor进行操作
                PVXActor actor = hit.collider.gameObject.GetComponent<PVXActor>();
                if(actor)
                {
                    hitActor = true;
                    PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
                    // Dead, non-pursuable or same-team actors are treated like ground, and the
                    // player moves to the hit point.
                    if (actor.m_death || !actor.canBePursuit() || player.team_id == actor.team_id)
                    {
                       DoMove(hit.point, isShowEffect);
                    }
                    else
                    {
                        // 判断目标类型，对敌人进行追杀移动
                        moveToTarget(hit.collider.gameObject);
                    }
                }
            }
        }

        return hitActor;
    }

    /// <summary>
    /// isShowEffect chooses between a click move (Move, effect shown, target cleared) and a
    /// joystick-style MoveJoy without the effect.
    /// </summary>
    public void DoMove(Vector3 point, bool isShowEffect)
    {
        if (LevelBattle.getInstance().PVX_BATTLE_LUA)
        {
            if (isShowEffect)
            {
                ShowEffect(point);
                Util.CallMethod("PVXBattleModel", "playerMoveAction", (int)PVXActionType.Move, point);
            }
            else
            {
                Util.CallMethod("PVXBattleModel", "playerMoveAction", (int)PVXActionType.MoveJoy, point);
            }
            
            return;
        }

        if (isShowEffect)
        {
            ShowEffect(point);
        }

        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        // 是否能追踪，不然就向玩家寻路过去
        if (!isShowEffect)
        {
            // During an attack whose action is not a normal skill, MoveJoy input redirects that
            // attack's destination with the true flag instead of cancelling it; any other state
            // switches to MoveJoy.
            if (player.getCurStatusType() == PVXActionType.Attack && !((PVXActionAttack)player.m_curAction).m_bNormalSkill)
            {
                ((PVXActionAttack)player.m_curAction).setDestination(point,true);
            }
            else
            {
                player.transSelfAction(PVXActionType.MoveJoy, new object[3] { point.x, point.y, point.z });
            }
        }
        else
        {
            // A click move checks m_curSkill rather than the action: a non-normal current skill
            // keeps the attack and only redirects it with the false flag, while a normal or
            // missing skill is interrupted by Move.
            if (player.getCurStatusType() == PVXActionType.Attack)
            {
                if(player.m_curSkill != null && !player.m_curSkill.m_bNormalSkill)
                {
                    ((PVXActionAttack)player.m_curAction).setDestination(point, false);
                }
                else
                {
                    player.transSelfAction(PVXActionType.Move, new object[3] { point.x, point.y, point.z });
                }
            }
            else
            {
                player.transSelfAction(PVXActionType.Move, new object[3] { point.x, point.y, point.z });
            }

            // A click move always drops the current target, whichever branch ran.
            player.setTarget(null);
        }
    }

    /// <summary>
    /// Only a MoveJoy in progress is stopped, so ending a drag does not interrupt an attack or a
    /// pursuit.
    /// </summary>
    public void onDragEnd()
    {
        if (LevelBattle.getInstance().PVX_BATTLE_LUA)
        {
            Util.CallMethod("PVXBattleModel", "playerIdleAction");
            return;
        }

        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        if (player.getCurStatusType() == PVXActionType.MoveJoy)
        {
            player.transSelfAction(PVXActionType.Idle, new object[]{});
        }
    }

    /// <summary>
    /// canAttack returns 0 when the skill can be used. Code 7 triggers an automatic target search,
    /// 10 is ignored silently, any other code of 4 or more is shown through Lua, and codes 1 to 3
    /// or negative do nothing here.
    /// </summary>
    public void PlaySkill(int skillId)
    {
        if (LevelBattle.getInstance().PVX_BATTLE_LUA)
        {
            Util.CallMethod("PVXBattleModel", "playerUseSkill", skillId);
            return;
        }

        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        int checkErrorCode = player.canAttack(skillId);
        if (checkErrorCode == 0)
        {
            // Lua receives "0" as the target id when the player has no target.
            string targetID = "0";
            if(player.m_target)
            {
                targetID = player.m_target.GetComponent<PVXActor>().m_uniqueId;
            }

            // 分别传不同技能释放的参数，创建角色的时候已经,在综合publicfunc中处理逻辑
            if (skillId == 1020 || skillId == 10201)
            {
                // 自己位置一定距离的算一个点，攻击他
                Vector3 attackPos = getColwnPos();
                // Skills 1020/10201 send the point ahead of the player chosen by getColwnPos,
                // which is computed from the player's local position.
                Util.CallMethod("PVXBattleModel", "playerUseSkill", skillId, targetID, attackPos);
            }
            else if (skillId == 1021 || skillId == 10211)
            {
                // Skills 1021/10211 move the player behind the current target and send that spot;
                // the world point is first turned into room-local coordinates when the player has
                // a room transform, because it is assigned to localPosition.
                Vector3 attackPos = getYanYangJiPos(player.m_target);
                // 换算成属于角色prefab下的坐标
                Transform go = player.getCurRoomTransform();
                if(go)
                {
                    // InverseTransformPoint applies the room's position, rotation and scale.
                    attackPos = go.InverseTransformPoint(attackPos);
                }
                player.transform.localPosition = attackPos;

                Util.CallMethod("PVXBattleModel", "playerUseSkill", skillId, targetID, attackPos);
            }
            else if (skillId == 1022 || skillId == 10221)
            {
                // Skills 1022/10221 send a random free spot near the player, converted the same
                // way, but the player is not moved here.
                Vector3 attackPos = getPlayerPos();
                // 换算成属于角色prefab下的坐标
                Transform go = player.getCurRoomTransform();
                if (go)
                {
                    attackPos = go.InverseTransformPoint(attackPos);
                }
                Util.CallMethod("PVXBattleModel", "playerUseSkill", skillId, targetID, attackPos);
            }
            else if (skillId == 1030 || skillId == 10301)
            {
            }
            else
            {
                // 以吃技能时角色所在位置为攻击范围中心点
                Util.CallMethod("PVXBattleModel", "playerUseSkill", skillId, targetID, player.transform.localPosition);
            }

            // Skills 1030/10301 skip the Lua call but, like every other skill reaching this point,
            // still switch the player into Attack.
            player.transSelfAction(PVXActionType.Attack, skillId);
        }
        else if (checkErrorCode >= 4)
        {
            if (checkErrorCode == 7)
            {
                // 直接通过技能配置的攻击范围获取，不要anchor
                PVXActor target = getPlayerTarget(skillId);
                if (target)
                {
                    player.setTarget(target.gameObject);

                    if (skillId == 1021 || skillId == 10211)
                    {
                        Vector3 attackPos = getYanYangJiPos(player.m_target);
                        // 换算成属于角色prefab下的坐标
                        Transform go = player.getCurRoomTransform();
                        if (go)
                        {
                            attackPos = go.InverseTransformPoint(attackPos);
                        }
                        player.transform.localPosition = attackPos;

                        Util.CallMethod("PVXBattleModel", "playerUseSkill", skillId, target.m_uniqueId, attackPos);
                    }
                    else
                    {
                        Util.CallMethod("PVXBattleModel", "playerUseSkill", skillId, target.m_uniqueId, player.transform.localPosition);
                    }

                    player.transSelfAction(PVXActionType.Attack, skillId);
                }
                else
                {
                    Util.CallMethod("PVXBattleModel", "showErrorMsg", checkErrorCode);
                }
            }
            else if (checkErrorCode == 10)
            {
                // do nothing
            }
            else
            {
                Util.CallMethod("PVXBattleModel", "showErrorMsg", checkErrorCode);
            }
        }
    }

    //瞬移点
    Vector3 getColwnPos()
    {
        // Tries points 4, 3, 2, 1 and 0 units ahead along the player's facing and keeps the
        // farthest one that canMove accepts; 0 is the player's own spot. Example: if 4 and 3 are
        // blocked and 2 is free, the result is 2 units ahead. Only if all five fail does it fall
        // back, unchecked, to 1.5 units ahead.
        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        Vector3 result = (player.transform.forward.normalized * 1.5f + player.transform.localPosition);
        for (int i = 4; i >= 0; i--)
        {
            Vector3 toPos = (player.transform.forward.normalized * i + player.transform.localPosition);
            if (LevelBattle.getInstance().canMove(toPos))
            {
                result = toPos;
                break;
            }
        }

        return result;
    }

    // 烟羊集瞬移点
    Vector3 getYanYangJiPos(GameObject target)
    {
        // transform.forward has length 1, so this is one unit behind the target; if that spot is
        // not movable, the spot one unit in front is used without checking it.
        Vector3 result = (target.transform.position - target.transform.forward);
        if (!LevelBattle.getInstance().canMove(result))
        {
            result = (target.transform.position + target.transform.forward);
        }

        return result;
    }

    // 冻冻瞬移点
    Vector3 getPlayerPos()
    {
        // 周围到30次随机还不到的话，随机点为自身，因为有障碍点出不去
        Vector3 result = randPos();
        // The first candidate and up to 30 retries are checked; on the 31st retry the loop gives
        // up and returns the player's world position.
        int trait = 0;
        while (!LevelBattle.getInstance().canMove(result))
        {
            result = randPos();
            trait++;
            if (trait > 30)
            {
                PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
                result = player.transform.position;
                break;
            }
        }
        return result;
    }
    Vector3 randPos()
    {
        // Builds a point 1.2 units from the player in the XZ plane at a random angle, keeping the
        // player's height.
        float tempdis = 1.2f;
        float tempangle = Random.Range(0, 360);
        Vector3 oldpos = LevelBattle.getInstance().m_pvxMasterActor.transform.position;
        float rrx = oldpos.x + tempdis * Mathf.Cos(tempangle);
        float rry = oldpos.z + tempdis * Mathf.Sin(tempangle);
        Vector3 temp = new Vector3(rrx, oldpos.y, rry);
        return temp;
    }

    // 返回最近的一个非自己 非npc 的玩家
    PVXActor getPlayerTarget(int skillId)
    {
        // 打击范围
        float range = 5f;

        // Collects colliders within 5 units, keeps living non-pet actors from another camp, and
        // returns the nearest one. An actor exactly 5 away is never chosen because the comparison
        // is strict, and null means no actor qualified.
        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        Collider[] list = Physics.OverlapSphere(player.transform.position, range);
        List<PVXActor> pvxactors = new List<PVXActor>();
        foreach (Collider t in list)
        {
            PVXActor p = t.gameObject.GetComponent<PVXActor>();

            if (p && !p.m_death && p.m_actorType != PVXActorType.Pet && player.m_actorCamp != p.m_actorCamp)
            {
                pvxactors.Add(p);
            }
        }

        float minrange = range;
        PVXActor target = null;
        foreach (PVXActor pvxactor in pvxactors)
        {
            float temp = Vector3.Distance(pvxactor.transform.position, player.transform.position);
            if (minrange > temp)
            {
                minrange = temp;
                target = pvxactor;
            }
        }

        return target;
    }

    public void ShowEffect(Vector3 pos)
    {
        // 播放点击特效，自动销毁
        if (m_prefabEffect != null)
        {
            // Spawned at the given point with no rotation; the added DestroySelfDelayTime is given
            // a delay of 0.6.
            GameObject explosion = GameObject.Instantiate(m_prefabEffect, pos, Quaternion.identity) as GameObject;
            DestroySelfDelayTime d = explosion.AddComponent<DestroySelfDelayTime>();
            d.delayTime = 0.6f;
        }
    }

    // 判断
    public bool CheckNearHasTarget()
    {
        // Returns true on the first living, non-trap actor of another team within
        // playerAtkNearMonsterRange; the team check also excludes the master actor itself, and
        // destroyed entries compare equal to null and are skipped before their transform is read.
        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        float distance = playerAtkNearMonsterRange;
        var pvxactors = LevelBattle.getInstance().getPvxActors();
        foreach (PVXActor pvxactor in pvxactors.Values)
        {
            if (pvxactor == null)
            {
                continue;
            }

            float tempdis = Vector3.Distance(player.transform.position, pvxactor.transform.position);

            if (pvxactor && !pvxactor.m_death && !pvxactor.isTrap()
               && tempdis <= distance && pvxactor.team_id != player.team_id)
                return true;
        }

        return false;
    }

    public void DoAttackNearlyTarget()
    {
        if (LevelBattle.getInstance().PVX_BATTLE_LUA)
        {
            Util.CallMethod("PVXBattleModel", "DoAttackNearlyTarget");
            return;
        }

        // Each match lowers distance to its own value, so the loop ends with the nearest actor;
        // because the test is <=, a later actor at exactly the same distance replaces an earlier
        // one. Example: with a range of 6 and enemies at 4 and 2 units, the one at 2 is attacked.
        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        GameObject attackTarget = null;
        float distance = playerAtkNearMonsterRange;
        var pvxactors = LevelBattle.getInstance().getPvxActors();
        foreach (PVXActor pvxactor in pvxactors.Values)
        {
            if(pvxactor == null)
            {
                continue;
            }

            float tempdis = Vector3.Distance(player.transform.position, pvxactor.transform.position);

            if (pvxactor && !pvxactor.m_death && !pvxactor.isTrap() 
                && tempdis <= distance && pvxactor.team_id != player.team_id)
            {
                distance = tempdis;
                attackTarget = pvxactor.gameObject;
            }
        }

        if(attackTarget)
        {
            doAttackTarget(attackTarget);
        }
    }

    void doAttackTarget(GameObject target)
    {
        // Same steps as moveToTarget, here reached from DoAttackNearlyTarget.
        PVXActor player = LevelBattle.getInstance().m_pvxMasterActor;
        player.setTarget(target);

        // 是否能追踪，不然就向玩家寻路过去
        if (player.getCurStatusType() == PVXActionType.Attack)
        {
            ((PVXActionAttack)player.m_curAction).setDestination(target.transform.position, false); 
        }
        else
        {
            player.transSelfAction(PVXActionType.Pursuit, new object[1] { target });
        }
    }
}
