// Slot of an avatar part; src names no member.
public enum AvatarPartsType
{
}
