// The part of the ToLua glue that its generator writes for a project: builds a delegate of a requested type that
// calls a Lua function with the delegate's arguments (self first when given; a trailing params array is spread) and
// returns the function's first result converted to the delegate's return type. The delegate's Target is a
// LuaDelegate, so event removal from Lua can find it by its function.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using LuaInterface;

public static class DelegateFactory
{
    static readonly Dictionary<Type, DynamicMethod> methods = new Dictionary<Type, DynamicMethod>();

    public static Delegate CreateDelegate(Type t, LuaFunction func = null)
    {
        return CreateDelegate(t, func, null);
    }

    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        MethodInfo invoke = t.GetMethod("Invoke");
        ParameterInfo[] ps = invoke.GetParameters();
        Handler h = new Handler();
        h.func = func;
        h.self = self;
        h.ret = invoke.ReturnType;
        h.spread = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
        return Method(t, invoke, ps).CreateDelegate(t, h);
    }

    // IL of the delegate body: pack the arguments into object[], call Handler.Invoke, unbox the result.
    static DynamicMethod Method(Type t, MethodInfo invoke, ParameterInfo[] ps)
    {
        DynamicMethod dm;
        if (methods.TryGetValue(t, out dm))
        {
            return dm;
        }
        Type[] args = new Type[ps.Length + 1];
        args[0] = typeof(Handler);
        for (int i = 0; i < ps.Length; i++)
        {
            args[i + 1] = ps[i].ParameterType;
        }
        dm = new DynamicMethod("Lua_" + t.Name, invoke.ReturnType, args, typeof(Handler), true);
        ILGenerator il = dm.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldc_I4, ps.Length);
        il.Emit(OpCodes.Newarr, typeof(object));
        for (int i = 0; i < ps.Length; i++)
        {
            il.Emit(OpCodes.Dup);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldarg, i + 1);
            if (ps[i].ParameterType.IsValueType)
            {
                il.Emit(OpCodes.Box, ps[i].ParameterType);
            }
            il.Emit(OpCodes.Stelem_Ref);
        }
        il.Emit(OpCodes.Call, typeof(Handler).GetMethod("Invoke"));
        if (invoke.ReturnType == typeof(void))
        {
            il.Emit(OpCodes.Pop);
        }
        else
        {
            il.Emit(OpCodes.Unbox_Any, invoke.ReturnType);
        }
        il.Emit(OpCodes.Ret);
        methods[t] = dm;
        return dm;
    }

    sealed class Handler : LuaDelegate
    {
        public LuaTable self;
        public Type ret;
        public bool spread;

        public object Invoke(object[] args)
        {
            object[] r = null;
            if (func != null)
            {
                List<object> a = new List<object>();
                if (self != null)
                {
                    a.Add(self);
                }
                a.AddRange(args);
                if (spread && args.Length > 0)
                {
                    a.RemoveAt(a.Count - 1);
                    System.Collections.IEnumerable rest = args[args.Length - 1] as System.Collections.IEnumerable;
                    if (rest != null)
                    {
                        foreach (object o in rest)
                        {
                            a.Add(o);
                        }
                    }
                }
                r = func.Call(a.ToArray());
            }
            return Result(r != null && r.Length > 0 ? r[0] : null);
        }

        object Result(object v)
        {
            if (ret == typeof(void))
            {
                return null;
            }
            if (v == null)
            {
                return ret.IsValueType ? Activator.CreateInstance(ret) : null;
            }
            if (ret.IsInstanceOfType(v))
            {
                return v;
            }
            return ret.IsEnum ? Enum.ToObject(ret, Convert.ToInt64(v)) : Convert.ChangeType(v, ret);
        }
    }
}
