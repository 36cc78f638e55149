/*
 * Forwards Unity's Start and Update to same-named functions in an assigned Lua table, skipping any
 * the table lacks.
 */
using UnityEngine;
using LuaInterface;

public class LuaComponent : MonoBehaviour
{
    LuaTable m_luaModule;

    public LuaComponent()
    {
    }

    public void SetLuaTable(LuaTable table)
    {
        m_luaModule = table;
    }

    /// <summary>
    /// SetLuaTable must run before this, since m_luaModule is null until then.
    /// </summary>
    void Start()
    {
        LuaFunction luaStart = m_luaModule.GetLuaFunction("Start");

        if (luaStart != null) luaStart.Call();
    }
    void Update()
    {
        LuaFunction luaStart = m_luaModule.GetLuaFunction("Update");

        if (luaStart != null) luaStart.Call();
    }
}
