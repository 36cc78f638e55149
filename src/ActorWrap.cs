/*
 * Binds Actor into a Lua state through ToLua. Register declares Actor with
 * UnityEngine.MonoBehaviour as its base and adds twenty methods, __eq, __tostring, and a getter
 * and setter for each of eighteen fields. The method callbacks fetch the receiver with
 * ToLua.CheckObject, which checks its type, and their argument counts include that receiver. The
 * field accessors take index 1 with ToLua.ToObject and a plain cast. Calls that take a SkillBase
 * by ref push the skill back after the call, so the script gets whatever the C# method left in the
 * variable. Every body catches exceptions and passes them to LuaDLL.toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes Actor, the base of every battle controller, to Lua: the members that only scripts call or set
/// (damage, skills, buffs, labels and the fields the scripts fill in). MonsterControllerWrap, PvpControllerWrap,
/// PlayerControllerWrap and PetControllerWrap name Actor as their base, so their objects find these members too.
/// </summary>
public class ActorWrap
{
	/// <summary>
	/// All registrations must stay between BeginClass and EndClass. The string given to RegFunction
	/// or RegVar is the name scripts use, so renaming one here breaks every script that calls the
	/// old name.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Actor), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Init", new LuaCSFunction(Init));
		L.RegFunction("DealDamage", new LuaCSFunction(DealDamage));
		L.RegFunction("AddSkill", new LuaCSFunction(AddSkill));
		L.RegFunction("updateNormalSkill", new LuaCSFunction(updateNormalSkill));
		L.RegFunction("updateEnergySkill", new LuaCSFunction(updateEnergySkill));
		L.RegFunction("removeEnergySkill", new LuaCSFunction(removeEnergySkill));
		L.RegFunction("resetSkillCd", new LuaCSFunction(resetSkillCd));
		L.RegFunction("interruptSkillWarning", new LuaCSFunction(interruptSkillWarning));
		L.RegFunction("loadActionEffect", new LuaCSFunction(loadActionEffect));
		L.RegFunction("showBeheadLabel", new LuaCSFunction(showBeheadLabel));
		L.RegFunction("showAddBloodLabel", new LuaCSFunction(showAddBloodLabel));
		L.RegFunction("showAddPlayerBloodLabel", new LuaCSFunction(showAddPlayerBloodLabel));
		L.RegFunction("showLabel", new LuaCSFunction(showLabel));
		L.RegFunction("backCityStatus", new LuaCSFunction(backCityStatus));
		L.RegFunction("setAIPause", new LuaCSFunction(setAIPause));
		L.RegFunction("CopyValue", new LuaCSFunction(CopyValue));
		L.RegFunction("SetDestination", new LuaCSFunction(SetDestination));
		L.RegFunction("GetPet", new LuaCSFunction(GetPet));
		L.RegFunction("addBuff", new LuaCSFunction(addBuff));
		L.RegFunction("setAttrValue", new LuaCSFunction(setAttrValue));
		// __eq makes == in Lua compare two actors through UnityEngine.Object's operator rather
		// than by userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_actorType", new LuaCSFunction(get_m_actorType), new LuaCSFunction(set_m_actorType));
		L.RegVar("m_uniqueId", new LuaCSFunction(get_m_uniqueId), new LuaCSFunction(set_m_uniqueId));
		L.RegVar("m_monsterId", new LuaCSFunction(get_m_monsterId), new LuaCSFunction(set_m_monsterId));
		L.RegVar("m_roomId", new LuaCSFunction(get_m_roomId), new LuaCSFunction(set_m_roomId));
		L.RegVar("m_ai_type", new LuaCSFunction(get_m_ai_type), new LuaCSFunction(set_m_ai_type));
		L.RegVar("m_luaAISkillId", new LuaCSFunction(get_m_luaAISkillId), new LuaCSFunction(set_m_luaAISkillId));
		L.RegVar("m_skill_chance", new LuaCSFunction(get_m_skill_chance), new LuaCSFunction(set_m_skill_chance));
		L.RegVar("_view_distance", new LuaCSFunction(get__view_distance), new LuaCSFunction(set__view_distance));
		L.RegVar("_pursuit_distance", new LuaCSFunction(get__pursuit_distance), new LuaCSFunction(set__pursuit_distance));
		L.RegVar("m_scale", new LuaCSFunction(get_m_scale), new LuaCSFunction(set_m_scale));
		L.RegVar("m_high", new LuaCSFunction(get_m_high), new LuaCSFunction(set_m_high));
		L.RegVar("m_bloodLabelHigh", new LuaCSFunction(get_m_bloodLabelHigh), new LuaCSFunction(set_m_bloodLabelHigh));
		L.RegVar("m_ground_height", new LuaCSFunction(get_m_ground_height), new LuaCSFunction(set_m_ground_height));
		L.RegVar("m_bInNormalDungeon", new LuaCSFunction(get_m_bInNormalDungeon), new LuaCSFunction(set_m_bInNormalDungeon));
		L.RegVar("m_bOpenMinimap", new LuaCSFunction(get_m_bOpenMinimap), new LuaCSFunction(set_m_bOpenMinimap));
		L.RegVar("m_bGuildBossFin", new LuaCSFunction(get_m_bGuildBossFin), new LuaCSFunction(set_m_bGuildBossFin));
		L.RegVar("m_bAutoOpenDoor", new LuaCSFunction(get_m_bAutoOpenDoor), new LuaCSFunction(set_m_bAutoOpenDoor));
		L.RegVar("m_surviveTime", new LuaCSFunction(get_m_surviveTime), new LuaCSFunction(set_m_surviveTime));
		L.EndClass();
	}

	/// <summary>
	/// The only argument is the receiver, as obj:Init() passes it, so the count check is 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			obj.Init();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DealDamage(IntPtr L)
	{
		try
		{
			// Eight stack slots: the receiver, the other actor, three booleans, a float and two
			// ints. Each slot is read with a check for its type, so one wrong slot fails the whole
			// call before DealDamage runs.
			ToLua.CheckArgsCount(L, 8);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			Actor arg0 = (Actor)ToLua.CheckObject(L, 2, typeof(Actor));
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			// The casts to int truncate toward zero, so 12.9 arrives as 12 and -3.5 as -3.
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
			obj.DealDamage(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddSkill(IntPtr L)
	{
		try
		{
			// AddSkill takes the skill by ref, so after the call arg1 may hold a different
			// SkillBase. Pushing arg1 afterwards returns that object, which is not always the one
			// the script passed in.
			ToLua.CheckArgsCount(L, 3);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			SkillBase arg1 = (SkillBase)ToLua.CheckObject(L, 3, typeof(SkillBase));
			obj.AddSkill(arg0, ref arg1);
			ToLua.PushObject(L, arg1);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateNormalSkill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			SkillBase arg0 = (SkillBase)ToLua.CheckObject(L, 2, typeof(SkillBase));
			// Lua has no ref parameters, so the updated variable comes back as the single return
			// value. A script that ignores the result keeps its old reference.
			obj.updateNormalSkill(ref arg0);
			ToLua.PushObject(L, arg0);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateEnergySkill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			SkillBase arg0 = (SkillBase)ToLua.CheckObject(L, 2, typeof(SkillBase));
			// Same ref pattern as updateNormalSkill: the script sees the energy skill the method
			// left in arg0 only through this return value.
			obj.updateEnergySkill(ref arg0);
			ToLua.PushObject(L, arg0);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeEnergySkill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			obj.removeEnergySkill();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetSkillCd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			// Truncated to int like every int slot here, so 2.5 becomes 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.resetSkillCd(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int interruptSkillWarning(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			obj.interruptSkillWarning();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadActionEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			string arg0 = ToLua.CheckString(L, 2);
			// Slot 3 is checked as a UnityEngine.GameObject specifically, so passing a component
			// or a Transform fails here.
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			obj.loadActionEffect(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showBeheadLabel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			obj.showBeheadLabel();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showAddBloodLabel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.showAddBloodLabel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showAddPlayerBloodLabel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.showAddPlayerBloodLabel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showLabel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			// Slot 4 is read with ToLua.ToColor, without the Check call that the two string slots
			// before it get.
			UnityEngine.Color arg2 = ToLua.ToColor(L, 4);
			obj.showLabel(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int backCityStatus(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			obj.backCityStatus();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAIPause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setAIPause(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CopyValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			// The argument has to be a C# Dictionary<string, string> object, because CheckObject
			// is asked for exactly that type.
			System.Collections.Generic.Dictionary<string, string> arg0 = (System.Collections.Generic.Dictionary<string, string>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, string>));
			obj.CopyValue(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDestination(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			// Slot 2 is read with ToLua.ToVector3, again without a Check call.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.SetDestination(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPet(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			// GetPet returns an array, and ToLua.Push hands the whole Actor[] to Lua as one value,
			// so the call has a single result.
			Actor[] o = obj.GetPet();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addBuff(IntPtr L)
	{
		try
		{
			// Seven slots: the receiver, two ints, a float, two strings and a final int. The float
			// is narrowed from Lua's double.
			ToLua.CheckArgsCount(L, 7);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			string arg3 = ToLua.CheckString(L, 5);
			string arg4 = ToLua.CheckString(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			obj.addBuff(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAttrValue(IntPtr L)
	{
		try
		{
			// The attribute is chosen by the string in slot 2 and set to the number in slot 3,
			// which is narrowed to float.
			ToLua.CheckArgsCount(L, 3);
			Actor obj = (Actor)ToLua.CheckObject(L, 1, typeof(Actor));
			string arg0 = ToLua.CheckString(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.setAttrValue(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Neither side is type-checked as an Actor. Both are fetched with ToObject and cast to
	/// UnityEngine.Object, so comparing an actor with a non-Unity object throws and becomes a Lua
	/// error. UnityEngine.Object's == treats a destroyed object as equal to null, so a destroyed
	/// actor compares equal to a null operand.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Field getters use ToObject and a cast instead of CheckObject, so the only checks are the
	/// cast itself and the null test in the catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_actorType(IntPtr L)
	{
		// o is declared before the try so that the catch can tell a nil receiver apart and name
		// the field in its message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			ActorType ret = obj.m_actorType;
			// The enum is pushed through ToLua.Push as an ActorType, which is the form
			// set_m_actorType reads back with CheckObject.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_actorType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_uniqueId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			string ret = obj.m_uniqueId;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_uniqueId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_monsterId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			int ret = obj.m_monsterId;
			// The int widens to a double for Lua, and every int value fits a double exactly, so
			// ids read back unchanged.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_monsterId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_roomId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			int ret = obj.m_roomId;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_roomId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_ai_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			int ret = obj.m_ai_type;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ai_type on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_luaAISkillId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			int ret = obj.m_luaAISkillId;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_luaAISkillId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_skill_chance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// The float widens to double, so a value set from Lua as 0.3 reads back as the double
			// nearest 0.3f, not 0.3.
			float ret = obj.m_skill_chance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skill_chance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__view_distance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float ret = obj._view_distance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _view_distance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__pursuit_distance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float ret = obj._pursuit_distance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _pursuit_distance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float ret = obj.m_scale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_scale on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_high(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float ret = obj.m_high;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_high on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bloodLabelHigh(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float ret = obj.m_bloodLabelHigh;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bloodLabelHigh on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_ground_height(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float ret = obj.m_ground_height;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ground_height on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bInNormalDungeon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			bool ret = obj.m_bInNormalDungeon;
			// The bool is pushed as a Lua boolean, so scripts test it directly rather than against
			// 0 or 1.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bInNormalDungeon on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bOpenMinimap(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			bool ret = obj.m_bOpenMinimap;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bOpenMinimap on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bGuildBossFin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			bool ret = obj.m_bGuildBossFin;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bGuildBossFin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bAutoOpenDoor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			bool ret = obj.m_bAutoOpenDoor;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bAutoOpenDoor on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_actorType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// Slot 2 must hold an ActorType object of the kind get_m_actorType pushes, and the
			// cast unboxes it.
			ActorType arg0 = (ActorType)ToLua.CheckObject(L, 2, typeof(ActorType));
			obj.m_actorType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_actorType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_uniqueId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// Slot 2 is read with CheckString, so a number or table passed here does not reach the
			// field.
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_uniqueId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_uniqueId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_monsterId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// The cast truncates, so setting m_monsterId to 1001.7 stores 1001.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_monsterId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_monsterId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_roomId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// The room id is truncated the same way, so -1.5 stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_roomId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_roomId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_ai_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_ai_type = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ai_type on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_luaAISkillId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_luaAISkillId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_luaAISkillId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_skill_chance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// There is no range check; the number is narrowed to float and stored as given.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_skill_chance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skill_chance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__view_distance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj._view_distance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _view_distance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__pursuit_distance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// There is no check against _view_distance or any other field, so the two distances
			// can be set in any order and to any values.
			obj._pursuit_distance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _pursuit_distance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_scale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_scale on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_high(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_high = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_high on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bloodLabelHigh(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_bloodLabelHigh = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bloodLabelHigh on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_ground_height(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_ground_height = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ground_height on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bInNormalDungeon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// Bool fields take their value from slot 2 through luaL_checkboolean, unlike the
			// number slots.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bInNormalDungeon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bInNormalDungeon on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bOpenMinimap(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bOpenMinimap = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bOpenMinimap on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bGuildBossFin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bGuildBossFin = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bGuildBossFin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bAutoOpenDoor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bAutoOpenDoor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bAutoOpenDoor on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// The m_surviveTime accessors come after the others in the code, but they are registered with
	/// the rest in Register, and lookup is by name, so their position here does not matter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_surviveTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			float ret = obj.m_surviveTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_surviveTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_surviveTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Actor obj = (Actor)o;
			// The value is narrowed to float with no range check, like the other float setters.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_surviveTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// A nil receiver gets the message naming m_surviveTime, as in every accessor above.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_surviveTime on a nil value" : e.Message);
		}
	}
}
