/*
 * Publishes the ActorType enum to Lua so scripts can read its members by name and turn plain
 * numbers into ActorType values. Register runs against a LuaState, opening the enum's table,
 * adding twenty named read-only fields and the IntToEnum function, then closing it. Each getter is
 * a native-callable callback that ignores its arguments, pushes one fixed enum value and reports
 * one result; IntToEnum reads its first argument instead.
 */
using System;
using LuaInterface;
public class ActorTypeWrap
{
	public static void Register(LuaState L)
	{
		// The string given to each RegVar below is the name Lua code uses, so renaming an
		// ActorType member here alone leaves the Lua name unchanged; a new member needs both a
		// getter and a RegVar line.
		L.BeginEnum(typeof(ActorType));
		L.RegVar("Player", get_Player, null);
		L.RegVar("Normal_Monster", get_Normal_Monster, null);
		L.RegVar("Elite_Monster", get_Elite_Monster, null);
		L.RegVar("Boss", get_Boss, null);
		L.RegVar("NormalDestroy", get_NormalDestroy, null);
		L.RegVar("SkillDestroy", get_SkillDestroy, null);
		L.RegVar("Trap", get_Trap, null);
		L.RegVar("Box", get_Box, null);
		L.RegVar("SoulBind", get_SoulBind, null);
		L.RegVar("DemonPlatform", get_DemonPlatform, null);
		L.RegVar("ItemTraderNpc", get_ItemTraderNpc, null);
		L.RegVar("DeliveryPlatform", get_DeliveryPlatform, null);
		L.RegVar("CrystalTower", get_CrystalTower, null);
		L.RegVar("Pet", get_Pet, null);
		L.RegVar("Pvp", get_Pvp, null);
		L.RegVar("Fly_Chest_Monster", get_Fly_Chest_Monster, null);
		L.RegVar("Small_Chest_Monster", get_Small_Chest_Monster, null);
		L.RegVar("Mid_Chest_Monster", get_Mid_Chest_Monster, null);
		L.RegVar("Big_Chest_Monster", get_Big_Chest_Monster, null);
		L.RegVar("Guild_Boss", get_Guild_Boss, null);
		// Registered as a function rather than a field, so Lua calls it with a number argument.
		L.RegFunction("IntToEnum", IntToEnum);
		// EndEnum closes the table opened by BeginEnum, so every registration for this enum must
		// come before it.
		L.EndEnum();
	}

	/// <summary>
	/// The attribute lets this static method be invoked from native Lua code when compiled ahead of
	/// time; the return value 1 tells Lua how many results were pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Player(IntPtr L)
	{
		ToLua.Push(L, ActorType.Player);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Normal_Monster(IntPtr L)
	{
		ToLua.Push(L, ActorType.Normal_Monster);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Elite_Monster(IntPtr L)
	{
		ToLua.Push(L, ActorType.Elite_Monster);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Boss(IntPtr L)
	{
		ToLua.Push(L, ActorType.Boss);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NormalDestroy(IntPtr L)
	{
		ToLua.Push(L, ActorType.NormalDestroy);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SkillDestroy(IntPtr L)
	{
		ToLua.Push(L, ActorType.SkillDestroy);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Trap(IntPtr L)
	{
		ToLua.Push(L, ActorType.Trap);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Box(IntPtr L)
	{
		ToLua.Push(L, ActorType.Box);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SoulBind(IntPtr L)
	{
		ToLua.Push(L, ActorType.SoulBind);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DemonPlatform(IntPtr L)
	{
		ToLua.Push(L, ActorType.DemonPlatform);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ItemTraderNpc(IntPtr L)
	{
		ToLua.Push(L, ActorType.ItemTraderNpc);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DeliveryPlatform(IntPtr L)
	{
		ToLua.Push(L, ActorType.DeliveryPlatform);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CrystalTower(IntPtr L)
	{
		ToLua.Push(L, ActorType.CrystalTower);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Pet(IntPtr L)
	{
		ToLua.Push(L, ActorType.Pet);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Pvp(IntPtr L)
	{
		ToLua.Push(L, ActorType.Pvp);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Fly_Chest_Monster(IntPtr L)
	{
		ToLua.Push(L, ActorType.Fly_Chest_Monster);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Small_Chest_Monster(IntPtr L)
	{
		ToLua.Push(L, ActorType.Small_Chest_Monster);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Mid_Chest_Monster(IntPtr L)
	{
		ToLua.Push(L, ActorType.Mid_Chest_Monster);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Big_Chest_Monster(IntPtr L)
	{
		ToLua.Push(L, ActorType.Big_Chest_Monster);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Guild_Boss(IntPtr L)
	{
		ToLua.Push(L, ActorType.Guild_Boss);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Argument 1 is the first value Lua passed; the double is truncated toward zero, so 3.9
		// becomes 3 and -1.5 becomes -1.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast maps the integer straight onto ActorType's underlying values without a range
		// check, so a number with no matching member still yields an ActorType.
		ActorType o = (ActorType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
