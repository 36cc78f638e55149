/// <summary>
/// Binds EntityController to Lua: Register declares, inside one BeginClass/EndClass pair, six
/// methods, an equality metamethod, string conversion and getter/setter pairs for eight fields.
/// Method callbacks check the argument count and types, forward to the component and return how
/// many values they left on the Lua stack. Field accessors read the instance from index 1 without a
/// count check. When that read yields null, they replace the resulting exception message with a
/// nil-index error naming the field. Every callback converts exceptions into Lua errors through
/// toluaL_exception instead of letting them escape into native code.
/// </summary>
public class EntityControllerWrap
{
	/// <summary>
	/// Each RegVar pairs a getter with a setter, so every listed field is both readable and
	/// writable from Lua under exactly the name given here.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(EntityController), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetLuaTriggerCallback", new LuaInterface.LuaCSFunction(EntityControllerWrap.SetLuaTriggerCallback));
		L.RegFunction("SetLuaOnDamageCallback", new LuaInterface.LuaCSFunction(EntityControllerWrap.SetLuaOnDamageCallback));
		L.RegFunction("SetLuaExitTriggerCallback", new LuaInterface.LuaCSFunction(EntityControllerWrap.SetLuaExitTriggerCallback));
		L.RegFunction("SetFixedUpdateFunc", new LuaInterface.LuaCSFunction(EntityControllerWrap.SetFixedUpdateFunc));
		L.RegFunction("OnDamage", new LuaInterface.LuaCSFunction(EntityControllerWrap.OnDamage));
		L.RegFunction("CalcUIPos", new LuaInterface.LuaCSFunction(EntityControllerWrap.CalcUIPos));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(EntityControllerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("m_EntityType", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_m_EntityType), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_m_EntityType));
		L.RegVar("m_EntityUITipObj", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_m_EntityUITipObj), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_m_EntityUITipObj));
		L.RegVar("m_IsPlayed", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_m_IsPlayed), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_m_IsPlayed));
		L.RegVar("m_isShowSoulBind", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_m_isShowSoulBind), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_m_isShowSoulBind));
		L.RegVar("beAtkSkillId", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_beAtkSkillId), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_beAtkSkillId));
		L.RegVar("iObjectType", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_iObjectType), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_iObjectType));
		L.RegVar("m_uniqueId", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_m_uniqueId), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_m_uniqueId));
		L.RegVar("m_IsDisableWalk", new LuaInterface.LuaCSFunction(EntityControllerWrap.get_m_IsDisableWalk), new LuaInterface.LuaCSFunction(EntityControllerWrap.set_m_IsDisableWalk));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetLuaTriggerCallback(System.IntPtr L)
	{
		try
		{
			// Two slots are needed: the controller and the callback, which must pass
			// CheckLuaFunction before it is handed to the component.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			EntityController obj = (EntityController)LuaInterface.ToLua.CheckObject(L, 1, typeof(EntityController));
			LuaInterface.LuaFunction callback = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetLuaTriggerCallback(callback);
			// Returning zero tells Lua that nothing was pushed, so the Lua call yields no values.
			return 0;
		}
		catch (System.Exception e)
		{
			// The exception becomes a Lua error here rather than unwinding through the native
			// caller of this callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetLuaOnDamageCallback(System.IntPtr L)
	{
		try
		{
			// The same two-slot contract as the trigger callback setter applies: controller first,
			// Lua function second.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			EntityController obj = (EntityController)LuaInterface.ToLua.CheckObject(L, 1, typeof(EntityController));
			LuaInterface.LuaFunction callback = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetLuaOnDamageCallback(callback);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetLuaExitTriggerCallback(System.IntPtr L)
	{
		try
		{
			// Slot 2 must again be a Lua function; the controller in slot 1 is type-checked
			// against EntityController.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			EntityController obj = (EntityController)LuaInterface.ToLua.CheckObject(L, 1, typeof(EntityController));
			LuaInterface.LuaFunction callback = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetLuaExitTriggerCallback(callback);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetFixedUpdateFunc(System.IntPtr L)
	{
		try
		{
			// The function passed here is stored on the controller by SetFixedUpdateFunc; this
			// wrapper only validates and forwards it.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			EntityController obj = (EntityController)LuaInterface.ToLua.CheckObject(L, 1, typeof(EntityController));
			LuaInterface.LuaFunction callback = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetFixedUpdateFunc(callback);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDamage(System.IntPtr L)
	{
		try
		{
			// Only the controller itself is expected, so any extra argument from Lua makes the
			// count check fail.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			EntityController obj = (EntityController)LuaInterface.ToLua.CheckObject(L, 1, typeof(EntityController));
			obj.OnDamage();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CalcUIPos(System.IntPtr L)
	{
		try
		{
			// CalcUIPos is static, so there is no controller slot: the single argument is the
			// world position, and a colon call from Lua would supply two values and fail this
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The Lua value at index 1 is converted into a Unity Vector3 struct before the static
			// call.
			UnityEngine.Vector3 go_worldPos = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 o = EntityController.CalcUIPos(go_worldPos);
			// The resulting Vector3 is pushed as one Lua value, which is why the method returns 1.
			LuaInterface.ToLua.Push(L, o);
			return 1;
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
			// Lua passes both operands of the comparison; each is cast to UnityEngine.Object, so a
			// non-Unity value makes the cast throw and surfaces as a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object o1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded operator decides the result, so a destroyed component compares
			// equal to nil.
			bool o2 = obj == o1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o2);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_EntityType(System.IntPtr L)
	{
		// Declared outside the try so the catch can tell whether the instance lookup produced
		// null.
		object o = null;

		try
		{
			// Getters skip CheckArgsCount and take the instance from index 1 as supplied by the
			// property access.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If o is null the cast still succeeds, and the field read on the next line throws a
			// NullReferenceException that the catch reports as a nil index.
			EntityController obj = (EntityController)o;
			ENTITY_TYPE ret = obj.m_EntityType;
			// Casting to System.Enum selects the enum overload of Push for the ENTITY_TYPE value.
			LuaInterface.ToLua.Push(L, (System.Enum)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// With o null the message names the field, so the Lua error reads like an ordinary
			// nil-index error; otherwise the exception's own message is kept.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EntityType on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_EntityUITipObj(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			UnityEngine.GameObject ret = obj.m_EntityUITipObj;
			// The UnityEngine.Object cast selects the Unity object overload of Push for the
			// GameObject value.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EntityUITipObj on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_IsPlayed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			bool ret = obj.m_IsPlayed;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_IsPlayed on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_isShowSoulBind(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			bool ret = obj.m_isShowSoulBind;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_isShowSoulBind on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_beAtkSkillId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			int ret = obj.beAtkSkillId;
			// The int field is pushed as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index beAtkSkillId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_iObjectType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			int ret = obj.iObjectType;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index iObjectType on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_uniqueId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			string ret = obj.m_uniqueId;
			// The string field is pushed with lua_pushstring as a single result.
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_uniqueId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_IsDisableWalk(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			bool ret = obj.m_IsDisableWalk;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_IsDisableWalk on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_EntityType(System.IntPtr L)
	{
		// Setters read the instance from slot 1 and the assigned value from slot 2; like the
		// getters, they do not check the argument count.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			// CheckObject checks slot 2 against ENTITY_TYPE before the unboxing cast, so a wrong
			// type surfaces as a Lua error rather than an invalid cast.
			ENTITY_TYPE arg0 = (ENTITY_TYPE)LuaInterface.ToLua.CheckObject(L, 2, typeof(ENTITY_TYPE));
			obj.m_EntityType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// A null instance and a bad value share this handler; only the null case gets the
			// field-specific nil-index message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EntityType on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_EntityUITipObj(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			// CheckUnityObject validates that slot 2 is a GameObject before the field is
			// overwritten.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.m_EntityUITipObj = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EntityUITipObj on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_IsPlayed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			// luaL_checkboolean requires a Lua boolean in slot 2; the field is assigned only after
			// that check succeeds.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_IsPlayed = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_IsPlayed on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_isShowSoulBind(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_isShowSoulBind = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_isShowSoulBind on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_beAtkSkillId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			// The Lua number is read as a double and truncated toward zero by the int cast, so
			// assigning 3.9 stores 3 and assigning -2.7 stores -2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.beAtkSkillId = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index beAtkSkillId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_iObjectType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			// The same truncation applies as for beAtkSkillId: 7.5 assigned from Lua becomes 7.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.iObjectType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index iObjectType on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_uniqueId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			// CheckString reads slot 2 as a string before m_uniqueId is replaced.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.m_uniqueId = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_uniqueId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_IsDisableWalk(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			EntityController obj = (EntityController)o;
			// The flag is written directly to the field; this wrapper does no further work after
			// the assignment.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_IsDisableWalk = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_IsDisableWalk on a nil value" : e.Message);
		}
	}
}
