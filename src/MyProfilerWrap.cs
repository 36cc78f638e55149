using System;
using LuaInterface;

/// <summary>
/// Lets Lua end the app with the game's own quit (MyProfiler.QuitGame), as its Exit does on Escape.
/// </summary>
public class MyProfilerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MyProfiler), typeof(System.Object));
		L.RegFunction("QuitGame", QuitGame);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int QuitGame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			MyProfiler.QuitGame();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
