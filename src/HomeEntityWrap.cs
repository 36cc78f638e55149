/// <summary>
/// Exposes HomeEntity to Lua scripts through the ToLua binding layer: Register builds a Lua class
/// whose functions and fields route to the static callbacks below. Each callback reads its
/// arguments off the Lua stack by position, with the HomeEntity instance as argument 1. It then
/// calls or reads the matching member, pushes any result and returns how many values it pushed.
/// Method callbacks check the exact argument count first, while field getters and setters skip that
/// check and only cast argument 1. Every callback catches exceptions and hands them to
/// toluaL_exception, so a failure reaches the Lua caller as a Lua error instead of unwinding into
/// native code.
/// </summary>
public class HomeEntityWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class for HomeEntity and names UnityEngine.MonoBehaviour as its
		// base type; every RegFunction and RegVar below must come after this call and before
		// EndClass.
		L.BeginClass(typeof(HomeEntity), typeof(UnityEngine.MonoBehaviour), null);
		// Each RegFunction binds a Lua-visible name to a static callback. The string is what Lua
		// scripts call, so renaming the C# callback does not change the Lua name, and a typo here
		// leaves the Lua name unbound even though the callback compiles.
		L.RegFunction("Start", new LuaInterface.LuaCSFunction(Start));
		L.RegFunction("SetGroundHeight", new LuaInterface.LuaCSFunction(SetGroundHeight));
		L.RegFunction("OnClick", new LuaInterface.LuaCSFunction(OnClick));
		L.RegFunction("OnDrag", new LuaInterface.LuaCSFunction(OnDrag));
		L.RegFunction("OnCreated", new LuaInterface.LuaCSFunction(OnCreated));
		L.RegFunction("OnDealDown", new LuaInterface.LuaCSFunction(OnDealDown));
		L.RegFunction("OnDealUp", new LuaInterface.LuaCSFunction(OnDealUp));
		L.RegFunction("IsMoveUsedGrid", new LuaInterface.LuaCSFunction(IsMoveUsedGrid));
		L.RegFunction("ShowCreateOKUI", new LuaInterface.LuaCSFunction(ShowCreateOKUI));
		L.RegFunction("HideCreateOKUI", new LuaInterface.LuaCSFunction(HideCreateOKUI));
		L.RegFunction("CreateAroundCube", new LuaInterface.LuaCSFunction(CreateAroundCube));
		L.RegFunction("SetSelected", new LuaInterface.LuaCSFunction(SetSelected));
		L.RegFunction("SetUnselected", new LuaInterface.LuaCSFunction(SetUnselected));
		L.RegFunction("SetInvalidColor", new LuaInterface.LuaCSFunction(SetInvalidColor));
		L.RegFunction("SetValidColor", new LuaInterface.LuaCSFunction(SetValidColor));
		L.RegFunction("SetDestroyFunc", new LuaInterface.LuaCSFunction(SetDestroyFunc));
		L.RegFunction("SetFixedUpdateFunc", new LuaInterface.LuaCSFunction(SetFixedUpdateFunc));
		L.RegFunction("SetOnClickFunc", new LuaInterface.LuaCSFunction(SetOnClickFunc));
		L.RegFunction("SetSelectedFunc", new LuaInterface.LuaCSFunction(SetSelectedFunc));
		L.RegFunction("SetUnselectedFunc", new LuaInterface.LuaCSFunction(SetUnselectedFunc));
		L.RegFunction("SetLevelUpTimerUI", new LuaInterface.LuaCSFunction(SetLevelUpTimerUI));
		L.RegFunction("SetGetCoinUI", new LuaInterface.LuaCSFunction(SetGetCoinUI));
		L.RegFunction("SetFriendUpgradeTipUI", new LuaInterface.LuaCSFunction(SetFriendUpgradeTipUI));
		L.RegFunction("SetGridsAlpha", new LuaInterface.LuaCSFunction(SetGridsAlpha));
		L.RegFunction("UpdateUniid", new LuaInterface.LuaCSFunction(UpdateUniid));
		L.RegFunction("CalcUIOffsetTop", new LuaInterface.LuaCSFunction(CalcUIOffsetTop));
		L.RegFunction("DoDestroy", new LuaInterface.LuaCSFunction(DoDestroy));
		// __eq is the Lua metamethod behind ==, so entity comparisons in Lua run op_Equality and
		// compare as UnityEngine.Object rather than by raw userdata identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		// tostring(entity) in Lua uses ToLua's shared op_ToString callback; nothing in this class
		// shapes that text.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter with a setter under one field name. Reading entity.m_GridX in Lua
		// runs the getter, and assigning to it runs the setter, with the instance at stack index 1
		// and the new value at index 2.
		L.RegVar("m_GridX", new LuaInterface.LuaCSFunction(get_m_GridX), new LuaInterface.LuaCSFunction(set_m_GridX));
		L.RegVar("m_GridZ", new LuaInterface.LuaCSFunction(get_m_GridZ), new LuaInterface.LuaCSFunction(set_m_GridZ));
		L.RegVar("m_Width", new LuaInterface.LuaCSFunction(get_m_Width), new LuaInterface.LuaCSFunction(set_m_Width));
		L.RegVar("m_Height", new LuaInterface.LuaCSFunction(get_m_Height), new LuaInterface.LuaCSFunction(set_m_Height));
		L.RegVar("m_BuildType", new LuaInterface.LuaCSFunction(get_m_BuildType), new LuaInterface.LuaCSFunction(set_m_BuildType));
		L.RegVar("m_ClickStatus", new LuaInterface.LuaCSFunction(get_m_ClickStatus), new LuaInterface.LuaCSFunction(set_m_ClickStatus));
		L.RegVar("m_CreateType", new LuaInterface.LuaCSFunction(get_m_CreateType), new LuaInterface.LuaCSFunction(set_m_CreateType));
		L.RegVar("m_RunStatus", new LuaInterface.LuaCSFunction(get_m_RunStatus), new LuaInterface.LuaCSFunction(set_m_RunStatus));
		L.RegVar("m_UiObj", new LuaInterface.LuaCSFunction(get_m_UiObj), new LuaInterface.LuaCSFunction(set_m_UiObj));
		L.RegVar("m_Uniid", new LuaInterface.LuaCSFunction(get_m_Uniid), new LuaInterface.LuaCSFunction(set_m_Uniid));
		L.RegVar("m_AroundList", new LuaInterface.LuaCSFunction(get_m_AroundList), new LuaInterface.LuaCSFunction(set_m_AroundList));
		L.RegVar("m_BuildTableId", new LuaInterface.LuaCSFunction(get_m_BuildTableId), new LuaInterface.LuaCSFunction(set_m_BuildTableId));
		L.RegVar("m_SelectUIName", new LuaInterface.LuaCSFunction(get_m_SelectUIName), new LuaInterface.LuaCSFunction(set_m_SelectUIName));
		L.RegVar("m_Level", new LuaInterface.LuaCSFunction(get_m_Level), new LuaInterface.LuaCSFunction(set_m_Level));
		L.RegVar("m_RemainTime", new LuaInterface.LuaCSFunction(get_m_RemainTime), new LuaInterface.LuaCSFunction(set_m_RemainTime));
		L.RegVar("m_IsCanMove", new LuaInterface.LuaCSFunction(get_m_IsCanMove), new LuaInterface.LuaCSFunction(set_m_IsCanMove));
		L.RegVar("m_UIOffsetTop", new LuaInterface.LuaCSFunction(get_m_UIOffsetTop), new LuaInterface.LuaCSFunction(set_m_UIOffsetTop));
		L.RegVar("m_UIOffsetBottom", new LuaInterface.LuaCSFunction(get_m_UIOffsetBottom), new LuaInterface.LuaCSFunction(set_m_UIOffsetBottom));
		// EndClass closes the class opened by BeginClass, so it has to stay the last call in
		// Register.
		L.EndClass();
	}
	
	/// <summary>
	/// The attribute marks the static method as a LuaCSFunction callback that native Lua code can
	/// call, which ahead-of-time compiled Unity builds need for methods passed as delegates.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Start(System.IntPtr L)
	{
		try
		{
			// Argument 1 is the entity itself, the self of a colon call, so entity:Start() counts
			// as 1 argument. entity:Start(5) counts as 2 and fails here with a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            // CheckObject validates argument 1 against HomeEntity before the cast, so a nil or
            // foreign object is rejected before any entity code runs.
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			obj.Start();
			// Returning 0 tells Lua the call produced no results, so local r = entity:Start()
			// leaves r nil.
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error, and its return value
			// is passed back unchanged as the callback's result.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetGroundHeight(System.IntPtr L)
	{
		try
		{
			// This follows the same one-argument pattern as Start: only self is accepted, and no
			// height value is read from Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			obj.SetGroundHeight();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnClick(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			// The bool result is pushed as a Lua boolean.
			bool o = obj.OnClick();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua to take exactly the one pushed value, so the Lua caller always
			// gets true or false from OnClick and never nil.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDrag(System.IntPtr L)
	{
		try
		{
			// Two arguments are required: self and a vector at position 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // ToVector3 reads the Lua-side vector at index 2 into a UnityEngine.Vector3. Vector3
            // is a struct, so the entity gets its own copy, and changes it makes do not reach the
            // Lua vector.
            UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			bool o = obj.OnDrag(arg0);
			// The result is pushed and returned the same way as OnClick's, one boolean per call.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnCreated(System.IntPtr L)
	{
		try
		{
			// OnCreated takes only self, so anything it needs must already be set on the entity,
			// for example through the registered fields, before Lua calls it.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			obj.OnCreated();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDealDown(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			// OnDealDown and OnDealUp are independent callbacks with no shared state here. Any
			// pairing or order between them has to be kept by the Lua caller or by HomeEntity
			// itself.
			obj.OnDealDown();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDealUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			obj.OnDealUp();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsMoveUsedGrid(System.IntPtr L)
	{
		try
		{
			// The vector at position 2 is the only input besides self. The call gets the same
			// count check as OnDrag, so passing separate x, y and z numbers fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// The Vector3 is passed by value, and the bool answer goes back to Lua as a single
			// boolean.
			bool o = obj.IsMoveUsedGrid(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ShowCreateOKUI(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			// ShowCreateOKUI and HideCreateOKUI keep no visibility flag here, so calling either
			// one twice in a row calls the entity method twice.
			obj.ShowCreateOKUI();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int HideCreateOKUI(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			obj.HideCreateOKUI();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateAroundCube(System.IntPtr L)
	{
		try
		{
			// Self plus one table of numbers.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // CheckNumberArray checks the value at index 2 and converts it into an Int32 array
            // before CreateAroundCube sees it.
            System.Int32[] arg0 = LuaInterface.ToLua.CheckNumberArray<System.Int32>(L, 2);
			obj.CreateAroundCube(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSelected(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			// SetSelected and SetUnselected keep no selection flag in this class; whatever state
			// they change lives in HomeEntity.
			obj.SetSelected();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetUnselected(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			obj.SetUnselected();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetInvalidColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			// SetInvalidColor and SetValidColor take no color value from Lua; only self is passed.
			obj.SetInvalidColor();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetValidColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			obj.SetValidColor();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetDestroyFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // CheckLuaFunction requires a Lua function at position 2 and wraps it as a LuaFunction
            // object that the entity receives. The entity, not this callback, decides when that
            // function is called.
            LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetDestroyFunc(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetFixedUpdateFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // Same shape as SetDestroyFunc: the second argument must be a Lua function, and it is
            // forwarded as a LuaFunction wrapper.
            LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetFixedUpdateFunc(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetOnClickFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // Same function-argument check as the other Set...Func callbacks, forwarded to
            // SetOnClickFunc.
            LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetOnClickFunc(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSelectedFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // The selection handler arrives the same way, as a checked LuaFunction at position 2.
            LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetSelectedFunc(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetUnselectedFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // The unselection handler follows the same pattern, a checked LuaFunction at position
            // 2.
            LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetUnselectedFunc(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLevelUpTimerUI(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // CheckUnityObject validates argument 2 against GameObject, and the cast narrows the
            // returned object to GameObject for SetLevelUpTimerUI.
            UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.SetLevelUpTimerUI(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetGetCoinUI(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // Same GameObject check at position 2 as SetLevelUpTimerUI.
            UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.SetGetCoinUI(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetFriendUpgradeTipUI(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // Same GameObject check at position 2 as the other UI setters.
            UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.SetFriendUpgradeTipUI(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetGridsAlpha(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // luaL_checknumber returns a double, and the cast to float keeps about seven
            // significant digits, so 0.3 from Lua arrives as 0.300000011920929.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetGridsAlpha(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateUniid(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
            // The int cast truncates toward zero: 12.9 becomes 12 and -3.7 becomes -3. A number
            // beyond the Int32 range gives an unspecified value in C#'s default unchecked context.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.UpdateUniid(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CalcUIOffsetTop(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			// Only self is passed, and no value is returned to Lua from this call.
			obj.CalcUIOffsetTop();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoDestroy(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
            HomeEntity obj = (HomeEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntity));
			// Like the other commands, DoDestroy pushes nothing and returns 0 results to Lua.
			obj.DoDestroy();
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
			// Both operands of the Lua == arrive as arguments 1 and 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used here instead of CheckObject, so no type check runs first. An
			// operand that is not a UnityEngine.Object makes the cast throw InvalidCastException,
			// which the catch turns into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This == is UnityEngine.Object's overload, which treats a destroyed object as null.
			// Two destroyed entities therefore compare equal, and a destroyed entity equals a null
			// operand.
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
	static int get_m_GridX(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether argument 1 was nil when it
		// builds the error message.
		object o = null;
		
		try
		{
			// Getters do not check the argument count; argument 1 is the object being indexed.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If o is null this cast succeeds and the field read below throws
			// NullReferenceException. The catch reports that as indexing a nil value, while a
			// non-HomeEntity object throws InvalidCastException and keeps that exception's own
			// message.
			HomeEntity obj = (HomeEntity)o;
			System.Int32 ret = obj.m_GridX;
			// lua_pushinteger pushes the Int32 as a Lua integer; every Int32 value fits.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// Example: reading x.m_GridX where x is nil gives "attempt to index m_GridX on a nil
			// value", while any other failure passes e.Message through.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_GridX on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_GridZ(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_GridZ is read and pushed the same way as m_GridX.
			System.Int32 ret = obj.m_GridZ;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_GridZ on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Width(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_Width uses the same Int32 push as the grid fields.
			System.Int32 ret = obj.m_Width;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Width on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Height(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_Height also uses the plain integer push.
			System.Int32 ret = obj.m_Height;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Height on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_BuildType(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			HOME_BUILD_TYPE ret = obj.m_BuildType;
			// Enum fields go through ToLua.Push, with the overload picked from the static type
			// HOME_BUILD_TYPE rather than the integer push used for the Int32 fields.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BuildType on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_ClickStatus(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			HOME_CLICK_STATUS ret = obj.m_ClickStatus;
			// HOME_CLICK_STATUS takes the same ToLua.Push path as the other enum fields.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ClickStatus on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_CreateType(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			HOME_CREATE_TYPE ret = obj.m_CreateType;
			// HOME_CREATE_TYPE takes the same enum push.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CreateType on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_RunStatus(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			HOME_RUN_STATUS ret = obj.m_RunStatus;
			// HOME_RUN_STATUS takes the same enum push.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RunStatus on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_UiObj(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			UnityEngine.GameObject ret = obj.m_UiObj;
			// The GameObject field uses the ToLua.Push overload for its static type.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_UiObj on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Uniid(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Int32 ret = obj.m_Uniid;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Uniid on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_AroundList(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Collections.Generic.List<UnityEngine.GameObject> ret = obj.m_AroundList;
			// PushObject receives the List<GameObject> reference stored in the field.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AroundList on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_BuildTableId(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Int32 ret = obj.m_BuildTableId;
			// m_BuildTableId is pushed as a plain Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BuildTableId on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_SelectUIName(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.String ret = obj.m_SelectUIName;
			// lua_pushstring pushes the field's string as a Lua string.
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SelectUIName on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Level(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Int32 ret = obj.m_Level;
			// m_Level is pushed as a plain Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Level on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_RemainTime(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Int32 ret = obj.m_RemainTime;
			// m_RemainTime is pushed as a plain Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RemainTime on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_IsCanMove(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Boolean ret = obj.m_IsCanMove;
			// The Boolean is pushed as a Lua boolean, so Lua sees true or false rather than 1 or
			// 0.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_IsCanMove on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_UIOffsetTop(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Single ret = obj.m_UIOffsetTop;
			// lua_pushnumber widens the float to a double, so 1.1f reaches Lua as
			// 1.10000002384186, and an exact Lua comparison against 1.1 is false.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_UIOffsetTop on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_UIOffsetBottom(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			System.Single ret = obj.m_UIOffsetBottom;
			// m_UIOffsetBottom is widened to a double the same way as m_UIOffsetTop.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_UIOffsetBottom on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_GridX(System.IntPtr L)
	{
		// Setters read the new value from index 2 and return 0, so an assignment in Lua produces
		// no results.
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// This is the same truncating cast as UpdateUniid: assigning m_GridX = 2.5 stores 2,
			// and assigning -0.5 stores 0.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_GridX = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_GridX on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_GridZ(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_GridZ is truncated the same way as m_GridX.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_GridZ = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_GridZ on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Width(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_Width is also truncated to an Int32 on assignment.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_Width = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Width on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Height(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_Height is also truncated to an Int32 on assignment.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_Height = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Height on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_BuildType(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// The value at index 2 is checked against HOME_BUILD_TYPE through CheckObject before
			// the cast, so a value of another type raises an error before the field is touched.
			HOME_BUILD_TYPE arg0 = (HOME_BUILD_TYPE)LuaInterface.ToLua.CheckObject(L, 2, typeof(HOME_BUILD_TYPE));
			obj.m_BuildType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BuildType on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_ClickStatus(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// HOME_CLICK_STATUS is checked the same way before assignment.
			HOME_CLICK_STATUS arg0 = (HOME_CLICK_STATUS)LuaInterface.ToLua.CheckObject(L, 2, typeof(HOME_CLICK_STATUS));
			obj.m_ClickStatus = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ClickStatus on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_CreateType(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// HOME_CREATE_TYPE is checked the same way before assignment.
			HOME_CREATE_TYPE arg0 = (HOME_CREATE_TYPE)LuaInterface.ToLua.CheckObject(L, 2, typeof(HOME_CREATE_TYPE));
			obj.m_CreateType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CreateType on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_RunStatus(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// HOME_RUN_STATUS is checked the same way before assignment.
			HOME_RUN_STATUS arg0 = (HOME_RUN_STATUS)LuaInterface.ToLua.CheckObject(L, 2, typeof(HOME_RUN_STATUS));
			obj.m_RunStatus = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RunStatus on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_UiObj(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// CheckUnityObject validates the value at index 2 against GameObject before it is
			// stored in m_UiObj.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.m_UiObj = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_UiObj on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Uniid(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_Uniid is set through the same truncating int cast.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_Uniid = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Uniid on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_AroundList(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// The value at index 2 is checked against List<GameObject>, and the field is then
			// pointed at that object, replacing the list reference the entity held before.
			System.Collections.Generic.List<UnityEngine.GameObject> arg0 = (System.Collections.Generic.List<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.GameObject>));
			obj.m_AroundList = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AroundList on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_BuildTableId(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_BuildTableId is set through the same truncating int cast.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_BuildTableId = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BuildTableId on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_SelectUIName(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// CheckString reads argument 2 as a string for m_SelectUIName.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.m_SelectUIName = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SelectUIName on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Level(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_Level is set through the same truncating int cast.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_Level = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Level on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_RemainTime(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_RemainTime is set through the same truncating int cast, so a fractional value from
			// Lua loses its fraction.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_RemainTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RemainTime on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_IsCanMove(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// luaL_checkboolean reads argument 2 as a Lua boolean for m_IsCanMove.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_IsCanMove = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_IsCanMove on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_UIOffsetTop(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// The double from Lua is narrowed to float, so 0.3 is stored as 0.300000011920929 and
			// reads back through the getter with that value.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_UIOffsetTop = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_UIOffsetTop on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_UIOffsetBottom(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntity obj = (HomeEntity)o;
			// m_UIOffsetBottom is narrowed to float the same way as m_UIOffsetTop.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_UIOffsetBottom = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// As in every accessor, a nil instance produces the fixed nil-index message and any
			// other exception passes its own message to Lua.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_UIOffsetBottom on a nil value" : e.Message);
		}
	}
}
