/*
 * Exposes the MapJoin class to Lua through tolua-style callbacks, providing a parameterless
 * constructor, a tostring metamethod and five readable and writable fields. Each callback reads
 * the MapJoin instance from Lua stack index 1 and, for setters, the new value from index 2. It
 * then reads or writes one field and returns how many values it pushed back to Lua. Any C#
 * exception is caught and reported as a Lua error, with a nil-specific message when no instance
 * was found at index 1.
 */
using LuaInterface;

public class MapJoinWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call between BeginClass and EndClass attaches to MapJoin,
		// so new members must be registered before EndClass.
		L.BeginClass(typeof(MapJoin), typeof(System.Object));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateMapJoin));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so Lua can both read and assign the field, for
		// example join.m_parent = node.
		L.RegVar("m_parent", new LuaInterface.LuaCSFunction(get_m_parent), new LuaInterface.LuaCSFunction(set_m_parent));
		L.RegVar("m_parentJoinPoint", new LuaInterface.LuaCSFunction(get_m_parentJoinPoint), new LuaInterface.LuaCSFunction(set_m_parentJoinPoint));
		L.RegVar("m_curjoinPoint", new LuaInterface.LuaCSFunction(get_m_curjoinPoint), new LuaInterface.LuaCSFunction(set_m_curjoinPoint));
		L.RegVar("m_parentJoinPointId", new LuaInterface.LuaCSFunction(get_m_parentJoinPointId), new LuaInterface.LuaCSFunction(set_m_parentJoinPointId));
		L.RegVar("m_curjoinPointId", new LuaInterface.LuaCSFunction(get_m_curjoinPointId), new LuaInterface.LuaCSFunction(set_m_curjoinPointId));
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the static method as callable from native Lua code, which ahead-of-time
	/// compiled platforms need in order to use it as a callback.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateMapJoin(System.IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of arguments Lua passed to New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object, so MapJoin.New(1) reaches the error
			// branch instead of ignoring the extra value.
			if (count == 0)
			{
				MapJoin obj = new MapJoin();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MapJoin.New");
			}
		}
		catch(System.Exception e)
		{
			// The exception is converted into a Lua error here so it does not propagate out of the
			// callback into native Lua code.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_parent(System.IntPtr L)
	{
		// _this is declared outside the try block so the catch can test it. If index 1 held nil,
		// the cast still succeeds with null, the field read then throws NullReferenceException,
		// and the catch swaps that for a message naming the field.
		object _this = null;

		try
		{
			_this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			MapNode ret = obj.m_parent;
			LuaInterface.ToLua.PushObject(L, ret);
			// Returning 1 tells Lua that this getter left one value, the field, on the stack.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_parent on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_parentJoinPoint(System.IntPtr L)
	{
		object _this = null;

		try
		{
			_this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			RoomJoinPoint ret = obj.m_parentJoinPoint;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_parentJoinPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_curjoinPoint(System.IntPtr L)
	{
		object _this = null;

		try
		{
			_this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			RoomJoinPoint ret = obj.m_curjoinPoint;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_curjoinPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_parentJoinPointId(System.IntPtr L)
	{
		object _this = null;

		try
		{
			_this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			System.Int32 ret = obj.m_parentJoinPointId;
			// The Int32 id goes to Lua as a plain integer rather than a wrapped object.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_parentJoinPointId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_curjoinPointId(System.IntPtr L)
	{
		object _this = null;

		try
		{
			_this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			System.Int32 ret = obj.m_curjoinPointId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_curjoinPointId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_parent(System.IntPtr L)
	{
		object _this = null;

		try
		{
			 _this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			// CheckObject validates that argument 2 is a MapNode and raises a Lua error otherwise,
			// so a wrong type never reaches the assignment.
			MapNode arg0 = (MapNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(MapNode));
			obj.m_parent = arg0;
			// Setters return 0 because they push nothing back to Lua.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_parent on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_parentJoinPoint(System.IntPtr L)
	{
		object _this = null;

		try
		{
			 _this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			// As with m_parent, the incoming value is type-checked as a RoomJoinPoint before it is
			// stored.
			RoomJoinPoint arg0 = (RoomJoinPoint)LuaInterface.ToLua.CheckObject(L, 2, typeof(RoomJoinPoint));
			obj.m_parentJoinPoint = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_parentJoinPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_curjoinPoint(System.IntPtr L)
	{
		object _this = null;

		try
		{
			 _this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			RoomJoinPoint arg0 = (RoomJoinPoint)LuaInterface.ToLua.CheckObject(L, 2, typeof(RoomJoinPoint));
			obj.m_curjoinPoint = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_curjoinPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_parentJoinPointId(System.IntPtr L)
	{
		object _this = null;

		try
		{
			 _this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			// luaL_checknumber yields a double, and the explicit cast to Int32 drops any fraction,
			// so a Lua value of 3.7 is stored as 3.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_parentJoinPointId = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_parentJoinPointId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_curjoinPointId(System.IntPtr L)
	{
		object _this = null;

		try
		{
			 _this = LuaInterface.ToLua.ToObject(L, 1);
			MapJoin obj = (MapJoin)_this;
			// The same truncating conversion applies to the current join point id, so -2.9 is
			// stored as -2.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_curjoinPointId = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, _this == null ? "attempt to index m_curjoinPointId on a nil value" : e.Message);
		}
	}
}
