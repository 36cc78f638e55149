/*
 * Exposes the PVXActorType enum to Lua. Register opens an enum table, adds a read-only getter for
 * each of its 18 names plus an IntToEnum converter, then closes the table. Each getter pushes one
 * fixed enum value, and IntToEnum turns a Lua number back into the enum type.
 */
using System;
using LuaInterface;

public class PVXActorTypeWrap
{
	public static void Register(LuaState L)
	{
		// BeginEnum and EndEnum must bracket every registration below so that all the names land
		// in the PVXActorType table.
		L.BeginEnum(typeof(PVXActorType));
		// Passing null as the setter registers no setter for the name, so Lua can read these
		// values but has no registered way to assign them.
		L.RegVar("Player", new LuaCSFunction(get_Player), null);
		L.RegVar("NormalMonster", new LuaCSFunction(get_NormalMonster), null);
		L.RegVar("EliteMonster", new LuaCSFunction(get_EliteMonster), null);
		L.RegVar("Boss", new LuaCSFunction(get_Boss), null);
		L.RegVar("Box", new LuaCSFunction(get_Box), null);
		L.RegVar("BoxSkill", new LuaCSFunction(get_BoxSkill), null);
		L.RegVar("Trap", new LuaCSFunction(get_Trap), null);
		L.RegVar("Chest", new LuaCSFunction(get_Chest), null);
		L.RegVar("SoulBind", new LuaCSFunction(get_SoulBind), null);
		L.RegVar("Enchant", new LuaCSFunction(get_Enchant), null);
		L.RegVar("Businessman", new LuaCSFunction(get_Businessman), null);
		L.RegVar("TransferGate", new LuaCSFunction(get_TransferGate), null);
		L.RegVar("CrystalTower", new LuaCSFunction(get_CrystalTower), null);
		L.RegVar("PropertyCrystal", new LuaCSFunction(get_PropertyCrystal), null);
		L.RegVar("DimondChest", new LuaCSFunction(get_DimondChest), null);
		L.RegVar("ProtectCrystalTower", new LuaCSFunction(get_ProtectCrystalTower), null);
		L.RegVar("Pet", new LuaCSFunction(get_Pet), null);
		L.RegVar("Drop", new LuaCSFunction(get_Drop), null);
		// IntToEnum is the route from a plain Lua number back to a typed PVXActorType, for values
		// that arrive as numbers.
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Player(IntPtr L)
	{
		// None of the getters checks arguments or catches exceptions. Each only pushes a constant
		// and reports one result.
		ToLua.Push(L, PVXActorType.Player);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NormalMonster(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.NormalMonster);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EliteMonster(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.EliteMonster);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Boss(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Boss);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Box(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Box);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BoxSkill(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.BoxSkill);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Trap(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Trap);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Chest(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Chest);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoulBind(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.SoulBind);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Enchant(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Enchant);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Businessman(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Businessman);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TransferGate(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.TransferGate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CrystalTower(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.CrystalTower);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PropertyCrystal(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.PropertyCrystal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DimondChest(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.DimondChest);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ProtectCrystalTower(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.ProtectCrystalTower);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Pet(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Pet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Drop(IntPtr L)
	{
		ToLua.Push(L, PVXActorType.Drop);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber gives 0 when the argument is missing or not convertible to a number. The
		// int cast truncates toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// A C# enum cast does not check membership, so a number matching no declared name still
		// produces a PVXActorType holding that raw integer.
		PVXActorType o = (PVXActorType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
