/*
 * Turns trigger contacts on a monster's detect sphere into aggro. The first enemy actor that
 * enters gives the monster a target and widens the sphere to pursuit distance. It also sets the
 * cooldown of each non-normal skill from a value returned by Lua. For a leader (AI type 8), it
 * pulls all living monsters in its room onto the same target. While the monster has no target,
 * OnTriggerStay asks Lua for one on each physics step. None of this runs in PVX battles.
 */
using UnityEngine;
using Debugger;
using LuaFramework;
using System.Collections.Generic;

public class MonsterDetectArea : MonoBehaviour
{
    public MonsterController m_controller;
    public bool drawGizmos;

    SphereCollider _sphereCollider;

    void Awake()
    {
        // Expects to sit on a child of the monster, and the monster must also have a child named
        // "detect" that holds the sphere collider.
        m_controller = transform.parent.GetComponent<MonsterController>();
        _sphereCollider = m_controller.transform.Find("detect").GetComponent<SphereCollider>();
    }

    void OnTriggerEnter(Collider c)
    {
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            return;
        }

        Actor actor = c.gameObject.GetComponent<Actor>();

        // Pets and actors of the same camp never trigger aggro. An active monster keeps its target;
        // one given a target by its leader is still activated here.
        if (actor && actor.m_actorType != ActorType.Pet && actor.m_actorCamp != m_controller.m_actorCamp
            && (m_controller.m_target == null || !m_controller.m_bFirstActive))
        {
            m_controller.SetTarget(c.gameObject);
            _sphereCollider.radius = m_controller._pursuit_distance;
            m_controller.m_bFirstActive = true;

            // The first Lua return value is converted through its string form, so it must read as
            // a float or float.Parse throws.
            float monsterCd = float.Parse(Util.CallMethod("Battle", "activeMonsterAndGetCd", m_controller.m_uniqueId)[0].ToString());

            // Only skills whose m_bNormalSkill is false get this cooldown.
            foreach(int k in m_controller.m_skill.Keys)
            {
                if (!m_controller.m_skill[k].m_bNormalSkill)
                {
                    m_controller.m_skill[k].m_cd = monsterCd;
                }
            }

            activeRoomMonster(c.gameObject);
        }
    }

    /// <summary>
    /// Every living actor in the room is retargeted, including the leader. Ordinary and elite
    /// followers that had no target show the activation effect first.
    /// </summary>
    void activeRoomMonster(GameObject c)
    {
        if (m_controller.m_ai_type == 8)
        {
            List<Actor> list = LevelBattle.getInstance().getMonsterList();
            foreach (Actor actor in list)
            {
                if (!actor.m_death && actor.m_roomId == m_controller.m_roomId)
                {
                    if (actor.m_actorType == ActorType.Elite_Monster || actor.m_actorType == ActorType.Normal_Monster)
                    {
                        if (actor.m_ai_type != 8 && actor.m_target == null)
                        {
                            ((MonsterController)actor).showBeActiveEffByLeader();
                        }
                    }
                    actor.SetTarget(c);
                }
            }
        }
    }

    void OnTriggerStay(Collider c)
    {
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            return;
        }

        // The search radius given to Lua is twice the view distance. A found target that is
        // inactive clears the target instead of setting it.
        if (m_controller.m_target == null)
        {
            GameObject target = Util.CallMethod("Battle", "joyAttackCallLua", m_controller._view_distance * 2, m_controller)[0] as GameObject;

            if (target)
            {
                Actor actor = target.GetComponent<Actor>();

                if (actor && actor.m_actorType != ActorType.Pet && actor.m_actorCamp != m_controller.m_actorCamp)
                {
                    if (target.activeSelf)
                    {
                        m_controller.SetTarget(target);
                        m_controller.m_bFirstActive = true;
                    }
                    else
                    {
                        m_controller.SetTarget(null);
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider c)
    {

    }

    [ExecuteInEditMode]
    void OnDrawGizmosSelected()
    {
        if (drawGizmos)
        {
            // Draws a translucent red sphere the size of the collider radius, only when drawGizmos
            // is set and the object is selected.
            Gizmos.color = new Color(1, 0, 0, 0.3F);
            Gizmos.DrawSphere(this.transform.position, GetComponent<SphereCollider>().radius);
        }
    }
}
