/*
 * Handles an actor's death. Starting it clears skills and target and informs Lua, then schedules
 * removal for traps and other non-player actors, while Player and Pvp actors stay in place.
 * playAnim plays the death animation that fits the actor type. For a player in one Lua-reported
 * state, it also shows extra UI and a death effect.
 */
using System;
using UnityEngine;


public class ActionDead : ActionBase
{
    private GameObject _dieEffect;

    public ActionDead(Actor actor, ActionType eActionType, params object[] param) : base(actor, eActionType, param)
    {
    }

    public override void doStart(params object[] param)
    {
        base.doStart(param);

        m_masterActor.cleanSkill();
        m_masterActor.SetTarget(null);
        LuaFramework.Util.CallMethod("Battle", "actionDeadCallLua", m_masterActor);

        if (m_masterActor.m_actorType == ActorType.Trap)
        {
            // Traps leave the monster list at once, and their object is destroyed 2 seconds later.
            LevelBattle.getInstance().removeMonsterList(m_masterActor.GetComponent<Actor>());
            GameObject.Destroy(m_masterActor.gameObject,2);
        }
        else if ((m_masterActor.m_actorType != ActorType.Player) && (m_masterActor.m_actorType != ActorType.Pvp))
        {
            // Any other non-player actor clears the player controller's target, is hidden at once,
            // and is removed 2.5 seconds later.
            LevelBattle.getInstance().m_playerController.m_target = null;
            m_masterActor.gameObject.SetActive(false);
            BRABEDEX.TimerManager.self.AddOneTimer(2.5f, (object[] args) => 
            {
                // Unity's bool test is false once the object has been destroyed elsewhere, so the
                // delayed cleanup only touches a live object.
                if (m_masterActor)
                {
                    LevelBattle.getInstance().removeMonsterList(m_masterActor.GetComponent<Actor>());
                    GameObject.Destroy(m_masterActor.gameObject);
                }
            });

        }
    }

    public override void playAnim()
    {
        base.playAnim();
        if ((m_masterActor.m_actorType == ActorType.Player) || (m_masterActor.m_actorType == ActorType.Pvp))
        {
            // Layer -1 with normalized time 0 restarts the die state from its beginning.
            m_masterActor.m_animator.Play("die", -1, 0.0f);
            if (m_masterActor.m_actorType == ActorType.Player)
            {
                // The die UI and effect are shown only when the Lua value GameMain.playerPosition
                // equals 4.
                if (LuaData.getInstance().TryInt("GameMain", "playerPosition") == 4)
                {
                    //显示queding
                    LuaFramework.Util.CallMethod("Battle", "ShowDieItems");
                    //播放动画
                    AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
                    loader.LoadAssetSub("Arts/FX/Prefab/skillhuman01/Tx_siwang", delegate(string assetName, UnityEngine.Object obj)
                    {
                        // The effect is spawned at the actor's position when loading completes,
                        // and its DestroySelfDelayTime component is given a 4-second delay.
                        GameObject dust = GameObject.Instantiate(obj) as GameObject;
                        dust.transform.position = new Vector3(m_masterActor.transform.position.x, m_masterActor.transform.position.y, m_masterActor.transform.position.z);
                        DestroySelfDelayTime destroyComponent = dust.AddComponent<DestroySelfDelayTime>();
                        destroyComponent.delayTime = 4.0f;
                    });
                }
            }
        }
        else if(m_masterActor.m_actorType == ActorType.Trap)
        {
            // Traps use the legacy Animation component and play die only if that clip exists.
            var ani = m_masterActor.GetComponent<Animation>();
            if(ani && ani.GetClip("die"))
                ani.Play("die");
        }

    }

    public override void doEnd()
    {
        base.doEnd();
    }

    public override void doUpdate(float tk)
    {
        base.doUpdate(tk);
    }
}
