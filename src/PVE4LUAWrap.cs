/*
 * Exposes the PVE4LUA MonoBehaviour to Lua through ToLua. Register builds the Lua class table and
 * binds each Lua name to a static callback. Each callback checks and reads its arguments from the
 * Lua stack, calls the matching C# member, pushes any result and returns how many values it
 * pushed. For instance methods, stack index 1 holds the PVE4LUA object. Any exception is caught
 * and turned into a Lua error. The static _instance field is shared with Lua through a getter and
 * setter pair.
 */
using System;
using LuaInterface;

public class PVE4LUAWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass and EndClass must bracket every registration so that each RegFunction and
		// RegVar attaches to the PVE4LUA table, and MonoBehaviour is given as its base type.
		L.BeginClass(typeof(PVE4LUA), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("getInstance", new LuaCSFunction(getInstance));
		L.RegFunction("RealMove3", new LuaCSFunction(RealMove3));
		L.RegFunction("getGroundHeight", new LuaCSFunction(getGroundHeight));
		L.RegFunction("calMovePath", new LuaCSFunction(calMovePath));
		L.RegFunction("calculateTargetPoint", new LuaCSFunction(calculateTargetPoint));
		L.RegFunction("canMove", new LuaCSFunction(canMove));
		L.RegFunction("changeEffectSpeed", new LuaCSFunction(changeEffectSpeed));
		L.RegFunction("changeEffScale", new LuaCSFunction(changeEffScale));
		L.RegFunction("changePlayerNormalSkillSpeed", new LuaCSFunction(changePlayerNormalSkillSpeed));
		L.RegFunction("getDelayTime", new LuaCSFunction(getDelayTime));
		L.RegFunction("getUIPosByWorldPos", new LuaCSFunction(getUIPosByWorldPos));
		// Mapping __eq to op_Equality makes Lua's == on two wrapped objects use Unity's object
		// comparison instead of plain reference equality.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Registering both a getter and a setter lets Lua read and assign the C# static field
		// _instance directly.
		L.RegVar("_instance", new LuaCSFunction(get__instance), new LuaCSFunction(set__instance));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// Exactly zero arguments are allowed because the call is static with no self, so
			// calling it with a colon or extra arguments raises a Lua error.
			ToLua.CheckArgsCount(L, 0);
			PVE4LUA o = PVE4LUA.getInstance();
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			// toluaL_exception raises the C# exception as a Lua error, and its return value is
			// passed back as the callback's result count.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RealMove3(IntPtr L)
	{
		try
		{
			// The count of five includes the PVE4LUA object at index 1 plus the four real
			// arguments at indices 2 to 5.
			ToLua.CheckArgsCount(L, 5);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			UnityEngine.GameObject arg2 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 4, typeof(UnityEngine.GameObject));
			// luaL_checknumber yields a double, so the cast to float drops precision beyond
			// single-precision range.
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			bool o = obj.RealMove3(arg0, arg1, arg2, arg3);
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that exactly one value, the boolean just pushed, is the call's
			// result.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getGroundHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			float o = obj.getGroundHeight(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int calMovePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			// CheckLuaFunction raises an error unless index 5 holds a Lua function; that function
			// object is handed to calMovePath as is.
			LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
			obj.calMovePath(arg0, arg1, arg2, arg3);
			// Nothing was pushed, so the Lua caller gets no direct return values from this call.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int calculateTargetPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			// The three vectors and the number are passed in stack order as arguments 2 through 5;
			// the resulting Vector3 is pushed back as a single value.
			UnityEngine.Vector3 o = obj.calculateTargetPoint(arg0, arg1, arg2, arg3);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int canMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			bool o = obj.canMove(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changeEffectSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.changeEffectSpeed(arg0, arg1);
			// The call returns nothing, so zero results are reported to Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changeEffScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.changeEffScale(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changePlayerNormalSkillSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.changePlayerNormalSkillSpeed(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getDelayTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float o = obj.getDelayTime(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getUIPosByWorldPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PVE4LUA obj = (PVE4LUA)ToLua.CheckObject(L, 1, typeof(PVE4LUA));
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 o = obj.getUIPosByWorldPos(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a UnityEngine.Object makes the
			// cast throw, and the catch below turns that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so Unity's overloaded == applies, and
			// a destroyed object compares equal to nil.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__instance(IntPtr L)
	{
		try
		{
			// The getter checks no arguments and only pushes the current field value.
			ToLua.Push(L, PVE4LUA._instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__instance(IntPtr L)
	{
		try
		{
			// Index 2 holds the value being assigned. CheckUnityObject raises an error if that
			// value is not a PVE4LUA.
			PVE4LUA arg0 = (PVE4LUA)ToLua.CheckUnityObject(L, 2, typeof(PVE4LUA));
			PVE4LUA._instance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
