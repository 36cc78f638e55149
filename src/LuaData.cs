/*
 * A lazily created single instance reads typed fields out of Lua tables, which are either looked
 * up by global name through the running LuaManager's state or passed in directly. The name-based
 * overloads fetch the table and delegate to the table-based ones. The float and int readers narrow
 * the double reader's result.
 */
using UnityEngine;
using LuaInterface;
using LuaFramework;



public class LuaData

{

    public static LuaData _instance = null;

    
    public LuaData()
    {
    }

    public static LuaData getInstance()
    {
        if (_instance == null)
        {
            _instance = new LuaData();
        }

        return _instance;
    }

    
     /// <summary>
     /// Read fresh on every access, so LuaManager.Instance and its state must exist before any
     /// name-based call.
     /// </summary>
     private LuaInterface.LuaState luaState
     {
        get { return LuaFramework.LuaManager.Instance.Lua; }
     }

    private LuaInterface.LuaTable GetLuaTable(string tableName)
    {
        return luaState.GetTable(tableName, true);
    }

    public LuaInterface.LuaTable TryLuaTable(string tableName, string field)
    {
        LuaInterface.LuaTable table = GetLuaTable(tableName);
        return TryLuaTable(table, field);
    }

    public string TryString(string tableName, string field)
    {
        LuaInterface.LuaTable table = GetLuaTable(tableName);
        return TryString(table, field);
    }

    public double TryDouble(string tableName, string field)
    {
        LuaInterface.LuaTable table = GetLuaTable(tableName);
        return TryDouble(table, field);
    }

    public float TryFloat(string tableName, string field)
    {
        double dResult = TryDouble(tableName, field);
        return (float)dResult;
    }

    public int TryInt(string tableName, string field)
    {
        double dResult = TryDouble(tableName, field);
        return (int)dResult;
    }


    public LuaInterface.LuaTable TryLuaTable(LuaInterface.LuaTable table, string field)
    {
        return (LuaInterface.LuaTable)table[field];
    }

    public string TryString(LuaInterface.LuaTable table, string field)
    {
        return (string)table[field];
    }

    /// <summary>
    /// Unboxes directly and nothing catches, so a missing field or a value that is not a boxed
    /// double throws.
    /// </summary>
    public double TryDouble(LuaInterface.LuaTable table, string field)
    {
        object obj = table[field];
        return (double)obj;
    }


    public float TryFloat(LuaInterface.LuaTable table, string field)
    {
        double dResult = TryDouble(table, field);
        return (float)dResult;
    }
    /// <summary>
    /// The cast truncates toward zero, so 3.7 gives 3 and -3.7 gives -3.
    /// </summary>
    public int TryInt(LuaInterface.LuaTable table, string field)
    {
        double dResult = TryDouble(table, field);
        return (int)dResult;
    }


}
