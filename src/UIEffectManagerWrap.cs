/*
 * Exposes the static UIEffectManager.Play to Lua as three overloads chosen at call time, along
 * with Unity-style equality and string conversion for component instances.
 */
using System;

public class UIEffectManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIEffectManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Play", Play);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// An overload is picked by exact argument count first and then by the types from slot
			// 1 on. Play(go) takes this branch, Play(go, pos) the next one, and Play(go, parent,
			// pos) the third.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UIEffectManager.Play(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UnityEngine.Vector3)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				UIEffectManager.Play(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UnityEngine.Transform), typeof(UnityEngine.Vector3)))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
				UIEffectManager.Play(arg0, arg1, arg2);
				return 0;
			}

			// This is reached when no branch matches, for example with four arguments or a number
			// where the GameObject should be, and the Lua call then fails with this message.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UIEffectManager.Play");
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// The comparison uses UnityEngine.Object's == operator, so a destroyed object compares
			// equal to nil. An argument that is not a UnityEngine.Object throws
			// InvalidCastException, which is reported as a Lua error.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
