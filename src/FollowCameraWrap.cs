using System;
using LuaInterface;
using UnityEngine;

public class FollowCameraWrap
{
	/// <summary>
	/// Members registered between BeginClass and EndClass attach to the FollowCamera class table,
	/// with MonoBehaviour as its base, so EndClass must come last.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FollowCamera), typeof(MonoBehaviour), null);
		L.RegFunction("__eq", new LuaCSFunction(FollowCameraWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_shake", new LuaCSFunction(FollowCameraWrap.get_m_shake), new LuaCSFunction(FollowCameraWrap.set_m_shake));
		L.RegVar("_offSet", new LuaCSFunction(FollowCameraWrap.get__offSet), new LuaCSFunction(FollowCameraWrap.set__offSet));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both sides are typed as UnityEngine.Object, so Unity's overloaded equality applies
			// and a destroyed FollowCamera compares equal to nil.
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			// A Lua C function returns how many values it pushed, which here is the single
			// boolean.
			result = 1;
		}
		catch (Exception e)
		{
			// Any failure, including a wrong argument count, is turned into a Lua error instead of
			// escaping into native code.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_shake(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// Stack slot 1 holds the Lua-side object being indexed; a value of the wrong type
			// makes the cast below throw, which the catch reports.
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			CameraShake d_value = followCamera.m_shake;
			// The cast picks the Push overload for Unity objects, so a missing shake component
			// reaches Lua as nil.
			ToLua.Push(L, (UnityEngine.Object)d_value);
			result = 1;
		}
		catch (Exception e)
		{
			// A null self yields a Lua-style index error message; any other failure keeps the
			// exception's own message.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_shake on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__offSet(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			Vector3 offSet = followCamera._offSet;
			ToLua.Push(L, offSet);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _offSet on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_shake(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			CameraShake m_shake = (CameraShake)((object)ToLua.CheckUnityObject(L, 2, typeof(CameraShake)));
			followCamera.m_shake = m_shake;
			// Setters push nothing, so zero results are returned.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_shake on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__offSet(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			// The new offset is read from stack slot 2, and Vector3 is a struct, so the field
			// receives its own copy.
			Vector3 _offSet = ToLua.ToVector3(L, 2);
			followCamera._offSet = _offSet;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _offSet on a nil value" : e.Message);
		}
		return result;
	}
}
