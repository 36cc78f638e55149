/*
 * Runs one buff on a PVXActor. doStart reads the buff's config through Lua, loads its effect
 * prefabs asynchronously and attaches them to the actor. doUpdate counts the remaining time down
 * each frame, and doEnd removes the icon and the effects. For the player's own actor the countdown
 * drives the Lua buff icon and cooldown display; for other actors it only decides when the effects
 * are destroyed. A load token shared by doStart, doEnd and the load callback stops a late asset
 * callback from attaching effects to a buff that has already ended or restarted.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using LuaFramework;

public class PVXBuff
{
    /// <summary>
    /// Remaining time in seconds; doStart and updateParam receive milliseconds and divide by 1000,
    /// so 2500 becomes 2.5.
    /// </summary>
    private float m_curTime;
    /// <summary>
    /// Parsed as given from duration_time with no unit conversion; it stays 0 when the field is
    /// absent, which turns off the self-player cooldown refresh in doUpdate.
    /// </summary>
    private float m_maxTime;
    /// <summary>
    /// Read from duration_type; the value 1 also turns off the cooldown refresh in doUpdate.
    /// </summary>
    private int m_durationType = 0;
    public int m_buffId;

    public PVXActor m_master;

    string m_buffPoint = null;      // Buff绑点
    string m_buffEffPath = null;    // Buff特效路径
    /// <summary>
    /// Instances created by showEffect; destroyed and cleared by doEnd, or by doUpdate when a
    /// non-self actor's time runs out.
    /// </summary>
    private List<GameObject> m_effObjs = new List<GameObject>();
    private int m_loadToken = 0;    // 每次开始/结束递增，过期的加载回调不再挂特效

    public PVXBuff()
    {
    }

    public virtual void doStart(PVXActor actor, int buffId, float curTime)
    {
        m_master = actor;
        m_buffId = buffId;
        m_curTime = curTime / 1000.0f;

        // 获取buff配置
        LuaTable jsonObject = Util.CallMethod("TableData", "getBuffById", 1, buffId)[0] as LuaTable;
        // Every config field is optional: a missing duration_type or duration_time keeps the
        // field's default, while a present but non-numeric value makes int.Parse or float.Parse
        // throw.
        if (jsonObject != null)
        {
            // buffeffect特效路径
            m_buffEffPath = jsonObject.GetStringField("buff_effect");
            // 特效缓动点
            m_buffPoint = jsonObject.GetStringField("effect_point");
            // buff持续时间
            string buffDurationTime = jsonObject.GetStringField("duration_time");
            string buffDurationType = jsonObject.GetStringField("duration_type");
            if (buffDurationType != null)
            {
                m_durationType = int.Parse(buffDurationType);
            }
            if (buffDurationTime != null)
            {
                m_maxTime = float.Parse(buffDurationTime);
            }
        }


        if (m_buffEffPath != null)
        {
            AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
            // buff_effect may list several effects separated by '|', and each is requested under
            // Arts/FX/Prefab/.
            string[] assetNames = m_buffEffPath.Split('|');
            foreach (string assetName in assetNames)
            {
                loader.LoadAsset("Arts/FX/Prefab/" + assetName);
            }
            // Example: the first doStart makes the token 1 and the callback captures it; if doEnd
            // runs before loading finishes it raises m_loadToken to 2, so the callback sees 1 != 2
            // and attaches nothing.
            int token = ++m_loadToken;
            AssetLoader.LoadAssetCallback dele = () =>
            {
                if (token == m_loadToken)
                {
                    showEffect();
                }
            };

            loader.RegisterCallBack(dele);
            loader.LoadingAsset();
        }

        // Only the player's own actor gets a buff icon, but the buff sound is requested for every
        // actor.
        if (m_master.m_bSelfPlayer)
        {
            Util.CallMethod("PVXBattleModel", "addBuffIcon", m_buffId);
        }

        Util.CallMethod("Battle", "PlayerBuffSound", m_buffId);
    }

    public void updateParam(float curTime)
    {
        // Replaces the remaining time, again converting milliseconds to seconds, without touching
        // the effects or m_maxTime.
        m_curTime = curTime / 1000.0f;
    }

    /// <summary>
    /// Pairs the i-th asset with the i-th attach point from effect_point. An asset with no matching
    /// point, or whose point is not found as a child of the master, is parented to the master's own
    /// transform. Example: effects "a|b" with points "Head" put a under Head and b under the master
    /// root. Each instance sits at its parent's origin with no rotation.
    /// </summary>
    private void showEffect()
    {
        AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
        string[] assetNames = m_buffEffPath.Split('|');

        string[] points = new string[0];
        if (m_buffPoint != null)
        {
            points = m_buffPoint.Split('|');
        }

        int pointIndex = 0;
        foreach (string assetName in assetNames)
        {
            GameObject geometry = GameObject.Instantiate(loader.GetAsset("Arts/FX/Prefab/" + assetName)) as GameObject;

            string point = null;
            if (points.Length > pointIndex)
            {
                point = points[pointIndex];
            }

            pointIndex++;

            if (point != null)
            {
                Transform trans = m_master.transform.FindChild(point);
                if (trans != null)
                {
                    geometry.transform.SetParent(trans);
                    geometry.transform.localPosition = Vector3.zero;
                    geometry.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    geometry.transform.SetParent(m_master.transform);
                    geometry.transform.localPosition = Vector3.zero;
                    geometry.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else
            {
                geometry.transform.SetParent(m_master.transform);
                geometry.transform.localPosition = Vector3.zero;
                geometry.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }

            changeEffScale(geometry);
            m_effObjs.Add(geometry);
        }
    }

    /// <summary>
    /// Multiplies particle start size, speed, rotation and gravity, plus the effect's own scale, by
    /// the master's x scale, so a master at scale 2 turns a start size of 0.5 into 1. Because it
    /// multiplies current values, it is applied once to each new instance.
    /// </summary>
    private void changeEffScale(GameObject eff)
    {
        float m_scale = m_master.transform.localScale.x;
        ParticleSystem[] pss = eff.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in pss)
        {
            p.startSize = m_scale * p.startSize;
            p.startSpeed = m_scale * p.startSpeed;
            p.startRotation = m_scale * p.startRotation;
            p.gravityModifier = m_scale * p.gravityModifier;
        }
        eff.transform.localScale = eff.transform.localScale * m_scale;
    }

    /// <summary>
    /// The self player's countdown runs only when m_durationType is not 1 and m_maxTime is nonzero,
    /// and it never removes effects; they stay until doEnd. For other actors the effects are
    /// destroyed once the time reaches zero, but the buff itself is not ended here.
    /// </summary>
    public virtual void doUpdate(float dt)
    {
        // 如果是本玩家显示，则需要刷新图标 
        if (m_master.m_bSelfPlayer) 
        {
            // 不是光显时间型buff（如加血），则需要刷新CD
            if (m_durationType != 1 && m_maxTime != 0)
            {
                m_curTime -= dt;
                // The remaining time may drop below zero and is passed on to Lua as it is.
                Util.CallMethod("PVXBattleModel", "refreshBuffCd", m_buffId, m_curTime, m_maxTime);
            }
        }
        else  // 不是自己 时间到了 则清除特效
        {
            m_curTime -= dt;
            if (m_curTime <= 0)
            {
                foreach (GameObject eff in m_effObjs)
                {
                    GameObject.Destroy(eff);
                }

                // Clearing the list means later frames, which still pass the time check, find
                // nothing left to destroy.
                m_effObjs.Clear();
            }
        }
    }

    public virtual void doEnd()
    {
        // Raising the token first invalidates any load callback still pending from doStart.
        m_loadToken++;
        if (m_master.m_bSelfPlayer)
        {
            Util.CallMethod("PVXBattleModel", "delBuffIcon", m_buffId);
        }

        foreach (GameObject eff in m_effObjs)
        {
            UnityEngine.Object.Destroy(eff);
        }

        m_effObjs.Clear();
    }
}
