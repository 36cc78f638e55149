/// <summary>
/// Binds the PoolMrg component into Lua through ToLua. Register builds PoolMrg's Lua class table
/// once, mapping twenty-one method names, the __eq and __tostring metamethods and the
/// m_BattleObjsParent field to the static callbacks below. Each callback follows one path: check
/// the Lua argument count, take self and any GameObject or Transform from the stack with type
/// checks, call the matching PoolMrg member, then push any result and return how many values it
/// pushed. No callback keeps state between calls, and each one catches C# exceptions and hands them
/// to toluaL_exception so they surface as Lua errors.
/// </summary>
public class PoolMrgWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// All RegFunction and RegVar calls must sit between BeginClass and EndClass, since they
		// fill the class table BeginClass opens; naming MonoBehaviour as the base lets Lua reach
		// members not listed here through that type's own binding.
		L.BeginClass(typeof(PoolMrg), typeof(UnityEngine.MonoBehaviour), null);
		// The string is the only name Lua sees: renaming the C# method leaves scripts working,
		// while changing the string breaks every script that calls it, so names such as
		// removeSkillObjObj must be kept as spelled.
		L.RegFunction("GetInstance", new LuaInterface.LuaCSFunction(GetInstance));
		L.RegFunction("getMonsterBeHitEff", new LuaInterface.LuaCSFunction(getMonsterBeHitEff));
		L.RegFunction("removeMonsterBeHitEff", new LuaInterface.LuaCSFunction(removeMonsterBeHitEff));
		L.RegFunction("getPlayerBeHitEff", new LuaInterface.LuaCSFunction(getPlayerBeHitEff));
		L.RegFunction("removePlayerBeHitEff", new LuaInterface.LuaCSFunction(removePlayerBeHitEff));
		L.RegFunction("getDieEffs", new LuaInterface.LuaCSFunction(getDieEffs));
		L.RegFunction("removeDieEffs", new LuaInterface.LuaCSFunction(removeDieEffs));
		L.RegFunction("getCoinObj", new LuaInterface.LuaCSFunction(getCoinObj));
		L.RegFunction("removeCoinObj", new LuaInterface.LuaCSFunction(removeCoinObj));
		L.RegFunction("getSkillPointObj", new LuaInterface.LuaCSFunction(getSkillPointObj));
		L.RegFunction("removeSkillObjObj", new LuaInterface.LuaCSFunction(removeSkillObjObj));
		L.RegFunction("getMonsterLb", new LuaInterface.LuaCSFunction(getMonsterLb));
		L.RegFunction("removeMonsterLb", new LuaInterface.LuaCSFunction(removeMonsterLb));
		L.RegFunction("getPlayerLb", new LuaInterface.LuaCSFunction(getPlayerLb));
		L.RegFunction("removePlayerLb", new LuaInterface.LuaCSFunction(removePlayerLb));
		L.RegFunction("getCritLb", new LuaInterface.LuaCSFunction(getCritLb));
		L.RegFunction("removeCritLb", new LuaInterface.LuaCSFunction(removeCritLb));
		L.RegFunction("getCritPetLb", new LuaInterface.LuaCSFunction(getCritPetLb));
		L.RegFunction("removeCritPetLb", new LuaInterface.LuaCSFunction(removeCritPetLb));
		L.RegFunction("getPetLb", new LuaInterface.LuaCSFunction(getPetLb));
		L.RegFunction("removePetLb", new LuaInterface.LuaCSFunction(removePetLb));
		// __eq and __tostring are Lua metamethods, so a == b between two PoolMrg values runs
		// op_Equality below and tostring(pool) runs ToLua's shared op_ToString.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar makes m_BattleObjsParent look like a plain field in Lua: reading
		// pool.m_BattleObjsParent calls the getter, and assigning to it calls the setter.
		L.RegVar("m_BattleObjsParent", new LuaInterface.LuaCSFunction(get_m_BattleObjsParent), new LuaInterface.LuaCSFunction(set_m_BattleObjsParent));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback, so the Lua library can call it through
	/// a function pointer on platforms that compile ahead of time.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(System.IntPtr L)
	{
		try
		{
			// Zero arguments because GetInstance is static: Lua must call PoolMrg.GetInstance()
			// with a dot, since pool:GetInstance() passes self as an argument and fails this
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			
			PoolMrg o = PoolMrg.GetInstance();
			// The cast selects ToLua's UnityEngine.Object overload of Push; returning 1 tells Lua
			// that exactly one value, the instance, sits on top of the stack.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			// Turning the exception into a Lua error here keeps it from unwinding through the
			// native Lua frames; Lua code sees an ordinary error that pcall can catch.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getMonsterBeHitEff(System.IntPtr L)
	{
		try
		{
			// A count of 1 is only self, so Lua must use colon syntax, pool:getMonsterBeHitEff();
			// with a dot and no object the count is 0 and the call raises an error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error when slot 1 holds a value of another type, before any
			// PoolMrg code runs.
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			// The GameObject comes straight from PoolMrg; this wrapper adds no caching, so each
			// Lua call makes a fresh call into PoolMrg.
			UnityEngine.GameObject o = obj.getMonsterBeHitEff();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removeMonsterBeHitEff(System.IntPtr L)
	{
		try
		{
			// Two arguments: self and the GameObject to give back, as in
			// pool:removeMonsterBeHitEff(go); passing more or fewer raises an error before PoolMrg
			// is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			// Slot 2 must hold a UnityEngine.GameObject; a component or other Unity object in that
			// slot fails the type check instead of being converted.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removeMonsterBeHitEff(arg0);
			// Returning 0 pushes no results, so the Lua call evaluates to nothing.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every get function in this class has the shape of getMonsterBeHitEff, and every remove
	/// function has the shape of removeMonsterBeHitEff; only the PoolMrg member they forward to
	/// differs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getPlayerBeHitEff(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getPlayerBeHitEff();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removePlayerBeHitEff(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removePlayerBeHitEff(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getDieEffs(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			// getDieEffs hands back a single GameObject, not a collection, so the Lua side
			// receives one value despite the plural name.
			UnityEngine.GameObject o = obj.getDieEffs();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removeDieEffs(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			// After this call Lua still holds its own reference to the GameObject; the wrapper
			// does nothing to clear it.
			obj.removeDieEffs(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getCoinObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getCoinObj();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removeCoinObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removeCoinObj(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getSkillPointObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getSkillPointObj();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removeSkillObjObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			// Lua must call this as removeSkillObjObj, the spelling registered above, even though
			// the matching getter is named getSkillPointObj.
			obj.removeSkillObjObj(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getMonsterLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getMonsterLb();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removeMonsterLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removeMonsterLb(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getPlayerLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getPlayerLb();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removePlayerLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removePlayerLb(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getCritLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getCritLb();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removeCritLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removeCritLb(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getCritPetLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getCritPetLb();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removeCritPetLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removeCritPetLb(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getPetLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject o = obj.getPetLb();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int removePetLb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PoolMrg obj = (PoolMrg)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolMrg));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.removePetLb(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Both operands are taken with ToObject and cast to UnityEngine.Object without a type
			// check, so a non-Unity value in either slot throws InvalidCastException, which
			// becomes a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == decides the result, so an object that has been destroyed
			// compares equal to null.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_BattleObjsParent(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether slot 1 was nil when it
		// chooses the error message.
		object o = null;
		try
		{
			// There is no CheckArgsCount or type check: ToObject returns whatever slot 1 holds,
			// and the cast on the next line throws if it is not a PoolMrg.
			o = LuaInterface.ToLua.ToObject(L, 1);
			PoolMrg arg0 = (PoolMrg)o;
			UnityEngine.Transform ret = arg0.m_BattleObjsParent;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// If slot 1 was nil, the NullReferenceException from the field read is replaced by a
			// Lua-style message naming the field; any other failure keeps the exception's own
			// message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BattleObjsParent on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_BattleObjsParent(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			PoolMrg arg0 = (PoolMrg)o;
			// Slot 2 must be a Transform; the setter stores it directly into the PoolMrg field and
			// pushes nothing back.
			UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			arg0.m_BattleObjsParent = arg1;
			return 0;
		}
		catch (System.Exception e)
		{
			// The message rule matches the getter: a nil self yields the index message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BattleObjsParent on a nil value" : e.Message);
		}
	}
}
