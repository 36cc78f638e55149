/// <summary>
/// Exposes BTNodeSelector to Lua through tolua with BTNodePriority as its Lua base. It adds a
/// zero-argument New and Execute, which takes the selector and a BTAI object and pushes the
/// BTAction.ActionResult it returns. Start is not registered here, so Lua reaches it through the
/// BTNodePriority registration.
/// </summary>
public class BTNodeSelectorWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(BTNodeSelector), typeof(BTNodePriority));
		L.RegFunction("Execute", new LuaInterface.LuaCSFunction(Execute));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateBTNodeSelector));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateBTNodeSelector(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Any argument makes New raise instead of constructing.
			if (count == 0)
			{
				BTNodeSelector obj = new BTNodeSelector();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BTNodeSelector.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Execute(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTNodeSelector obj = (BTNodeSelector)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTNodeSelector));
			BTAI arg0 = (BTAI)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTAI));
			// Execute yields a BTAction.ActionResult, the same type as BTAction.Execute, pushed as
			// the single result.
			BTAction.ActionResult o = obj.Execute(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
