// Order of ActorTypeWrap.cs (ToLua emits members in declaration order); Hero and Unit, used in src but absent from the wrap, come last.
public enum ActorType
{
    Player, Normal_Monster, Elite_Monster, Boss, NormalDestroy, SkillDestroy, Trap, Box, SoulBind, DemonPlatform,
    ItemTraderNpc, DeliveryPlatform, CrystalTower, Pet, Pvp, Fly_Chest_Monster, Small_Chest_Monster, Mid_Chest_Monster,
    Big_Chest_Monster, Guild_Boss, Hero, Unit
}
