using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionEffectAttach2Weapon: an effect on the attacker's left-hand bone.
/// </summary>
public class SkillActionEffectAttach2WeaponWrap
{
	public static void Register(LuaState L)
	{
		// SkillAction is the base, so the inherited members resolve through that registration.
		L.BeginClass(typeof(SkillActionEffectAttach2Weapon), typeof(SkillAction), null);
		L.RegFunction("SetAnim", new LuaCSFunction(SetAnim));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionEffectAttach2Weapon));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectAttach2Weapon(IntPtr L)
	{
		try
		{
			// Only a call with no arguments builds the action; any other count throws.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionEffectAttach2Weapon obj = new SkillActionEffectAttach2Weapon();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectAttach2Weapon.New");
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
			// Two counts the action plus the string, so Lua calls action:SetAnim(name).
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectAttach2Weapon obj = (SkillActionEffectAttach2Weapon)ToLua.CheckObject(L, 1, typeof(SkillActionEffectAttach2Weapon));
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
