/*
 * Exposes SkillActionLua to Lua with a no-argument New and SetLuaTable, which hands a Lua table to
 * the C# object. The class table inherits from SkillAction's.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionLua: a skill step whose hooks are the functions of a Lua table.
/// </summary>
public class SkillActionLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionLua), typeof(SkillAction), null);
		L.RegFunction("SetLuaTable", new LuaCSFunction(SetLuaTable));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionLua));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionLua(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionLua obj = new SkillActionLua();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionLua.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLuaTable(IntPtr L)
	{
		try
		{
			// Exactly two stack slots, self and the table, so the call must be
			// action:SetLuaTable(t).
			ToLua.CheckArgsCount(L, 2);
			// CheckObject verifies that self's type is SkillActionLua and raises a Lua error for
			// any other object.
			SkillActionLua obj = (SkillActionLua)ToLua.CheckObject(L, 1, typeof(SkillActionLua));
			// Slot 2 must be a Lua table.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.SetLuaTable(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
