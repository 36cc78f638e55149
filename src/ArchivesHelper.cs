using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

// Saves a dungeon's archive as JSON files, one per archive type, in the Archives folder of the user's data
// folder: the whole DungeonArchives and, on their own, its player and map parts.
public static class ArchivesHelper
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    private static string Folder
    {
        get { return Path.Combine(Application.persistentDataPath, "Archives"); }
    }

    private static string FileOf(Type t)
    {
        return Path.Combine(Folder, t.Name + ".json");
    }

    public static bool IsDirectoryExists()
    {
        return Directory.Exists(Folder);
    }

    public static void DelDirectory()
    {
        if (Directory.Exists(Folder))
        {
            Directory.Delete(Folder, true);
        }
    }

    public static void setData(DungeonArchives data)
    {
        Directory.CreateDirectory(Folder);
        foreach (object part in new object[] { data, data.playerData, data.mapData })
        {
            if (part != null)
            {
                File.WriteAllText(FileOf(part.GetType()), JsonSerializer.Serialize(part, part.GetType(), options));
            }
        }
    }

    // The saved archive of type t, or null if none is saved.
    public static object getData(Type t)
    {
        string file = FileOf(t);
        return File.Exists(file) ? JsonSerializer.Deserialize(File.ReadAllText(file), t, options) : null;
    }
}
