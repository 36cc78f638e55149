using System;

// A join of a RoomNode, as the map editor lists it; nothing reads its contents.
[Serializable]
public class RoomNodeJoin
{
}
