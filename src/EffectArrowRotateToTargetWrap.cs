/// <summary>
/// Exposes EffectArrowRotateToTarget to Lua as a class derived from MonoBehaviour, registering
/// Init, an equality metamethod and string conversion. Each callback reads its arguments from the
/// Lua stack, calls the component, pushes any result and returns the number of values pushed.
/// Exceptions are caught and turned into Lua errors so they do not unwind across the native call
/// boundary.
/// </summary>
public class EffectArrowRotateToTargetWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(EffectArrowRotateToTarget), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(EffectArrowRotateToTargetWrap.Init));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(EffectArrowRotateToTargetWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		try
		{
			// Exactly four stack slots are required: the component itself followed by the three
			// Init arguments, so Lua must call Init with colon syntax.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			EffectArrowRotateToTarget obj = (EffectArrowRotateToTarget)LuaInterface.ToLua.CheckObject(L, 1, typeof(EffectArrowRotateToTarget));
			UnityEngine.GameObject arrowObject = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject targetObject = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			float targetDistanceAdjustFactor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.Init(arrowObject, targetObject, targetDistanceAdjustFactor);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object o1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded equality applies here because both operands are typed as
			// UnityEngine.Object, so a destroyed object compares equal to nil.
			bool o2 = obj == o1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o2);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
