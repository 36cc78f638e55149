/*
 * Register must run on a LuaState before Lua can use PVXActor; it builds the class table and binds
 * each Lua name to one static callback below. Every callback has the same shape: it checks the
 * arguments, reads the receiver from stack slot 1 and the rest from slot 2 upward, and calls or
 * reads the matching PVXActor member. It returns the number of values it pushed: 0 for calls and
 * setters, 1 for getters and __eq. A C# exception is caught and passed to toluaL_exception, which
 * raises it as a Lua error instead of letting it leave the callback. The wrapper keeps no state of
 * its own.
 */
using System;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Exposes PVXActor to Lua: the fields Lua sets up before initParams, and the entry points through
/// which the server's messages (moves, skills, buffs, damage, death and revive) reach the actor.
/// </summary>
public class PVXActorWrap
{
	public static void Register(LuaState L)
	{
		// Between BeginClass and EndClass, every RegFunction and RegVar attaches to the PVXActor
		// table. Naming MonoBehaviour as the base lets Lua reach members not registered here
		// through that class's table.
		L.BeginClass(typeof(PVXActor), typeof(MonoBehaviour));
		L.RegFunction("initParams", new LuaCSFunction(PVXActorWrap.initParams));
		L.RegFunction("onReceiveMoveMsg", new LuaCSFunction(PVXActorWrap.onReceiveMoveMsg));
		L.RegFunction("onReceiveSkillMsg", new LuaCSFunction(PVXActorWrap.onReceiveSkillMsg));
		L.RegFunction("onUseSkill", new LuaCSFunction(PVXActorWrap.onUseSkill));
		L.RegFunction("onBackPosition", new LuaCSFunction(PVXActorWrap.onBackPosition));
		L.RegFunction("onAddBuffMsg", new LuaCSFunction(PVXActorWrap.onAddBuffMsg));
		L.RegFunction("onUpdateBuff", new LuaCSFunction(PVXActorWrap.onUpdateBuff));
		L.RegFunction("onDelBuffMsg", new LuaCSFunction(PVXActorWrap.onDelBuffMsg));
		L.RegFunction("dealDamage", new LuaCSFunction(PVXActorWrap.dealDamage));
		L.RegFunction("onDead", new LuaCSFunction(PVXActorWrap.onDead));
		L.RegFunction("relive", new LuaCSFunction(PVXActorWrap.relive));
		L.RegFunction("playEffect", new LuaCSFunction(PVXActorWrap.playEffect));
		L.RegFunction("showClownEff", new LuaCSFunction(PVXActorWrap.showClownEff));
		L.RegFunction("showAddHpEffect", new LuaCSFunction(PVXActorWrap.showAddHpEffect));
		// __eq and __tostring are Lua metamethods, so a == b and tostring(actor) in Lua land on
		// these callbacks; the string conversion is the shared ToLua helper.
		L.RegFunction("__eq", new LuaCSFunction(PVXActorWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so Lua reads and assigns these fields with
		// plain dot syntax, as in actor.team_id = 3.
		L.RegVar("m_uniqueId", new LuaCSFunction(PVXActorWrap.get_m_uniqueId), new LuaCSFunction(PVXActorWrap.set_m_uniqueId));
		L.RegVar("m_actorType", new LuaCSFunction(PVXActorWrap.get_m_actorType), new LuaCSFunction(PVXActorWrap.set_m_actorType));
		L.RegVar("m_attr", new LuaCSFunction(PVXActorWrap.get_m_attr), new LuaCSFunction(PVXActorWrap.set_m_attr));
		L.RegVar("m_monsterId", new LuaCSFunction(PVXActorWrap.get_m_monsterId), new LuaCSFunction(PVXActorWrap.set_m_monsterId));
		L.RegVar("m_normalSkillId", new LuaCSFunction(PVXActorWrap.get_m_normalSkillId), new LuaCSFunction(PVXActorWrap.set_m_normalSkillId));
		L.RegVar("m_bSelfPlayer", new LuaCSFunction(PVXActorWrap.get_m_bSelfPlayer), new LuaCSFunction(PVXActorWrap.set_m_bSelfPlayer));
		L.RegVar("m_bTeammate", new LuaCSFunction(PVXActorWrap.get_m_bTeammate), new LuaCSFunction(PVXActorWrap.set_m_bTeammate));
		L.RegVar("team_id", new LuaCSFunction(PVXActorWrap.get_team_id), new LuaCSFunction(PVXActorWrap.set_team_id));
		L.RegVar("m_actorCamp", new LuaCSFunction(PVXActorWrap.get_m_actorCamp), new LuaCSFunction(PVXActorWrap.set_m_actorCamp));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initParams(IntPtr L)
	{
		int result;
		try
		{
			// The count includes the actor itself, so a Lua call written actor:initParams() passes
			// exactly one value, and any extra argument is rejected.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an error when slot 1 is not a PVXActor, so the call below never
			// runs on a wrong receiver.
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			pVXActor.initParams();
			result = 0;
		}
		catch (Exception e)
		{
			// The third argument is null here, unlike in the field accessors, so the exception's
			// own message is reported.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onReceiveMoveMsg(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			// The Lua number is cast straight to int, which truncates toward zero: 12.9 becomes 12
			// and -1.5 becomes -1.
			int nodeId = (int)LuaDLL.luaL_checknumber(L, 2);
			// The position comes through ToVector3, not a Check call, unlike the numeric slots
			// before it.
			Vector3 localPos = ToLua.ToVector3(L, 3);
			pVXActor.onReceiveMoveMsg(nodeId, localPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onReceiveSkillMsg(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			int skillId = (int)LuaDLL.luaL_checknumber(L, 2);
			Quaternion dir = ToLua.ToQuaternion(L, 3);
			pVXActor.onReceiveSkillMsg(skillId, dir);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onUseSkill(IntPtr L)
	{
		int result;
		try
		{
			// Five slots are the actor plus four values: actor:onUseSkill(defId, skillId, nodeId,
			// pos).
			ToLua.CheckArgsCount(L, 5);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			// CheckString rejects a slot that does not hold a string, so defId reaches onUseSkill
			// as a string.
			string defId = ToLua.CheckString(L, 2);
			int skillId = (int)LuaDLL.luaL_checknumber(L, 3);
			int node_id = (int)LuaDLL.luaL_checknumber(L, 4);
			Vector3 localPos = ToLua.ToVector3(L, 5);
			pVXActor.onUseSkill(defId, skillId, node_id, localPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onBackPosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			int roomId = (int)LuaDLL.luaL_checknumber(L, 2);
			Vector3 localPos = ToLua.ToVector3(L, 3);
			pVXActor.onBackPosition(roomId, localPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onAddBuffMsg(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			int buffId = (int)LuaDLL.luaL_checknumber(L, 2);
			// The time arrives as a Lua number, which is a double, and is narrowed to float before
			// the call.
			float curTime = (float)LuaDLL.luaL_checknumber(L, 3);
			pVXActor.onAddBuffMsg(buffId, curTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onUpdateBuff(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			int buffId = (int)LuaDLL.luaL_checknumber(L, 2);
			float curTime = (float)LuaDLL.luaL_checknumber(L, 3);
			pVXActor.onUpdateBuff(buffId, curTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onDelBuffMsg(IntPtr L)
	{
		int result;
		try
		{
			// Removal takes only the buff id, so the count is two: the actor plus the id.
			ToLua.CheckArgsCount(L, 2);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			int buffId = (int)LuaDLL.luaL_checknumber(L, 2);
			pVXActor.onDelBuffMsg(buffId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int dealDamage(IntPtr L)
	{
		int result;
		try
		{
			// Ten slots are the target actor plus nine values, and they must appear in exactly the
			// order they are read below.
			ToLua.CheckArgsCount(L, 10);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			// The attacker in slot 2 is checked as a Unity object of type PVXActor, which is
			// separate from the receiver in slot 1.
			PVXActor atk = (PVXActor)ToLua.CheckUnityObject(L, 2, typeof(PVXActor));
			bool bMiss = LuaDLL.luaL_checkboolean(L, 3);
			bool bCrit = LuaDLL.luaL_checkboolean(L, 4);
			bool isBlock = LuaDLL.luaL_checkboolean(L, 5);
			float damage = (float)LuaDLL.luaL_checknumber(L, 6);
			int damageType = (int)LuaDLL.luaL_checknumber(L, 7);
			int skillId = (int)LuaDLL.luaL_checknumber(L, 8);
			// The current HP and MP are truncated to int like other ids, while the damage itself
			// stays a float.
			int curHp = (int)LuaDLL.luaL_checknumber(L, 9);
			int curMp = (int)LuaDLL.luaL_checknumber(L, 10);
			pVXActor.dealDamage(atk, bMiss, bCrit, isBlock, damage, damageType, skillId, curHp, curMp);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onDead(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			// The flag passes straight through to onDead; this wrapper adds no logic around a
			// suicide.
			bool bSuicide = LuaDLL.luaL_checkboolean(L, 2);
			pVXActor.onDead(bSuicide);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int relive(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			pVXActor.relive();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playEffect(IntPtr L)
	{
		int result;
		try
		{
			// The effect path, type, position and duration occupy slots 2 to 5, in that order.
			ToLua.CheckArgsCount(L, 5);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			string path = ToLua.CheckString(L, 2);
			int eType = (int)LuaDLL.luaL_checknumber(L, 3);
			Vector3 pos = ToLua.ToVector3(L, 4);
			float effTime = (float)LuaDLL.luaL_checknumber(L, 5);
			pVXActor.playEffect(path, eType, pos, effTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int showClownEff(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			pVXActor.showClownEff();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int showAddHpEffect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PVXActor pVXActor = (PVXActor)ToLua.CheckObject(L, 1, typeof(PVXActor));
			pVXActor.showAddHpEffect();
			result = 0;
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
			// Neither side is checked for type. ToObject returns whatever is in the slot, and a
			// value that is not a Unity object makes the cast throw, which becomes a Lua error.
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
			// null rather than by reference alone.
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			// One boolean was pushed, so the callback reports one result to Lua.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_uniqueId(IntPtr L)
	{
		// obj is declared outside the try block so the catch can tell whether the receiver itself
		// was nil.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Casting null to PVXActor does not throw. With a nil receiver the failure comes from
			// the field access on the next line, and the catch handles it.
			PVXActor pVXActor = (PVXActor)obj;
			LuaDLL.lua_pushstring(L, pVXActor.m_uniqueId);
			result = 1;
		}
		catch (Exception e)
		{
			// When the receiver was nil, Lua's usual indexing message replaces the
			// NullReferenceException text; any other failure, such as a cast of a foreign object,
			// keeps its own message.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_uniqueId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_actorType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// The enum goes through ToLua.Push, which sends Lua the enum value and not a bare
			// integer.
			ToLua.Push(L, pVXActor.m_actorType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_actorType on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_attr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// m_attr is pushed as an object reference, so Lua edits to its members change the
			// actor's attribute object.
			ToLua.PushObject(L, pVXActor.m_attr);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_attr on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_monsterId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// The int id is pushed as a Lua integer; m_normalSkillId and team_id follow the same
			// pattern.
			LuaDLL.lua_pushinteger(L, pVXActor.m_monsterId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_monsterId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_normalSkillId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			LuaDLL.lua_pushinteger(L, pVXActor.m_normalSkillId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_normalSkillId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_bSelfPlayer(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			LuaDLL.lua_pushboolean(L, pVXActor.m_bSelfPlayer);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_bSelfPlayer on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_bTeammate(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			LuaDLL.lua_pushboolean(L, pVXActor.m_bTeammate);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_bTeammate on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_team_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			LuaDLL.lua_pushinteger(L, pVXActor.team_id);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index team_id on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_actorCamp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			ToLua.Push(L, pVXActor.m_actorCamp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_actorCamp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_uniqueId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// Setters take the receiver from slot 1 and the new value from slot 2, and they use
			// the same nil-aware error message as the getters.
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// A value that is not a string is rejected before the field changes, so a failed
			// assignment leaves the old id in place.
			pVXActor.m_uniqueId = ToLua.CheckString(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_uniqueId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_actorType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// The value must pass CheckObject for PVXActorType before it is unboxed into the
			// field; the setter for m_actorCamp does the same with ActorCamp.
			pVXActor.m_actorType = (PVXActorType)ToLua.CheckObject(L, 2, typeof(PVXActorType));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_actorType on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_attr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// Only an ActorAttr instance is accepted, and the actor then holds whatever object Lua
			// passed.
			pVXActor.m_attr = (ActorAttr)ToLua.CheckObject(L, 2, typeof(ActorAttr));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_attr on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_monsterId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// Like the call arguments, the new id is truncated to int, so 7.8 is stored as 7.
			pVXActor.m_monsterId = (int)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_monsterId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_normalSkillId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			pVXActor.m_normalSkillId = (int)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_normalSkillId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_bSelfPlayer(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			// The flag must be a Lua boolean, since luaL_checkboolean rejects other types.
			pVXActor.m_bSelfPlayer = LuaDLL.luaL_checkboolean(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_bSelfPlayer on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_bTeammate(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			pVXActor.m_bTeammate = LuaDLL.luaL_checkboolean(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_bTeammate on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_team_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			pVXActor.team_id = (int)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index team_id on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_actorCamp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PVXActor pVXActor = (PVXActor)obj;
			pVXActor.m_actorCamp = (ActorCamp)ToLua.CheckObject(L, 2, typeof(ActorCamp));
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_actorCamp on a nil value" : e.Message);
		}
		return result;
	}
}
