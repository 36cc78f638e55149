// Same numbers as the same-named RoomType; MapMaker.LoadDoor loads the doors 1 to 8.
public enum DoorType
{
    BoosDoor = 1, BoxDoor, ChallengeDoor, FeteDoor, HideDoor, NormalDoor, ReadyDoor, BreakDoor
}
