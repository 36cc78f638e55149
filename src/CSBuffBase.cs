using UnityEngine;

// A timed status effect on a dungeon actor (Actor.addBuff makes the subclass for its BuffType).
// The effect prefab "Arts/FX/Prefab/" + path hangs on the child named point (the actor itself
// when the point is empty, "nil" or missing). resetData sets the time left in seconds, again on
// each refresh; doUpdate reports true once it has run out.
public class CSBuffBase
{
    public int iBuffId;
    public BuffType eBuffType;
    public int m_iSkillId;

    protected Actor m_actor;
    protected float m_fTime;
    protected bool m_bEnd;
    private GameObject m_effObj;

    public CSBuffBase(Actor actor, int iBuffId, string path, string point)
    {
        m_actor = actor;
        this.iBuffId = iBuffId;
    }

    public virtual void doStart(string path, string point)
    {
        LevelBattle battle = LevelBattle.getInstance();
        if (string.IsNullOrEmpty(path) || path == "nil" || battle == null)
        {
            return;
        }
        battle.m_assetLoader.LoadAssetSub("Arts/FX/Prefab/" + path, (assetName, obj) =>
        {
            if (m_bEnd || m_actor == null)
            {
                return;
            }
            m_effObj = Object.Instantiate(obj) as GameObject;
            Transform parent = string.IsNullOrEmpty(point) || point == "nil" ? null : m_actor.transform.Find(point);
            m_effObj.transform.SetParent(parent ? parent : m_actor.transform);
            m_effObj.transform.localPosition = Vector3.zero;
            m_effObj.transform.localRotation = Quaternion.identity;
        });
    }

    public void resetData(float dur, BuffType type)
    {
        m_fTime = dur;
        eBuffType = type;
    }

    public virtual bool doUpdate(float deltaTime)
    {
        m_fTime -= deltaTime;
        return m_fTime <= 0;
    }

    // Safe to call twice (MonsterController.doFallback ends buffs it leaves in the list).
    public virtual void doEnd()
    {
        m_bEnd = true;
        if (m_effObj)
        {
            Object.Destroy(m_effObj);
        }
        m_effObj = null;
    }
}
