using System.Collections.Generic;

//UnityEngine.JsonUtility could not according to dynamic object serialize and deserialize
//takes sample: List<MonsterArchives> or MonsterArchives monsterArchivesArray[]
//do not support List<GameObject>  now so I translate List<GameObject> to List<MonsterArchives>
//use JsonUtility to serialize MonosterArchive
[System.Serializable]
public class DungeonArchives
{
    public int storey;
    public PlayerArchives playerData;
    public MapArchives mapData;
    /// <summary>
    /// These lists start empty, so an archive with no monsters or items still has lists rather than
    /// null.
    /// </summary>
    public List<MonsterArchives> listMonsterData = new List<MonsterArchives>();
    public List<ItemArchives> listItemData = new List<ItemArchives>();
    public List<string> test = new List<string>();
}

/// <summary>
/// JsonUtility writes only [Serializable] classes and their public fields, so every archive type
/// follows that shape.
/// </summary>
[System.Serializable]
public class PlayerArchives
{
    public int exp;
    public int coin;
    public int level;
    public int hp;
    public int mp;
    public float posX;
    public float posY;
    public float posZ;
}

[System.Serializable]
public class MapArchives
{
    public List<string> mapName = new List<string>();
}

[System.Serializable]
public class MonsterArchives
{
    public int monsterId;
    public int hp;
    public float posX;
    public float posY;
    public float posZ;
}

[System.Serializable]
public class ItemArchives
{
    public int itemId;
}
