/*
 * Exposes AStarNavMeshAdd to Lua through ToLua. Register declares the class as a MonoBehaviour
 * subclass and binds each callback to a Lua name. Each callback reads its arguments from the Lua
 * stack, calls into AStarNavMeshAdd and returns the count of values it pushed. Exceptions are
 * caught and raised as Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;
using Pathfinding;

public class AStarNavMeshAddWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AStarNavMeshAdd), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GenNavMesh", new LuaCSFunction(GenNavMesh));
		L.RegFunction("AddNavMesh", new LuaCSFunction(AddNavMesh));
		// Unity's overloaded == is used here, so a destroyed component compares equal to a nil
		// operand.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_graph", new LuaCSFunction(get_m_graph), new LuaCSFunction(set_m_graph));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GenNavMesh(IntPtr L)
	{
		try
		{
			// GenNavMesh is static, so Lua calls it with no arguments and no receiver.
			ToLua.CheckArgsCount(L, 0);
			AStarNavMeshAdd.GenNavMesh();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddNavMesh(IntPtr L)
	{
		try
		{
			// The single argument is the receiver of a colon call. CheckObject makes sure it is an
			// AStarNavMeshAdd.
			ToLua.CheckArgsCount(L, 1);
			AStarNavMeshAdd o = (AStarNavMeshAdd)ToLua.CheckObject(L, 1, typeof(AStarNavMeshAdd));
			o.AddNavMesh();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			// One boolean was pushed, so one return value is reported.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_m_graph(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AStarNavMeshAdd aStarNavMeshAdd = (AStarNavMeshAdd)obj;
			NavMeshGraph navMeshGraph = aStarNavMeshAdd.m_graph;
			ToLua.PushObject(L, navMeshGraph);
			return 1;
		}
		catch (Exception e)
		{
			// A null obj means the receiver itself was nil, so the error names the failed index
			// instead of repeating the exception text.
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_graph on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_m_graph(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AStarNavMeshAdd aStarNavMeshAdd = (AStarNavMeshAdd)obj;
			// The value to assign is argument 2 and is checked to be a NavMeshGraph before the
			// field is written.
			NavMeshGraph m_graph = (NavMeshGraph)ToLua.CheckObject(L, 2, typeof(NavMeshGraph));
			aStarNavMeshAdd.m_graph = m_graph;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_graph on a nil value" : e.Message);
		}
	}
}
