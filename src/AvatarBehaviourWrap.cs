/// <summary>
/// Exposes the AvatarBehaviour MonoBehaviour to Lua through tolua, binding its methods and three
/// fields as Lua names. Fixed-shape methods check an exact argument count and types. Dress and
/// UnDress choose between overloads by testing the count and the types on the stack in a set order,
/// and raise a Lua error when no form matches. Field accessors read the receiver from stack index 1
/// without a type check and keep it in a local. That lets a failure on a nil receiver be reported
/// as indexing a nil value. Every C# exception is caught and returned to Lua as an error.
/// </summary>
public class AvatarBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(AvatarBehaviour), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("GetPart", new LuaInterface.LuaCSFunction(GetPart));
		L.RegFunction("Dress", new LuaInterface.LuaCSFunction(Dress));
		L.RegFunction("UnDress", new LuaInterface.LuaCSFunction(UnDress));
		L.RegFunction("Apply", new LuaInterface.LuaCSFunction(Apply));
		L.RegFunction("Generate", new LuaInterface.LuaCSFunction(Generate));
		L.RegFunction("Clear", new LuaInterface.LuaCSFunction(Clear));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each field becomes a read-write Lua property: the first function runs on read, the
		// second on assignment.
		L.RegVar("m_dicParts", new LuaInterface.LuaCSFunction(get_m_dicParts), new LuaInterface.LuaCSFunction(set_m_dicParts));
		L.RegVar("LayerName", new LuaInterface.LuaCSFunction(get_LayerName), new LuaInterface.LuaCSFunction(set_LayerName));
		L.RegVar("m_bMan", new LuaInterface.LuaCSFunction(get_m_bMan), new LuaInterface.LuaCSFunction(set_m_bMan));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPart(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AvatarBehaviour));
			// The part is chosen by an AvatarPartsType value, a different type from the
			// AvatarParts taken by Dress, UnDress and Generate.
			AvatarPartsType arg0 = (AvatarPartsType)LuaInterface.ToLua.CheckObject(L, 2, typeof(AvatarPartsType));
			UnityEngine.GameObject o = obj.GetPart(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Dress(System.IntPtr L)
	{
		try
		{
            // Overloads are tested in order and the first match wins. The two-argument AvatarParts
            // form is tried before the long form.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // First form: exactly the receiver plus an AvatarParts object.
            if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(AvatarBehaviour), typeof(AvatarParts)))
            {
                AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.ToObject(L, 1);
                AvatarParts arg0 = (AvatarParts)LuaInterface.ToLua.ToObject(L, 2);
                obj.Dress(arg0);
                return 0;
            }
            else if (LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(AvatarBehaviour), typeof(int), typeof(string), typeof(string), typeof(string), typeof(AssetLoader.LoadAssetSubCallbackArgs)) && LuaInterface.TypeChecker.CheckParamsType(L, typeof(object), 7, count - 6))
            {
                // Second form: indices 2 to 6 are an int, three strings and a
                // LoadAssetSubCallbackArgs, and every argument from index 7 up must pass as
                // object. For example, with 8 arguments count - 6 is 2, so indices 7 and 8 are
                // checked and collected.
                AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.ToObject(L, 1);
                // The (int) cast truncates a fractional Lua number toward zero, so 2.9 arrives as
                // 2.
                int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
                string arg1 = LuaInterface.ToLua.ToString(L, 3);
                string arg2 = LuaInterface.ToLua.ToString(L, 4);
                string arg3 = LuaInterface.ToLua.ToString(L, 5);
                AssetLoader.LoadAssetSubCallbackArgs arg4 = null;
                LuaInterface.LuaTypes funcType6 = LuaInterface.LuaDLL.lua_type(L, 6);

                // A value that is not a Lua function is cast straight to the delegate type. A
                // function is wrapped into a new LoadAssetSubCallbackArgs by DelegateFactory.
                if (funcType6 != LuaInterface.LuaTypes.LUA_TFUNCTION)
                {
                    arg4 = (AssetLoader.LoadAssetSubCallbackArgs)LuaInterface.ToLua.ToObject(L, 6);
                }
                else
                {
                    LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 6);
                    arg4 = DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallbackArgs), func) as AssetLoader.LoadAssetSubCallbackArgs;
                }

                // Collects the trailing arguments into an object array. With exactly 6 arguments,
                // count - 6 is 0 and an empty array is passed.
                object[] arg5 = LuaInterface.ToLua.ToParamsObject(L, 7, count - 6);
                obj.Dress(arg0, arg1, arg2, arg3, arg4, arg5);
                return 0;
            }

			// Reached when neither form matched. Raises a Lua error naming the method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: AvatarBehaviour.Dress");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnDress(System.IntPtr L)
	{
		try
		{
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // Both overloads take 2 arguments and differ only in the type at index 2. An
            // AvatarParts object is tried first, then an int.
            if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(AvatarBehaviour), typeof(AvatarParts)))
            {
                AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.ToObject(L, 1);
                AvatarParts arg0 = (AvatarParts)LuaInterface.ToLua.ToObject(L, 2);
                obj.UnDress(arg0);
                return 0;
            }
            else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(AvatarBehaviour), typeof(int)))
            {
                AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.ToObject(L, 1);
                // The same toward-zero truncation as in Dress applies here.
                int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
                obj.UnDress(arg0);
                return 0;
            }

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: AvatarBehaviour.UnDress");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Apply(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AvatarBehaviour));
			obj.Apply();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Generate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AvatarBehaviour));
			// Generate needs exactly the receiver and one AvatarParts.
			AvatarParts arg0 = (AvatarParts)LuaInterface.ToLua.CheckObject(L, 2, typeof(AvatarParts));
			obj.Generate(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AvatarBehaviour obj = (AvatarBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(AvatarBehaviour));
			// The GameObject argument is read with CheckUnityObject rather than the CheckObject
			// used for plain C# types.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.Clear(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// As in AssetScene's __eq, ToObject skips type checks, and a non-Unity value makes the
			// cast throw into the catch.
			UnityEngine.Object obj1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = obj1 == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_dicParts(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether the receiver itself was nil.
		object o = null;

		try
		{
			// Index 1 holds the receiver and is not type-checked. A wrong type fails at the cast
			// and is reported with the exception's own message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			AvatarBehaviour obj = (AvatarBehaviour)o;
			// With a nil receiver the cast yields null and this read throws. The catch then
			// reports it as indexing m_dicParts on a nil value.
			System.Collections.Generic.Dictionary<AvatarParts, UnityEngine.GameObject> ret = obj.m_dicParts;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// Picks the message: the nil-index text when no receiver was read, otherwise the
			// exception's message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dicParts on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_LayerName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			AvatarBehaviour obj = (AvatarBehaviour)o;
			// Reading LayerName on a nil receiver throws here in the same way as for m_dicParts.
			string ret = obj.LayerName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LayerName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_bMan(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			AvatarBehaviour obj = (AvatarBehaviour)o;
			bool ret = obj.m_bMan;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bMan on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_dicParts(System.IntPtr L)
	{
		// Setters follow the getters' pattern: index 1 is the receiver and index 2 the new value.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			AvatarBehaviour obj = (AvatarBehaviour)o;
			// The new value must be a Dictionary<AvatarParts, GameObject> object. Assignment
			// replaces the component's dictionary reference as a whole.
			System.Collections.Generic.Dictionary<AvatarParts, UnityEngine.GameObject> arg0 = (System.Collections.Generic.Dictionary<AvatarParts, UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<AvatarParts, UnityEngine.GameObject>));
			obj.m_dicParts = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dicParts on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_LayerName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			AvatarBehaviour obj = (AvatarBehaviour)o;
			// LayerName must be given as a Lua string.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.LayerName = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LayerName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_bMan(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			AvatarBehaviour obj = (AvatarBehaviour)o;
			// m_bMan is read as a Lua boolean through luaL_checkboolean.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bMan = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bMan on a nil value" : e.Message);
		}
	}
}
