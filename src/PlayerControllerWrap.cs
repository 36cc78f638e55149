using System;
using LuaInterface;

/// <summary>
/// Exposes PlayerController, the local hero that LevelBattle hands to Lua, with what only scripts call on it;
/// the Actor members come from ActorWrap, its base.
/// </summary>
public class PlayerControllerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PlayerController), typeof(Actor), null);
		L.RegFunction("showXunLuEff", new LuaCSFunction(showXunLuEff));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showXunLuEff(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PlayerController obj = (PlayerController)ToLua.CheckObject(L, 1, typeof(PlayerController));
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.showXunLuEff(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
