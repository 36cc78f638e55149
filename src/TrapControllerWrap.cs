/*
 * Exposes TrapController to Lua through ToLua. Register declares the class with MonsterController
 * as its base and maps each Lua name to a static callback. Each method callback checks the
 * argument count, takes the trap from stack slot 1, converts the remaining slots to C# types,
 * calls the same-named instance method, and returns how many values it pushed. Three fields get
 * getter and setter callbacks. Every callback catches exceptions and hands them to
 * toluaL_exception, so failures become Lua errors instead of crossing into native code.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 陷阱怪 Lua 导出
/// </summary>
public class TrapControllerWrap
{
    public static void Register(LuaState L)
    {
        // The second argument names MonsterController as the base of this registration, and null
        // leaves the Lua-side name to ToLua's default.
        L.BeginClass(typeof(TrapController), typeof(MonsterController), null);
        L.RegFunction("Init", new LuaCSFunction(Init));
        L.RegFunction("InitAttr", new LuaCSFunction(InitAttr));
        L.RegFunction("DealDamage", new LuaCSFunction(DealDamage));
        L.RegFunction("onTriggerEnter", new LuaCSFunction(onTriggerEnter));
        L.RegFunction("onTriggerStay", new LuaCSFunction(onTriggerStay));
        L.RegFunction("onTriggerExit", new LuaCSFunction(onTriggerExit));
        L.RegFunction("onSkillEnd", new LuaCSFunction(onSkillEnd));
        L.RegFunction("OnDeath", new LuaCSFunction(OnDeath));
        // Lua calls __eq when comparing two trap userdata with ==, so comparison goes through
        // op_Equality below rather than raw identity.
        L.RegFunction("__eq", new LuaCSFunction(op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // RegVar pairs a getter and a setter, so reading or assigning trap.m_contextId in Lua runs
        // these callbacks.
        L.RegVar("m_contextId", new LuaCSFunction(get_m_contextId), new LuaCSFunction(set_m_contextId));
        L.RegVar("m_deadAndAppear", new LuaCSFunction(get_m_deadAndAppear), new LuaCSFunction(set_m_deadAndAppear));
        L.RegVar("_triggerRange", new LuaCSFunction(get__triggerRange), new LuaCSFunction(set__triggerRange));
        // Every RegFunction and RegVar for this class must come between BeginClass and this call.
        L.EndClass();
    }

    /// <summary>
    /// Marks the method as a callback invoked from Lua's native side, which ahead-of-time compiled
    /// platforms need in order to reach a static method through a LuaCSFunction delegate.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int Init(IntPtr L)
    {
        try
        {
            // The count includes the receiver, so 1 means trap:Init() with no further arguments.
            ToLua.CheckArgsCount(L, 1);
            // CheckObject raises a Lua error if slot 1 is not a TrapController.
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            trap.Init();
            // Returning 0 tells Lua that no results were pushed.
            return 0;
        }
        catch (Exception e)
        {
            // The value toluaL_exception returns is passed straight back to Lua, which reports the
            // exception as an error at the call site.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int InitAttr(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            trap.InitAttr();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int DealDamage(IntPtr L)
    {
        try
        {
            // Eight slots are the trap plus seven arguments in order. For example,
            // trap:DealDamage(actor, false, true, false, 1.5, 3, 42) puts the trap in slot 1 and
            // 42 in slot 8.
            ToLua.CheckArgsCount(L, 8);
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            // Actor is read with CheckUnityObject, the UnityEngine.Object variant of the check.
            Actor beHurtActor = (Actor)ToLua.CheckUnityObject(L, 2, typeof(Actor));
            bool isRestrain = LuaDLL.luaL_checkboolean(L, 3);
            bool isCrit = LuaDLL.luaL_checkboolean(L, 4);
            bool jumpFrame = LuaDLL.luaL_checkboolean(L, 5);
            // luaL_checknumber yields a double, so the hurt scale is narrowed to float here.
            float hurtScale = (float)LuaDLL.luaL_checknumber(L, 6);
            // The int cast truncates toward zero, so 3.9 from Lua becomes level 3.
            int skillLevel = (int)LuaDLL.luaL_checknumber(L, 7);
            int skillContextId = (int)LuaDLL.luaL_checknumber(L, 8);
            trap.DealDamage(beHurtActor, isRestrain, isCrit, jumpFrame, hurtScale, skillLevel, skillContextId);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int onTriggerEnter(IntPtr L)
    {
        try
        {
            // Two slots: the trap and the Collider it reports about. The Stay and Exit wrappers
            // below follow the same shape.
            ToLua.CheckArgsCount(L, 2);
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            Collider collider = (Collider)ToLua.CheckUnityObject(L, 2, typeof(Collider));
            trap.onTriggerEnter(collider);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int onTriggerStay(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            Collider collider = (Collider)ToLua.CheckUnityObject(L, 2, typeof(Collider));
            trap.onTriggerStay(collider);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int onTriggerExit(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            Collider collider = (Collider)ToLua.CheckUnityObject(L, 2, typeof(Collider));
            trap.onTriggerExit(collider);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int onSkillEnd(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            // Fractional IDs are truncated by the cast, so 1001.7 becomes 1001.
            int skillID = (int)LuaDLL.luaL_checknumber(L, 2);
            trap.onSkillEnd(skillID);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int OnDeath(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            TrapController trap = (TrapController)ToLua.CheckObject(L, 1, typeof(TrapController));
            trap.OnDeath();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int op_Equality(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // ToObject performs no type check. If either side is not a UnityEngine.Object, the
            // cast throws InvalidCastException, which is caught below.
            UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Unity's overloaded == is used, so a destroyed object compares equal to null.
            bool equal = left == right;
            LuaDLL.lua_pushboolean(L, equal);
            // One boolean was pushed, hence 1.
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_m_contextId(IntPtr L)
    {
        // Declared outside try so the catch can tell a nil receiver apart from other failures.
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // When slot 1 is nil, obj is null and the cast succeeds with null. The field read on
            // the next line then throws NullReferenceException, and the catch reports it as
            // indexing a nil value.
            TrapController trap = (TrapController)obj;
            int contextId = trap.m_contextId;
            LuaDLL.lua_pushinteger(L, contextId);
            return 1;
        }
        catch (Exception e)
        {
            // A null obj gives the Lua-style nil message. Otherwise the exception's own message is
            // used.
            return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_contextId on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_m_deadAndAppear(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            TrapController trap = (TrapController)obj;
            int deadAndAppear = trap.m_deadAndAppear;
            LuaDLL.lua_pushinteger(L, deadAndAppear);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_deadAndAppear on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get__triggerRange(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            TrapController trap = (TrapController)obj;
            float triggerRange = trap._triggerRange;
            // The float field is widened to a Lua number on push.
            LuaDLL.lua_pushnumber(L, triggerRange);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index _triggerRange on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_m_contextId(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            TrapController trap = (TrapController)obj;
            // Slot 2 is the assigned value. It is truncated toward zero, so assigning 7.8 stores
            // 7.
            int contextId = (int)LuaDLL.luaL_checknumber(L, 2);
            trap.m_contextId = contextId;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_contextId on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_m_deadAndAppear(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            TrapController trap = (TrapController)obj;
            // Like the context id, fractional input is truncated before being stored.
            int deadAndAppear = (int)LuaDLL.luaL_checknumber(L, 2);
            trap.m_deadAndAppear = deadAndAppear;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_deadAndAppear on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set__triggerRange(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            TrapController trap = (TrapController)obj;
            // The Lua number is narrowed from double to float before assignment, so very precise
            // values lose digits.
            float triggerRange = (float)LuaDLL.luaL_checknumber(L, 2);
            trap._triggerRange = triggerRange;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index _triggerRange on a nil value" : e.Message);
        }
    }
}
