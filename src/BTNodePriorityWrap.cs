/// <summary>
/// Exposes BTNodePriority to Lua through tolua with BTNode as its Lua base class. It adds only a
/// zero-argument New and Start, which takes the node and a BTAI object. New raises a Lua error when
/// called with any arguments, and exceptions from Start are returned to Lua as errors.
/// </summary>
public class BTNodePriorityWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registering BTNode as base lets Lua lookups on this class fall back to what is
		// registered for BTNode.
		L.BeginClass(typeof(BTNodePriority), typeof(BTNode));
		L.RegFunction("Start", new LuaInterface.LuaCSFunction(Start));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateBTNodePriority));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateBTNodePriority(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Any argument count other than zero raises instead of constructing.
			if (count == 0)
			{
				BTNodePriority obj = new BTNodePriority();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BTNodePriority.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Start(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTNodePriority obj = (BTNodePriority)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTNodePriority));
			BTAI arg0 = (BTAI)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTAI));
			obj.Start(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
