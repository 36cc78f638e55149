/*
 * Binds SkillActionEffectSM into Lua as a subclass of SkillAction, exposing a constructor, SetAnim
 * plus the four lifecycle calls, a tostring metamethod and six fields that scripts can read and
 * write. Method callbacks check the argument count and the receiver type before calling through.
 * Field accessors take the receiver from index 1 without a type check and rely on the cast and the
 * catch block to report a bad receiver. Getters push one value and return 1, while setters and
 * methods return 0, following the Lua C function rule that the return value is the number of
 * results left on the stack.
 */
using System;
using LuaInterface;

public class SkillActionEffectSMWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionEffectSM), typeof(SkillAction), null);
		L.RegFunction("SetAnim", SetAnim);
		L.RegFunction("OnPlay", OnPlay);
		L.RegFunction("OnRelease", OnRelease);
		L.RegFunction("Interrupt", Interrupt);
		L.RegFunction("OnUpdate", OnUpdate);
		L.RegFunction("New", _CreateSkillActionEffectSM);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_effectName", get_m_effectName, set_m_effectName);
		L.RegVar("m_effectPoint", get_m_effectPoint, set_m_effectPoint);
		L.RegVar("bAttackRole", get_bAttackRole, set_bAttackRole);
		L.RegVar("skillLv", get_skillLv, set_skillLv);
		L.RegVar("damage_formula", get_damage_formula, set_damage_formula);
		L.RegVar("m_effectObjs", get_m_effectObjs, set_m_effectObjs);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as one that native Lua code calls back into,
	/// which ahead-of-time compiled builds need in order to create an entry point for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectSM(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument at all is rejected, so New() succeeds but New(x) raises the
			// invalid-arguments error.
			if (count == 0)
			{
				SkillActionEffectSM obj = new SkillActionEffectSM();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectSM.New");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnim(IntPtr L)
	{
		try
		{
			// Expects exactly the receiver and one value in slot 2, as in effect:SetAnim(name). A
			// dot-syntax call without the receiver has only one slot and fails the count check.
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectSM obj = (SkillActionEffectSM)ToLua.CheckObject(L, 1, typeof(SkillActionEffectSM));
			string anim = ToLua.CheckString(L, 2);
			obj.SetAnim(anim);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPlay(IntPtr L)
	{
		try
		{
			// A count of 1 means the receiver alone, so scripts call effect:OnPlay(). CheckObject
			// then raises if that slot does not hold a SkillActionEffectSM.
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)ToLua.CheckObject(L, 1, typeof(SkillActionEffectSM));
			obj.OnPlay();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRelease(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)ToLua.CheckObject(L, 1, typeof(SkillActionEffectSM));
			obj.OnRelease();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Interrupt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)ToLua.CheckObject(L, 1, typeof(SkillActionEffectSM));
			obj.Interrupt();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		try
		{
			// The receiver plus the elapsed time make two slots. The Lua double is narrowed to
			// float before OnUpdate sees it.
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectSM obj = (SkillActionEffectSM)ToLua.CheckObject(L, 1, typeof(SkillActionEffectSM));
			float dif = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.OnUpdate(dif);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_effectName(IntPtr L)
	{
		// Kept outside the try so the catch can inspect it. A nil receiver casts to null without
		// error and only the field read throws, which produces the nil-index message; a receiver
		// of another type fails the cast and its own message is passed on.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			string ret = obj.m_effectName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_effectPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			string ret = obj.m_effectPoint;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bAttackRole(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			bool ret = obj.bAttackRole;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bAttackRole on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_skillLv(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			int ret = obj.skillLv;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index skillLv on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_damage_formula(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			string ret = obj.damage_formula;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index damage_formula on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_effectObjs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			System.Collections.Generic.List<UnityEngine.GameObject> ret = obj.m_effectObjs;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectObjs on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// The receiver is fetched and cast before slot 2 is read. With a nil receiver the null cast
	/// succeeds, CheckString still runs, and the failure only comes from the assignment, which the
	/// catch reports as indexing nil.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_effectName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_effectName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_effectPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_effectPoint = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bAttackRole(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			// The value in slot 2 is read with luaL_checkboolean before the field is touched, so
			// the flag is only assigned once that check returns.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.bAttackRole = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bAttackRole on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_skillLv(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			// The Lua number is cast to int, which drops the fraction toward zero: setting skillLv
			// = 3.7 stores 3, and -1.5 stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.skillLv = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index skillLv on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_damage_formula(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.damage_formula = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index damage_formula on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_effectObjs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectSM obj = (SkillActionEffectSM)o;
			// The receiver cast above has already run, so a wrong-typed receiver is reported
			// before the list argument is examined. Slot 2 must then hold a List<GameObject> for
			// CheckObject to accept it.
			System.Collections.Generic.List<UnityEngine.GameObject> arg0 = (System.Collections.Generic.List<UnityEngine.GameObject>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.GameObject>));
			obj.m_effectObjs = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectObjs on a nil value" : e.Message);
		}
	}
}
