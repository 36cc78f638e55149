/*
 * Publishes the ENTITY_TYPE enum to Lua as a read-only table. Register opens an enum block, binds
 * 26 member names to getter callbacks plus an IntToEnum converter, then closes the block. Each
 * getter takes nothing from the stack, pushes its single constant through ToLua.Push and reports
 * one result. IntToEnum lets scripts turn a plain number back into an ENTITY_TYPE value. None of
 * these callbacks reads an instance, because enum members are static values.
 */
using System;
using LuaInterface;

public class ENTITY_TYPEWrap
{
	public static void Register(LuaState L)
	{
		// BeginEnum is used rather than BeginClass because the members are constants. Every RegVar
		// below passes null as the setter, so Lua can read the members but not assign them through
		// this wrapper.
		L.BeginEnum(typeof(ENTITY_TYPE));
		L.RegVar("ET_PLAYER", get_ET_PLAYER, null);
		L.RegVar("ET_COMMON_MONSTER", get_ET_COMMON_MONSTER, null);
		L.RegVar("ET_INFERNAL_MOBS", get_ET_INFERNAL_MOBS, null);
		L.RegVar("ET_BOSS", get_ET_BOSS, null);
		L.RegVar("ET_COMMON_DESTORY_ITEM", get_ET_COMMON_DESTORY_ITEM, null);
		L.RegVar("ET_SKILL_DESTORY_ITEM", get_ET_SKILL_DESTORY_ITEM, null);
		L.RegVar("ET_TRAP", get_ET_TRAP, null);
		L.RegVar("ET_CHEST", get_ET_CHEST, null);
		L.RegVar("ET_SOUL_BINDING", get_ET_SOUL_BINDING, null);
		L.RegVar("ET_ENCHANTMENT", get_ET_ENCHANTMENT, null);
		L.RegVar("ET_ITEM_TRADER", get_ET_ITEM_TRADER, null);
		L.RegVar("ET_TRANSMIT", get_ET_TRANSMIT, null);
		L.RegVar("ET_CRYSTAL_TOWER", get_ET_CRYSTAL_TOWER, null);
		L.RegVar("ET_ITEM_CRYSTAL", get_ET_ITEM_CRYSTAL, null);
		L.RegVar("ET_DIAMOND_CHEST", get_ET_DIAMOND_CHEST, null);
		L.RegVar("ET_GUARD_TOWER", get_ET_GUARD_TOWER, null);
		// ET_TRAP_2 through ET_TRAP_5 are separate members, each with its own getter; none is
		// derived from ET_TRAP.
		L.RegVar("ET_TRAP_2", get_ET_TRAP_2, null);
		L.RegVar("ET_TRAP_3", get_ET_TRAP_3, null);
		L.RegVar("ET_TRAP_4", get_ET_TRAP_4, null);
		L.RegVar("ET_CHESTROOM_CHEST", get_ET_CHESTROOM_CHEST, null);
		L.RegVar("ET_FLY_CHEST", get_ET_FLY_CHEST, null);
		L.RegVar("ET_ITEM_TRADER_SPEC", get_ET_ITEM_TRADER_SPEC, null);
		L.RegVar("ET_TRAP_5", get_ET_TRAP_5, null);
		L.RegVar("ET_SUMMON_MONSTER1", get_ET_SUMMON_MONSTER1, null);
		L.RegVar("ET_SUMMON_MONSTER2", get_ET_SUMMON_MONSTER2, null);
		L.RegVar("ET_SUMMON_MONSTER3", get_ET_SUMMON_MONSTER3, null);
		// IntToEnum is registered inside the same enum block, so scripts reach it as a function on
		// the ENTITY_TYPE table.
		L.RegFunction("IntToEnum", IntToEnum);
		// EndEnum pairs with BeginEnum, so every registration for this enum sits between the two
		// calls.
		L.EndEnum();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// No argument count is checked. Standard Lua's lua_tonumber yields 0 when index 1 holds
		// neither a number nor a numeric string, and the cast truncates, so 2.7 becomes 2.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// A C# cast from int to an enum does not validate the value, so a number with no matching
		// named member still yields an ENTITY_TYPE holding that number.
		ENTITY_TYPE o = (ENTITY_TYPE)arg0;
		ToLua.Push(L, o);
		// One result: the enum value pushed just above.
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_PLAYER(IntPtr L)
	{
		// Each getter ignores the stack and returns one value, the constant its name refers to;
		// the same pattern repeats for all 26 members below.
		ToLua.Push(L, ENTITY_TYPE.ET_PLAYER);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_COMMON_MONSTER(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_COMMON_MONSTER);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_INFERNAL_MOBS(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_INFERNAL_MOBS);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_BOSS(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_BOSS);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_COMMON_DESTORY_ITEM(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_COMMON_DESTORY_ITEM);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_SKILL_DESTORY_ITEM(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_SKILL_DESTORY_ITEM);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_TRAP(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_TRAP);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_CHEST(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_CHEST);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_SOUL_BINDING(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_SOUL_BINDING);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_ENCHANTMENT(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_ENCHANTMENT);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_ITEM_TRADER(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_ITEM_TRADER);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_TRANSMIT(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_TRANSMIT);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_CRYSTAL_TOWER(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_CRYSTAL_TOWER);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_ITEM_CRYSTAL(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_ITEM_CRYSTAL);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_DIAMOND_CHEST(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_DIAMOND_CHEST);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_GUARD_TOWER(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_GUARD_TOWER);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_TRAP_2(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_TRAP_2);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_TRAP_3(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_TRAP_3);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_TRAP_4(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_TRAP_4);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_CHESTROOM_CHEST(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_CHESTROOM_CHEST);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_FLY_CHEST(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_FLY_CHEST);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_ITEM_TRADER_SPEC(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_ITEM_TRADER_SPEC);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_TRAP_5(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_TRAP_5);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_SUMMON_MONSTER1(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_SUMMON_MONSTER1);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_SUMMON_MONSTER2(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_SUMMON_MONSTER2);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ET_SUMMON_MONSTER3(IntPtr L)
	{
		ToLua.Push(L, ENTITY_TYPE.ET_SUMMON_MONSTER3);
		// This is the last of the getters. A new enum member needs both a getter like these and a
		// RegVar line in Register before Lua can see it.
		return 1;
	}

}
