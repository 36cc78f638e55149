/*
 * Binds the MonoBehaviour UIDragSkillItem to Lua. It exposes the method pair setSkillId/getSkillId
 * and the bool field bCanMove as a read-write variable. The skill id goes through methods rather
 * than a RegVar, so Lua must call icon:setSkillId(id) and icon:getSkillId(). No New is registered.
 */
using System;
using LuaInterface;

/// <summary>
/// Lets Lua give a skill icon its skill id and read it back (the id that a drop on a SkillIcon slot
/// hands to UI.SkillLayer.equipSkill), and stop the icon from being dropped.
/// </summary>
public class UIDragSkillItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIDragSkillItem), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("setSkillId", setSkillId);
		L.RegFunction("getSkillId", getSkillId);
		L.RegVar("bCanMove", get_bCanMove, set_bCanMove);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setSkillId(IntPtr L)
	{
		try
		{
			// Two slots: self and the id.
			ToLua.CheckArgsCount(L, 2);
			UIDragSkillItem obj = (UIDragSkillItem)ToLua.CheckObject(L, 1, typeof(UIDragSkillItem));
			// Truncated toward zero, so 1001.6 passes 1001.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.setSkillId(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getSkillId(IntPtr L)
	{
		try
		{
			// Self only; the id comes back as one integer.
			ToLua.CheckArgsCount(L, 1);
			UIDragSkillItem obj = (UIDragSkillItem)ToLua.CheckObject(L, 1, typeof(UIDragSkillItem));
			int o = obj.getSkillId();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bCanMove(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject plus a cast. A nil self throws at the field read and gets the indexing
			// message.
			o = ToLua.ToObject(L, 1);
			UIDragSkillItem obj = (UIDragSkillItem)o;
			System.Boolean ret = obj.bCanMove;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bCanMove on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bCanMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragSkillItem obj = (UIDragSkillItem)o;
			// Must be a Lua boolean; nil or a number raises an error.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.bCanMove = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bCanMove on a nil value" : e.Message);
		}
	}
}
