/*
 * Makes the PVXInput MonoBehaviour callable from Lua. It binds instance methods for movement, drag
 * end, skills, effects and near-target checks, the static getInstance accessor, and two fields
 * exposed as Lua properties. Methods are bound with RegFunction and fields with RegVar getter and
 * setter pairs. Every callback returns the number of values it leaves on the Lua stack. Instance
 * callbacks expect self in slot 1, while getInstance and _instance are static and take no self.
 * Failures are reported to Lua through toluaL_exception.
 */
using System;
using UnityEngine;
using LuaInterface;

public class PVXInputWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(PVXInput), typeof(MonoBehaviour));
        // getInstance is static and takes no arguments, unlike the methods after it, which all
        // take the instance first.
        L.RegFunction("getInstance", new LuaCSFunction(PVXInputWrap.getInstance));
        L.RegFunction("DoLateUpdate", new LuaCSFunction(PVXInputWrap.DoLateUpdate));
        L.RegFunction("DoMove", new LuaCSFunction(PVXInputWrap.DoMove));
        L.RegFunction("onDragEnd", new LuaCSFunction(PVXInputWrap.onDragEnd));
        L.RegFunction("PlaySkill", new LuaCSFunction(PVXInputWrap.PlaySkill));
        L.RegFunction("ShowEffect", new LuaCSFunction(PVXInputWrap.ShowEffect));
        L.RegFunction("CheckNearHasTarget", new LuaCSFunction(PVXInputWrap.CheckNearHasTarget));
        L.RegFunction("DoAttackNearlyTarget", new LuaCSFunction(PVXInputWrap.DoAttackNearlyTarget));
        L.RegFunction("__eq", new LuaCSFunction(PVXInputWrap.op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // RegVar binds a getter and a setter, so Lua reads of _instance and m_prefabEffect run the
        // get_ callbacks and assignments run the set_ callbacks below.
        L.RegVar("_instance", new LuaCSFunction(PVXInputWrap.get__instance), new LuaCSFunction(PVXInputWrap.set__instance));
        L.RegVar("m_prefabEffect", new LuaCSFunction(PVXInputWrap.get_m_prefabEffect), new LuaCSFunction(PVXInputWrap.set_m_prefabEffect));
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int getInstance(IntPtr L)
    {
        int result;
        try
        {
            // Exactly zero arguments are required, so a colon-style call such as
            // PVXInput:getInstance() passes one argument and fails this check.
            ToLua.CheckArgsCount(L, 0);
            PVXInput pVXInput = PVXInput.getInstance();
            ToLua.Push(L, pVXInput);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int DoLateUpdate(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PVXInput pVXInput = (PVXInput)ToLua.CheckObject(L, 1, typeof(PVXInput));
            bool isSetBooding = LuaDLL.luaL_checkboolean(L, 2);
            // DoLateUpdate returns a bool, which is pushed for Lua, so this callback returns 1,
            // while the void wrappers return 0.
            bool b = pVXInput.DoLateUpdate(isSetBooding);
            LuaDLL.lua_pushboolean(L, b);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int DoMove(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 3);
            PVXInput pVXInput = (PVXInput)ToLua.CheckObject(L, 1, typeof(PVXInput));
            // The Lua vector in slot 2 is converted to a UnityEngine Vector3 struct and passed by
            // value, so DoMove cannot change the Lua-side vector.
            Vector3 moveVector = ToLua.ToVector3(L, 2);
            bool normalize = LuaDLL.luaL_checkboolean(L, 3);
            pVXInput.DoMove(moveVector, normalize);
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int onDragEnd(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 1);
            PVXInput pVXInput = (PVXInput)ToLua.CheckObject(L, 1, typeof(PVXInput));
            pVXInput.onDragEnd();
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int PlaySkill(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PVXInput pVXInput = (PVXInput)ToLua.CheckObject(L, 1, typeof(PVXInput));
            // The skill index is a Lua double truncated to int (2.9 becomes 2), and no range check
            // is made here before PlaySkill receives it.
            int nIndex = (int)LuaDLL.luaL_checknumber(L, 2);
            pVXInput.PlaySkill(nIndex);
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int ShowEffect(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PVXInput pVXInput = (PVXInput)ToLua.CheckObject(L, 1, typeof(PVXInput));
            // As in DoMove, the position is copied into a Vector3 struct before ShowEffect sees
            // it.
            Vector3 pos = ToLua.ToVector3(L, 2);
            pVXInput.ShowEffect(pos);
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int CheckNearHasTarget(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 1);
            PVXInput pVXInput = (PVXInput)ToLua.CheckObject(L, 1, typeof(PVXInput));
            // The result is pushed as a Lua boolean, and the return value 1 tells Lua that one
            // result is on the stack.
            bool b = pVXInput.CheckNearHasTarget();
            LuaDLL.lua_pushboolean(L, b);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int DoAttackNearlyTarget(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 1);
            PVXInput pVXInput = (PVXInput)ToLua.CheckObject(L, 1, typeof(PVXInput));
            pVXInput.DoAttackNearlyTarget();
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
            UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Unity's overloaded == is used, so a destroyed PVXInput compares equal to null.
            bool b = lhs == rhs;
            LuaDLL.lua_pushboolean(L, b);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__instance(IntPtr L)
    {
        int result;
        try
        {
            // This pushes the static field directly, and it checks no arguments because the value
            // depends on no instance.
            ToLua.Push(L, PVXInput._instance);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_m_prefabEffect(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            // For an instance field the object is read from slot 1. If slot 1 is nil, the cast
            // gives null, the field access below throws, and the catch reports it.
            obj = ToLua.ToObject(L, 1);
            PVXInput pVXInput = (PVXInput)obj;
            GameObject m_prefabEffect = pVXInput.m_prefabEffect;
            ToLua.Push(L, (UnityEngine.Object)m_prefabEffect);
            result = 1;
        }
        catch (Exception e)
        {
            // The nil-index message is used only when slot 1 held nil. Any other failure, such as
            // a wrong-typed self, keeps the exception's own message.
            result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_prefabEffect on a nil value" : e.Message);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__instance(IntPtr L)
    {
        int result;
        try
        {
            // The new value is read from slot 2, and slot 1 is never read because the field is
            // static.
            PVXInput _instance = (PVXInput)ToLua.CheckUnityObject(L, 2, typeof(PVXInput));
            PVXInput._instance = _instance;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_m_prefabEffect(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            PVXInput pVXInput = (PVXInput)obj;
            // The value is type-checked before the assignment, so a non-GameObject argument throws
            // and leaves m_prefabEffect unchanged.
            GameObject m_prefabEffect = (GameObject)ToLua.CheckUnityObject(L, 2, typeof(GameObject));
            pVXInput.m_prefabEffect = m_prefabEffect;
            result = 0;
        }
        catch (Exception e)
        {
            // A nil self and any other failure are told apart here in the same way as in the
            // getter.
            result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_prefabEffect on a nil value" : e.Message);
        }
        return result;
    }
}
