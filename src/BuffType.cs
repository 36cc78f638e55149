// Lua passes the buff type as an int to Actor.addBuff; SkillActionEffectSM adds its silence debuff with 13, so Silent
// is 13. The other numbers are not known; they follow in the order Actor.addBuff tests them.
public enum BuffType
{
    Vertigo = 12, Silent = 13, Immune, Damage, Absorb_Damage, Sign, Sheep
}
