using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionEffectAttacked: an effect placed where the attacked object stands.
/// </summary>
public class SkillActionEffectAttackedWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionEffectAttacked), typeof(SkillAction), null);
		L.RegFunction("SetAnim", new LuaCSFunction(SetAnim));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionEffectAttacked));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectAttacked(IntPtr L)
	{
		try
		{
			// Only New() with no arguments builds an action; a colon call counts the class as an
			// argument and throws.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionEffectAttacked obj = new SkillActionEffectAttacked();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectAttacked.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnim(IntPtr L)
	{
		try
		{
			// The count is self plus the animation string, so Lua calls action:SetAnim(name).
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectAttacked obj = (SkillActionEffectAttacked)ToLua.CheckObject(L, 1, typeof(SkillActionEffectAttacked));
			string arg0 = ToLua.CheckString(L, 2);
			obj.SetAnim(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
