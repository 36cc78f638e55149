using System;
using LuaInterface;

/// <summary>
/// Lets Lua pick up a monster's death drop (DieDropItem.OnPickUp): it stays packed where it lies until
/// LevelBattle.hideDieDropItem flies it to the player.
/// </summary>
public class DieDropItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DieDropItem), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnPickUp", OnPickUp);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPickUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DieDropItem obj = (DieDropItem)ToLua.CheckObject(L, 1, typeof(DieDropItem));
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.OnPickUp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
