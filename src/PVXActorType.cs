// Order of PVXActorTypeWrap.cs; RTCharacter, used in src but absent from the wrap, comes last.
public enum PVXActorType
{
    Player, NormalMonster, EliteMonster, Boss, Box, BoxSkill, Trap, Chest, SoulBind, Enchant, Businessman,
    TransferGate, CrystalTower, PropertyCrystal, DimondChest, ProtectCrystalTower, Pet, Drop, RTCharacter
}
