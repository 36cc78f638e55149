using System.Collections.Generic;
using BaseData;

// The game's C# data tables, by id. The game ships no map table for them, so a map has an empty row (all limits 0),
// made on first use and then kept.
public static class DataTable
{
    private static readonly Dictionary<int, MapInfo> mapInfos = new Dictionary<int, MapInfo>();

    public static MapInfo GetMapInfo(int mapID)
    {
        MapInfo row;
        if (!mapInfos.TryGetValue(mapID, out row))
        {
            row = new MapInfo();
            mapInfos[mapID] = row;
        }
        return row;
    }
}
