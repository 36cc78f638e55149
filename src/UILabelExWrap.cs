/*
 * Exposes UILabelEx to Lua scripts through the ToLua binding layer. Register declares the class,
 * with UILabel as its base, and maps each Lua-visible name to one of the static callbacks below.
 * Each callback reads its arguments from the Lua stack behind the IntPtr state, calls the matching
 * UILabelEx member, and pushes any result. It returns the number of values it pushed. Every
 * exception is caught and handed to toluaL_exception, so a C# failure becomes a Lua error instead
 * of unwinding through native Lua frames.
 */
using System;
using LuaInterface;

public class UILabelExWrap
{
	public static void Register(LuaState L)
	{
		// Naming UILabel as the base type lets Lua scripts reach members registered for UILabel on
		// a UILabelEx value, alongside the ones added here.
		L.BeginClass(typeof(UILabelEx), typeof(UILabel), null);
		L.RegFunction("ProcessText", new LuaCSFunction(UILabelExWrap.ProcessText));
		L.RegFunction("ChangeLabel", new LuaCSFunction(UILabelExWrap.ChangeLabel));
		L.RegFunction("CalculateTheLastPosition", new LuaCSFunction(UILabelExWrap.CalculateTheLastPosition));
		L.RegFunction("FindFacePosition", new LuaCSFunction(UILabelExWrap.FindFacePosition));
		L.RegFunction("HandleEquip", new LuaCSFunction(UILabelExWrap.HandleEquip));
		L.RegFunction("CheckEquipName", new LuaCSFunction(UILabelExWrap.CheckEquipName));
		L.RegFunction("HandleShowText", new LuaCSFunction(UILabelExWrap.HandleShowText));
		L.RegFunction("HandleNormalText", new LuaCSFunction(UILabelExWrap.HandleNormalText));
		L.RegFunction("ClearColor", new LuaCSFunction(UILabelExWrap.ClearColor));
		// Lua's == on two wrapped objects lands in op_Equality, so comparison follows
		// UnityEngine.Object equality rather than raw userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(UILabelExWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter: reading label.isNewLineByWord in Lua runs the
		// get_ callback, and assigning to it runs the set_ callback.
		L.RegVar("isNewLineByWord", new LuaCSFunction(UILabelExWrap.get_isNewLineByWord), new LuaCSFunction(UILabelExWrap.set_isNewLineByWord));
		L.RegVar("isShowEquip", new LuaCSFunction(UILabelExWrap.get_isShowEquip), new LuaCSFunction(UILabelExWrap.set_isShowEquip));
		L.RegVar("EquipText", new LuaCSFunction(UILabelExWrap.get_EquipText), new LuaCSFunction(UILabelExWrap.set_EquipText));
		L.RegVar("EquipName", new LuaCSFunction(UILabelExWrap.get_EquipName), new LuaCSFunction(UILabelExWrap.set_EquipName));
		L.RegVar("EquipQuality", new LuaCSFunction(UILabelExWrap.get_EquipQuality), new LuaCSFunction(UILabelExWrap.set_EquipQuality));
		// EndClass closes the block opened by BeginClass; every RegFunction and RegVar call must
		// sit between the two.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a target for calls coming back from native Lua code, which
	/// ahead-of-time compiled platforms need for callbacks passed as LuaCSFunction delegates.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ProcessText(IntPtr L)
	{
		int result;
		try
		{
			// The only expected argument is the instance itself, which Lua supplies as argument 1
			// under colon syntax; label:ProcessText() passes exactly one, while
			// label:ProcessText(x) fails the count check.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject throws when slot 1 is not a UILabelEx, and the catch below turns that
			// into a Lua error.
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			uILabelEx.ProcessText();
			// Zero tells Lua that nothing was pushed, so the call yields no values.
			result = 0;
		}
		catch (Exception e)
		{
			// The value returned by toluaL_exception is passed straight back as this callback's
			// result.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeLabel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			UnityEngine.Vector3[] o = uILabelEx.ChangeLabel();
			// The Vector3 array is pushed as one Lua value, which is why the count is 1 rather
			// than the array length.
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CalculateTheLastPosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			UnityEngine.Vector2 v = uILabelEx.CalculateTheLastPosition();
			// The Vector2 goes back as a single pushed value.
			ToLua.Push(L, v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindFacePosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			int[] o = uILabelEx.FindFacePosition();
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HandleEquip(IntPtr L)
	{
		int result;
		try
		{
			// Two arguments are expected, the instance and the text; label:HandleEquip(s) supplies
			// both under colon syntax.
			ToLua.CheckArgsCount(L, 2);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			string str = ToLua.CheckString(L, 2);
			string str2 = uILabelEx.HandleEquip(str);
			LuaDLL.lua_pushstring(L, str2);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckEquipName(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			string text = ToLua.CheckString(L, 2);
			// The C# bool becomes a Lua boolean, so Lua code can test it directly in an if.
			bool value = uILabelEx.CheckEquipName(text);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HandleShowText(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			string str = ToLua.CheckString(L, 2);
			string str2 = uILabelEx.HandleShowText(str);
			LuaDLL.lua_pushstring(L, str2);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HandleNormalText(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			string str = ToLua.CheckString(L, 2);
			string str2 = uILabelEx.HandleNormalText(str);
			LuaDLL.lua_pushstring(L, str2);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearColor(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILabelEx uILabelEx = (UILabelEx)ToLua.CheckObject(L, 1, typeof(UILabelEx));
			string text = ToLua.CheckString(L, 2);
			string str = uILabelEx.ClearColor(text);
			LuaDLL.lua_pushstring(L, str);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used rather than CheckObject, so either side may be any wrapped object
			// or nil, not only a UILabelEx.
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so Unity's overloaded == applies;
			// under it, a destroyed object compares equal to null.
			bool value = x == y;
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isNewLineByWord(IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil receiver apart from any
		// other failure.
		object obj = null;
		int result;
		try
		{
			// Property accessors skip the argument-count check; on a field read, Lua supplies the
			// indexed object in slot 1.
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			bool value = uILabelEx.isNewLineByWord;
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			// When slot 1 holds nil, obj stays null and the member access throws. The message is
			// then replaced with the indexing message, so reading x.isNewLineByWord with x nil
			// reports the field name instead of a null-reference text.
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index isNewLineByWord on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isShowEquip(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			bool value = uILabelEx.isShowEquip;
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index isShowEquip on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EquipText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			string equipText = uILabelEx.EquipText;
			LuaDLL.lua_pushstring(L, equipText);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EquipText on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EquipName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			string equipName = uILabelEx.EquipName;
			LuaDLL.lua_pushstring(L, equipName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EquipName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EquipQuality(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			int equipQuality = uILabelEx.EquipQuality;
			// The int is pushed with lua_pushinteger, so Lua receives a whole number.
			LuaDLL.lua_pushinteger(L, equipQuality);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EquipQuality on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isNewLineByWord(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			// The new value comes from slot 2, after the object in slot 1, matching Lua's
			// assignment order for obj.field = value.
			bool isNewLineByWord = LuaDLL.luaL_checkboolean(L, 2);
			uILabelEx.isNewLineByWord = isNewLineByWord;
			// Setters push nothing, so the count is zero.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index isNewLineByWord on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isShowEquip(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			bool isShowEquip = LuaDLL.luaL_checkboolean(L, 2);
			uILabelEx.isShowEquip = isShowEquip;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index isShowEquip on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EquipText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			// CheckString raises an error when slot 2 does not hold an acceptable string value, so
			// the field is left unchanged on bad input.
			string equipText = ToLua.CheckString(L, 2);
			uILabelEx.EquipText = equipText;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EquipText on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EquipName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			string equipName = ToLua.CheckString(L, 2);
			uILabelEx.EquipName = equipName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EquipName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EquipQuality(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILabelEx uILabelEx = (UILabelEx)obj;
			// luaL_checknumber returns a double, and the cast truncates toward zero: assigning 2.7
			// from Lua stores 2, and -2.7 stores -2.
			int equipQuality = (int)LuaDLL.luaL_checknumber(L, 2);
			uILabelEx.EquipQuality = equipQuality;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EquipQuality on a nil value");
		}
		return result;
	}
}
