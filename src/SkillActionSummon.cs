/*
 * Skill action that asks Battle.callPet to summon a pet by id for a duration, then finishes on its
 * first update.
 */
using UnityEngine;

public class SkillActionSummon : SkillAction {
    public int _petId;
    public float _duration;

    public SkillActionSummon() {
    }

    public override void OnPlay() {
        base.OnPlay();
        LuaFramework.Util.CallMethod("Battle", "callPet", _petId, _duration, m_skill.m_attacker);
    }

    public override void Interrupt() {
        base.Interrupt();
        m_finish = true;
    }

    public override void OnUpdate(float deltaTime) {
        m_finish = true;
    }
}
