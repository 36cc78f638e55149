/*
 * Exposes AnimatorBehaviour to Lua through tolua: Register declares the Lua class and binds a name
 * to each static callback, and each callback pulls its arguments from the Lua stack, calls the
 * matching C# member and pushes any result back. Method callbacks check the exact argument count,
 * with the object itself in slot 1, before reading typed arguments. Field and property accessors
 * read slot 1 without a type check, so a nil receiver surfaces as a readable "on a nil value"
 * message. Every callback turns a thrown exception into a Lua error instead of letting it cross
 * into native code.
 */
using System;

public class AnimatorBehaviourWrap 
{
	public AnimatorBehaviourWrap()
	{

	}

	/// <summary>
	/// Binds methods, the two metamethods and the three accessor pairs under the names Lua code
	/// uses; BeginClass and EndClass must bracket every RegFunction and RegVar call.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing MonoBehaviour as the base type ties this class to the MonoBehaviour bindings.
		L.BeginClass(typeof(AnimatorBehaviour), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("AddAnimator", new LuaInterface.LuaCSFunction(AddAnimator));
		L.RegFunction("RemoveAnimator", new LuaInterface.LuaCSFunction(RemoveAnimator));
		L.RegFunction("SetSpeed", new LuaInterface.LuaCSFunction(SetSpeed));
		L.RegFunction("CrossFade", new LuaInterface.LuaCSFunction(CrossFade));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(Play));
		L.RegFunction("GetAnimLen", new LuaInterface.LuaCSFunction(GetAnimLen));
		L.RegFunction("GetAnimByName", new LuaInterface.LuaCSFunction(GetAnimByName));
		// Maps Lua's == on two of these objects to op_Equality, and tostring to the shared ToLua
		// helper.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so Lua can both read and assign m_animator,
		// m_listChildAnimator and speed.
		L.RegVar("m_animator", new LuaInterface.LuaCSFunction(get_m_animator), new LuaInterface.LuaCSFunction(set_m_animator));
		L.RegVar("m_listChildAnimator", new LuaInterface.LuaCSFunction(get_m_listChildAnimator), new LuaInterface.LuaCSFunction(set_m_listChildAnimator));
		L.RegVar("speed", new LuaInterface.LuaCSFunction(get_speed), new LuaInterface.LuaCSFunction(set_speed));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback of the LuaCSFunction delegate type;
	/// every callback below carries it and returns the number of values it pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddAnimator(IntPtr L)
	{
		try
		{
			// The count includes the receiver, so obj:AddAnimator(a) in Lua arrives as two stack
			// values.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AnimatorBehaviour obj = (AnimatorBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AnimatorBehaviour));
			// CheckUnityObject rejects a slot whose value is not an Animator before the C# method
			// is called.
			UnityEngine.Animator arg0 = (UnityEngine.Animator)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Animator));
			obj.AddAnimator(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			// Converts the exception into a Lua error raised in the calling script.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveAnimator(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AnimatorBehaviour obj = (AnimatorBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AnimatorBehaviour));
			UnityEngine.Animator arg0 = (UnityEngine.Animator)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Animator));
			obj.RemoveAnimator(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSpeed(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AnimatorBehaviour obj = (AnimatorBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AnimatorBehaviour));
			// Lua numbers are doubles, so the value is narrowed to float here.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetSpeed(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CrossFade(IntPtr L)
	{
		try
		{
			// Five slots: the receiver plus the name, two floats and an int.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			AnimatorBehaviour obj = (AnimatorBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AnimatorBehaviour));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// The double-to-int cast truncates toward zero, so a Lua value of 2.7 arrives as 2 and
			// -1.5 as -1.
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			obj.CrossFade(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			// Four slots: the receiver, a name, an int and a float.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			AnimatorBehaviour obj = (AnimatorBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AnimatorBehaviour));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Same truncation as in CrossFade: 0.9 from Lua becomes 0.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.Play(arg0, arg1, arg2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetAnimLen(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AnimatorBehaviour obj = (AnimatorBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AnimatorBehaviour));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			float o = obj.GetAnimLen(arg0);
			// Returns 1 because exactly one number, the length, was left on the stack.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetAnimByName(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AnimatorBehaviour obj = (AnimatorBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AnimatorBehaviour));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.AnimationClip o = obj.GetAnimByName(arg0);
			// The clip goes back through the generic Push overload, which handles Unity objects.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used rather than a typed check, so either side may be nil or any Unity
			// object; a value that is not a UnityEngine.Object makes the cast throw and is
			// reported through the catch.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's == operator, so a destroyed object compares equal to nil.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_animator(IntPtr L)
	{
        // Declared outside the try so the catch can tell a nil receiver from other failures.
        object o = null;

		try
		{
            // No type check is made here; with a nil receiver o stays null, reading the field
            // throws NullReferenceException, and the catch reports "attempt to index m_animator on
            // a nil value".
            o = LuaInterface.ToLua.ToObject(L, 1);
			AnimatorBehaviour obj = (AnimatorBehaviour)o;
			UnityEngine.Animator ret = obj.m_animator;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
            return LuaInterface.LuaDLL.toluaL_exception(L, e,  o == null ? "attempt to index m_animator on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_listChildAnimator(IntPtr L)
	{
        object o = null;

		try
		{
            o = LuaInterface.ToLua.ToObject(L, 1);
			AnimatorBehaviour obj = (AnimatorBehaviour)o;
			System.Collections.Generic.List<UnityEngine.Animator> ret = obj.m_listChildAnimator;
			// The list is pushed with PushObject, not the Unity-object Push used for m_animator.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
            return LuaInterface.LuaDLL.toluaL_exception(L, e,  o == null ? "attempt to index m_listChildAnimator on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_speed(IntPtr L)
	{
        object o = null;

		try
		{
            o = LuaInterface.ToLua.ToObject(L, 1);
			AnimatorBehaviour obj = (AnimatorBehaviour)o;
			float ret = obj.speed;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
            return LuaInterface.LuaDLL.toluaL_exception(L, e,  o == null ? "attempt to index speed on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_animator(IntPtr L)
	{
        object o = null;

		try
		{
            o = LuaInterface.ToLua.ToObject(L, 1);
			AnimatorBehaviour obj = (AnimatorBehaviour)o;
			// Only the value is type-checked; the receiver follows the same unchecked path as the
			// getters.
			UnityEngine.Animator arg0 = (UnityEngine.Animator)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Animator));
			obj.m_animator = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
            return LuaInterface.LuaDLL.toluaL_exception(L, e,  o == null ? "attempt to index m_animator on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_listChildAnimator(IntPtr L)
	{
        object o = null;

		try
		{
            o = LuaInterface.ToLua.ToObject(L, 1);
			AnimatorBehaviour obj = (AnimatorBehaviour)o;
			// CheckObject requires the exact generic list type, so another kind of value in slot 2
			// raises an error.
			System.Collections.Generic.List<UnityEngine.Animator> arg0 = (System.Collections.Generic.List<UnityEngine.Animator>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Animator>));
			obj.m_listChildAnimator = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
            return LuaInterface.LuaDLL.toluaL_exception(L, e,  o == null ? "attempt to index m_listChildAnimator on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_speed(IntPtr L)
	{
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            AnimatorBehaviour obj = (AnimatorBehaviour)o;
            // The number is narrowed from double to float before assignment, as in SetSpeed.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.speed = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index speed on a nil value" : e.Message);
        }
	}
}
