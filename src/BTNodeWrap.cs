/// <summary>
/// Lua binding for BTNode, the base of the composite nodes. Lua builds a tree with New and AddChild
/// and restarts it with Reset; BTNodePriority and BTNodeSelector find these members through it.
/// </summary>
public class BTNodeWrap
{
	/// <summary>
	/// Registers BTNode in Lua with BTAction as its base, so Lua sees BTAction's members on BTNode
	/// objects too; each RegFunction must sit between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(BTNode), typeof(BTAction));
		L.RegFunction("AddChild", new LuaInterface.LuaCSFunction(AddChild));
		L.RegFunction("RemoveChild", new LuaInterface.LuaCSFunction(RemoveChild));
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(Reset));
		L.RegFunction("ResetChildren", new LuaInterface.LuaCSFunction(ResetChildren));
		// Lua constructs a node with BTNode.New().
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateBTNode));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateBTNode(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the no-argument form is accepted; BTNode.New(x) raises a Lua error naming the
			// constructor.
			if (count == 0)
			{
				BTNode obj = new BTNode();
				LuaInterface.ToLua.PushObject(L, obj);
				// The return value is how many results were pushed on the Lua stack.
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BTNode.New");
			}
		}
		catch(System.Exception e)
		{
			// Each wrapper catches so that a C# exception reaches Lua as an error instead of
			// escaping the callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddChild(System.IntPtr L)
	{
		try
		{
			// Two arguments, because a colon call node:AddChild(child) passes the node itself at
			// index 1.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTNode obj = (BTNode)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTNode));
			BTNode arg0 = (BTNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTNode));
			obj.AddChild(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveChild(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTNode obj = (BTNode)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTNode));
			// The Lua number is cast to int, so a fractional index like 2.7 becomes 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			BTNode o = obj.RemoveChild(arg0);
			// The node that RemoveChild returns goes back to Lua as the one result.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			BTNode obj = (BTNode)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTNode));
			obj.Reset();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ResetChildren(System.IntPtr L)
	{
		try
		{
			// Only the node itself is passed, as node:ResetChildren().
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			BTNode obj = (BTNode)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTNode));
			obj.ResetChildren();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
