// Cooldown of one PvP skill, in seconds. A struct: PVXActor writes each changed entry back
// through the list indexer.
public struct SkillData
{
    public int skillId;
    public float cd;
    public float maxCd;
}
