/// <summary>
/// Exposes LanguageManager to Lua: the Instance and ChangeLanguage, which refreshes every registered
/// label and sprite. Each callback returns the number of values it pushed and reports C# exceptions as
/// Lua errors.
/// </summary>
public class LanguageManagerWrap
{
	public LanguageManagerWrap()
	{
	}

	/// <summary>
	/// Every RegFunction and RegVar between BeginClass and EndClass goes into LanguageManager's Lua
	/// class table. Naming MonoBehaviour as the base lets lookups that miss here fall through to
	/// members registered for that base.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LanguageManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ChangeLanguage", new LuaInterface.LuaCSFunction(LanguageManagerWrap.ChangeLanguage));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(LanguageManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// With null as the setter, Lua can read Instance but cannot assign it.
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(LanguageManagerWrap.get_Instance), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ChangeLanguage(System.IntPtr L)
	{
		int result;
		try
		{
			// Two values are required: the manager at index 1 and the language name at index 2, so
			// Lua writes LanguageManager.Instance:ChangeLanguage(name). Any other count raises a
			// Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LanguageManager languageManager = (LanguageManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LanguageManager));
			string language = LuaInterface.ToLua.CheckString(L, 2);
			languageManager.ChangeLanguage(language);
			result = 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error, and its return value is
			// handed back as this callback's result.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object object1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object object2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's == compares engine objects, so a destroyed manager compares equal to nil.
			bool flag = object1 == object2;
			LuaInterface.LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.Push(L, LanguageManager.Instance);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
