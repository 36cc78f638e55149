/*
 * Exposes the ActorCamp enum to Lua as a table of three read-only fields plus an IntToEnum
 * converter, each callback pushing one enum value and returning 1 result.
 */
using System;
using LuaInterface;
public class ActorCampWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(ActorCamp));
		L.RegVar("Camp_A", get_Camp_A, null);
		L.RegVar("Camp_B", get_Camp_B, null);
		L.RegVar("Monster", get_Monster, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Camp_A(IntPtr L)
	{
		ToLua.Push(L, ActorCamp.Camp_A);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Camp_B(IntPtr L)
	{
		ToLua.Push(L, ActorCamp.Camp_B);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Monster(IntPtr L)
	{
		ToLua.Push(L, ActorCamp.Monster);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The Lua number is truncated toward zero, so 1.8 becomes 1 before the cast.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		ActorCamp o = (ActorCamp)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
