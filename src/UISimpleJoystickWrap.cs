/*
 * Exposes the UISimpleJoystick component to Lua scripts through the ToLua runtime. Register builds
 * a Lua class table whose entries point at the static callbacks below. Each callback receives the
 * raw Lua state pointer, reads its arguments from the Lua stack and calls the matching member on
 * UISimpleJoystick. It then pushes any result and returns how many values it pushed. Method
 * callbacks check the argument count first, while property getters and setters read the target
 * object unchecked so that a nil target can surface as an "attempt to index" message. Every
 * callback turns a thrown C# exception into a Lua error through toluaL_exception.
 */
using LuaInterface;

/// <summary>
/// Holds no state and every member is static, because the callbacks are handed to native Lua code
/// as plain function pointers; all context travels in the IntPtr argument.
/// </summary>
public class UISimpleJoystickWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass opens the class table and names MonoBehaviour as its base type. Every
		// RegFunction and RegVar between this call and EndClass is added to that table, so new
		// registrations must stay inside the pair.
		L.BeginClass(typeof(UISimpleJoystick), typeof(UnityEngine.MonoBehaviour), null);
		// IsDragging is registered beside the instance methods, but its callback reaches a static
		// member and accepts zero arguments. Lua must call it with a dot: a colon call also passes
		// self, gives a count of 1 and fails the check.
		L.RegFunction("IsDragging", new LuaCSFunction(IsDragging));
		L.RegFunction("OnDrag", new LuaCSFunction(OnDrag));
		L.RegFunction("DoMoveTurnTo", new LuaCSFunction(DoMoveTurnTo));
		L.RegFunction("OnJump", new LuaCSFunction(OnJump));
		L.RegFunction("OnDragEnd", new LuaCSFunction(OnDragEnd));
		L.RegFunction("OnDragStart", new LuaCSFunction(OnDragStart));
		L.RegFunction("OnPress", new LuaCSFunction(OnPress));
		L.RegFunction("OnPressMask", new LuaCSFunction(OnPressMask));
		L.RegFunction("OnPressAttack", new LuaCSFunction(OnPressAttack));
		L.RegFunction("OnRelease", new LuaCSFunction(OnRelease));
		L.RegFunction("OnClick", new LuaCSFunction(OnClick));
		L.RegFunction("onAnimationOver", new LuaCSFunction(onAnimationOver));
		L.RegFunction("onAnimationAttackOver", new LuaCSFunction(onAnimationAttackOver));
		// __eq and __tostring are Lua metamethods: == between two joystick values runs
		// op_Equality, and tostring() runs ToLua's shared formatter.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so a Lua read of the name runs the get_
		// callback and an assignment runs the set_ callback. Instance is the only static property
		// in this list; the rest are read from a receiver object.
		L.RegVar("Instance", new LuaCSFunction(get_Instance), new LuaCSFunction(set_Instance));
		L.RegVar("interval", new LuaCSFunction(get_interval), new LuaCSFunction(set_interval));
		L.RegVar("targetDis", new LuaCSFunction(get_targetDis), new LuaCSFunction(set_targetDis));
		L.RegVar("MovementRange", new LuaCSFunction(get_MovementRange), new LuaCSFunction(set_MovementRange));
		L.RegVar("SkipTime", new LuaCSFunction(get_SkipTime), new LuaCSFunction(set_SkipTime));
		L.RegVar("JoystickBase", new LuaCSFunction(get_JoystickBase), new LuaCSFunction(set_JoystickBase));
		L.RegVar("Stick", new LuaCSFunction(get_Stick), new LuaCSFunction(set_Stick));
		L.RegVar("JoyStickRot", new LuaCSFunction(get_JoyStickRot), new LuaCSFunction(set_JoyStickRot));
		L.RegVar("AniStick", new LuaCSFunction(get_AniStick), new LuaCSFunction(set_AniStick));
		L.RegVar("StickAttack", new LuaCSFunction(get_StickAttack), new LuaCSFunction(set_StickAttack));
		L.RegVar("objImpedimentSec", new LuaCSFunction(get_objImpedimentSec), new LuaCSFunction(set_objImpedimentSec));
		L.RegVar("force3DTouch", new LuaCSFunction(get_force3DTouch), new LuaCSFunction(set_force3DTouch));
		L.RegVar("canJump", new LuaCSFunction(get_canJump), new LuaCSFunction(set_canJump));
		L.RegVar("hasGuide", new LuaCSFunction(get_hasGuide), new LuaCSFunction(set_hasGuide));
		L.EndClass();
	}

	/// <summary>
	/// Marks the method so ahead-of-time builds such as IL2CPP keep it callable from native code;
	/// every callback here carries it and must stay static for that reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsDragging(System.IntPtr L)
	{
		try
		{
			// Zero arguments are expected because the member is static and needs no receiver.
			ToLua.CheckArgsCount(L, 0);
			bool o = UISimpleJoystick.IsDragging();
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that one value, the boolean just pushed, is the result of the
			// call.
			return 1;
		}
		catch (System.Exception e)
		{
			// Converts the exception into a Lua error for the calling script instead of letting it
			// unwind through the native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnDrag(System.IntPtr L)
	{
		try
		{
			// One argument, the receiver in stack slot 1; CheckObject raises an error if that slot
			// does not hold a UISimpleJoystick.
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.OnDrag();
			// Nothing was pushed, so the Lua call returns no values.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoMoveTurnTo(System.IntPtr L)
	{
		try
		{
			// Two arguments: the receiver in slot 1 and the target position in slot 2.
			ToLua.CheckArgsCount(L, 2);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			// The position is read with ToVector3 rather than a Check call, so what a value of
			// another type turns into depends on that helper.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.DoMoveTurnTo(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnJump(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			// OnJump's boolean result is pushed back unchanged, so the Lua caller receives true or
			// false.
			bool o = obj.OnJump();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnDragEnd(System.IntPtr L)
	{
		try
		{
			// Same shape as OnDrag: only the receiver is checked, then the call is forwarded with
			// no arguments.
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.OnDragEnd();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnDragStart(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.OnDragStart();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPress(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			// The pressed flag comes from slot 2 through a checked boolean read. OnPress and
			// DoMoveTurnTo are the only instance callbacks that take an argument beyond the
			// receiver.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.OnPress(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPressMask(System.IntPtr L)
	{
		try
		{
			// OnPressMask, OnPressAttack, OnRelease and OnClick below all follow this one-argument
			// pattern and push no result.
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.OnPressMask();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPressAttack(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.OnPressAttack();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnRelease(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.OnRelease();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnClick(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.OnClick();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onAnimationOver(System.IntPtr L)
	{
		try
		{
			// The animation-finished callbacks take only the receiver; any work happens inside
			// UISimpleJoystick.
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.onAnimationOver();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onAnimationAttackOver(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)ToLua.CheckObject(L, 1, typeof(UISimpleJoystick));
			obj.onAnimationAttackOver();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Both operands arrive as arguments. ToObject does not check their type, so a
			// non-Unity operand fails the cast below and is reported as a Lua error.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded == rather than plain reference equality; under
			// that operator a destroyed object compares equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		try
		{
			// No receiver is read because the property is static; whatever Instance currently
			// holds is handed to ToLua.Push as the single result.
			ToLua.Push(L, UISimpleJoystick.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_interval(System.IntPtr L)
	{
		// Declared outside the try so the catch can tell a nil receiver apart from other failures.
		object o = null;

		try
		{
			// ToObject reads slot 1 without a type check. A nil receiver yields null, the cast to
			// UISimpleJoystick succeeds on null, and the field access below throws
			// NullReferenceException.
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			float ret = obj.interval;
			// The float field is widened into a Lua number on the way out.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// Example: reading interval on nil leaves o null and reports "attempt to index
			// interval on a nil value". A receiver of some other type sets o, fails the cast, and
			// the exception's own message is reported instead.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index interval on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_targetDis(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			float ret = obj.targetDis;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index targetDis on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MovementRange(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			float ret = obj.MovementRange;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MovementRange on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SkipTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			float ret = obj.SkipTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SkipTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_JoystickBase(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// Object-typed fields go out through ToLua.Push instead of lua_pushnumber; the Stick,
			// JoyStickRot, AniStick, StickAttack and objImpedimentSec getters below do the same.
			UnityEngine.Transform ret = obj.JoystickBase;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index JoystickBase on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Stick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.Transform ret = obj.Stick;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Stick on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_JoyStickRot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.Transform ret = obj.JoyStickRot;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index JoyStickRot on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AniStick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.Animator ret = obj.AniStick;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AniStick on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_StickAttack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.GameObject ret = obj.StickAttack;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index StickAttack on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_objImpedimentSec(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.GameObject ret = obj.objImpedimentSec;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index objImpedimentSec on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_force3DTouch(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// Float getter with the same nil-receiver handling as interval.
			float ret = obj.force3DTouch;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index force3DTouch on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_canJump(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// Boolean fields use lua_pushboolean, so Lua sees true or false rather than a number.
			bool ret = obj.canJump;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index canJump on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hasGuide(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			bool ret = obj.hasGuide;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasGuide on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Instance(System.IntPtr L)
	{
		try
		{
			// Reads the new value from slot 2 and leaves slot 1 unread. CheckUnityObject raises an
			// error for a value that is not a UISimpleJoystick. No nil-receiver message applies
			// because there is no receiver.
			UISimpleJoystick arg0 = (UISimpleJoystick)ToLua.CheckUnityObject(L, 2, typeof(UISimpleJoystick));
			// Replaces the shared static Instance, which later get_Instance calls return.
			UISimpleJoystick.Instance = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_interval(System.IntPtr L)
	{
		object o = null;

		try
		{
			// The receiver is read exactly as in the getters; if slot 1 is nil the cast still
			// succeeds and the assignment throws, so the catch reports the nil-value message.
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// luaL_checknumber returns a double and the cast narrows it to float. For example, 0.1
			// from Lua is stored as the nearest float, about 0.100000001.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.interval = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index interval on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_targetDis(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// Same narrowing applies here and in the MovementRange, SkipTime and force3DTouch
			// setters.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.targetDis = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index targetDis on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MovementRange(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.MovementRange = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MovementRange on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_SkipTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SkipTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SkipTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_JoystickBase(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// Object-typed setters check slot 2 with CheckUnityObject against the field's exact
			// type before assigning. The Stick, JoyStickRot, AniStick, StickAttack and
			// objImpedimentSec setters below do the same.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.JoystickBase = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index JoystickBase on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Stick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.Stick = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Stick on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_JoyStickRot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.JoyStickRot = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index JoyStickRot on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_AniStick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// The value must be an Animator, not just any component, for the check to pass.
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Animator));
			obj.AniStick = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AniStick on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_StickAttack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// GameObject fields are checked as GameObject, so passing a component such as a
			// Transform fails the check.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.StickAttack = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index StickAttack on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_objImpedimentSec(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.objImpedimentSec = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index objImpedimentSec on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_force3DTouch(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// Float setter; the assignment happens only after both the receiver read and the
			// number check have run.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.force3DTouch = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index force3DTouch on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_canJump(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			// Slot 2 is read through a checked boolean read before being stored.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.canJump = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index canJump on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hasGuide(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UISimpleJoystick obj = (UISimpleJoystick)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Last setter; like the others it returns 0 because an assignment yields no Lua
			// values.
			obj.hasGuide = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasGuide on a nil value" : e.Message);
		}
	}
}
