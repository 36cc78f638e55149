/*
 * Specialises PVXActor for hittable objects: the hit count from the entity config becomes its hp,
 * every hit on anything other than a ProtectCrystalTower counts as exactly 1 damage, and dying
 * turns off its capsule collider.
 */
using UnityEngine;
using LuaInterface;
using LuaFramework;

public class PVXEntity : PVXActor
{
    int _maxBeHitCount = 0;
    int _deathType = 0;
    bool _bCanBeHit = false;

    public void initParams()
    {
        LuaTable jsonObject = Util.CallMethod("TableData", "getEntityConfig", this, m_monsterId)[0] as LuaTable;
        if (jsonObject != null)
        {
            _maxBeHitCount = int.Parse(jsonObject.GetStringField("objects_hit"));
            _deathType = int.Parse(jsonObject.GetStringField("death_type"));
            _bCanBeHit = int.Parse(jsonObject.GetStringField("destroy_type")) == 1;

            m_attr.hp = _maxBeHitCount;
        }

        base.initParams();
    }

    /// <summary>
    /// Calls loadBloodPrefab directly in place of the base implementation.
    /// </summary>
    public override void initBloodPrefab()
    {
        loadBloodPrefab();
    }

    public override void OnDamage(PVXActor atk, int damageType, bool bCrit, bool isBlock,int damage, int curHp, int curMp)
    {
        // 防御塔类型，只受到1点伤害(血量改为可配置)
        if (m_actorType != PVXActorType.ProtectCrystalTower)
        {
            damage = 1;
        }

        base.OnDamage(atk, damageType, bCrit, isBlock, damage, curHp, curMp);
    }

    public override void onDead(bool bSuicide)
    {
        // With the collider off, the dead entity drops out of PVXInput's click raycast and overlap
        // searches.
        CapsuleCollider capsuleCollider = gameObject.GetComponent<CapsuleCollider>();
        if (capsuleCollider != null)
        {
            capsuleCollider.enabled = false;
        }

        base.onDead(bSuicide);
    }
}
