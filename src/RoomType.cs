// MapMaker casts a RoomType to the DoorType of the same name, so both enums number these names alike.
public enum RoomType
{
    BoosRoom = 1, BoxRoom, ChallengeRoom, FeteRoom, HideRoom, NormalRoom, ReadyRoom
}
