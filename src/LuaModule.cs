/*
 * Only stores a Lua table handed in through SetLuaTable.
 */
using UnityEngine;
using LuaInterface;

public class LuaModule 
{
    LuaTable m_luaModule;

    public LuaModule()
    {
    }

    public void SetLuaTable(LuaTable table)
    {
        m_luaModule = table;
    }
}
