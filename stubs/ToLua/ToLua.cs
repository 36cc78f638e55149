// Small working replacement of ToLua's ToLua and TypeChecker (value conversion between Lua and C#), over KeraLua.
// To C#: nil -> null, number -> double, string, boolean -> bool, table -> LuaTable, function -> LuaFunction,
// userdata -> the C# object; a table made by Push(Vector2/Vector3/Quaternion/Color/Bounds) -> that struct.
// To Lua: null -> nil, numbers -> number (an integral value as a Lua integer, so it prints like LuaJIT's "3"),
// string, bool, LuaFunction/LuaTable -> the referenced value, Vector2/3 -> {x, y[, z]}, Quaternion -> {x, y, z, w},
// Color -> {r, g, b, a}, Bounds -> {center = {...}, size = {...}} (each with a metatable whose __vt names the type),
// a destroyed UnityEngine.Object -> nil, anything else (enums included) -> userdata. An enum value is a userdata
// holding the boxed enum, the same userdata for equal values, so == works between values from Lua and from C#;
// CheckObject also accepts a number for an enum type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = Lua.FromIntPtr(L).GetTop();
            if (n != count)
            {
                throw new LuaException("no overload for method takes '" + n + "' arguments, expected " + count);
            }
        }

        public static object ToObject(IntPtr L, int stackPos)
        {
            return Convert(Lua.FromIntPtr(L), LuaState.Get(L), stackPos, typeof(object));
        }

        public static object ToVarObject(IntPtr L, int stackPos)
        {
            return ToObject(L, stackPos);
        }

        public static object[] ToParamsObject(IntPtr L, int stackPos, int count)
        {
            object[] r = new object[Math.Max(count, 0)];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = ToObject(L, stackPos + i);
            }
            return r;
        }

        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            return Convert(Lua.FromIntPtr(L), LuaState.Get(L), stackPos, type);
        }

        public static UnityEngine.Object CheckUnityObject(IntPtr L, int stackPos, Type type)
        {
            return (UnityEngine.Object)CheckObject(L, stackPos, type);
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos)
        {
            return (T[])CheckObject(L, stackPos, typeof(T[]));
        }

        public static object[] CheckObjectArray(IntPtr L, int stackPos)
        {
            return (object[])CheckObject(L, stackPos, typeof(object[]));
        }

        public static T[] CheckNumberArray<T>(IntPtr L, int stackPos)
        {
            return (T[])CheckObject(L, stackPos, typeof(T[]));
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType t = l.Type(stackPos);
            if (t != LuaType.String && t != LuaType.Number && t != LuaType.Nil)
            {
                throw ArgError(l, stackPos, "string");
            }
            return ToString(L, stackPos);
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.String)
            {
                return l.ToString(stackPos, false);
            }
            return t == LuaType.Number ? NumberText(l.ToNumber(stackPos)) : null;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType t = l.Type(stackPos);
            if (t != LuaType.Function && t != LuaType.Nil)
            {
                throw ArgError(l, stackPos, "function");
            }
            return ToLuaFunction(L, stackPos);
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.Type(stackPos) == LuaType.Function ? new LuaFunction(LuaState.Get(L), LuaState.RefAt(l, stackPos)) : null;
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil)
            {
                return null;
            }
            if (t != LuaType.Table)
            {
                throw ArgError(l, stackPos, "table");
            }
            return new LuaTable(LuaState.Get(L), LuaState.RefAt(l, stackPos));
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.Type(stackPos) == LuaType.Table ? (Vector3)ReadValue(l, stackPos, typeof(Vector3)) : Vector3.zero;
        }

        public static Quaternion ToQuaternion(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.Type(stackPos) == LuaType.Table ? (Quaternion)ReadValue(l, stackPos, typeof(Quaternion)) : Quaternion.identity;
        }

        public static Color ToColor(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.Type(stackPos) == LuaType.Table ? (Color)ReadValue(l, stackPos, typeof(Color)) : default(Color);
        }

        public static Bounds ToBounds(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.Type(stackPos) == LuaType.Table ? (Bounds)ReadValue(l, stackPos, typeof(Bounds)) : default(Bounds);
        }

        public static void Push(IntPtr L, UnityEngine.Object obj)
        {
            Push(L, (object)obj);
        }

        public static void Push(IntPtr L, Array array)
        {
            Push(L, (object)array);
        }

        public static void Push(IntPtr L, Delegate ev)
        {
            Push(L, (object)ev);
        }

        public static void Push(IntPtr L, Enum e)
        {
            Push(L, (object)e);
        }

        public static void Push(IntPtr L, EventObject ev)
        {
            Push(L, (object)ev);
        }

        public static void Push(IntPtr L, IEnumerator iter)
        {
            Push(L, (object)iter);
        }

        public static void Push(IntPtr L, Vector2 v2)
        {
            Push(L, (object)v2);
        }

        public static void Push(IntPtr L, Vector3 v3)
        {
            Push(L, (object)v3);
        }

        public static void Push(IntPtr L, Quaternion q)
        {
            Push(L, (object)q);
        }

        public static void Push(IntPtr L, Bounds bound)
        {
            Push(L, (object)bound);
        }

        public static void Push(IntPtr L, object obj)
        {
            PushVar(Lua.FromIntPtr(L), LuaState.Get(L), obj);
        }

        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            PushString(Lua.FromIntPtr(L), o != null ? o.ToString() : "null");
            return 1;
        }

        internal static void PushVar(Lua l, LuaState s, object o)
        {
            if (o == null || o is UnityEngine.Object && (UnityEngine.Object)o == null)
            {
                l.PushNil();
            }
            else if (o is string)
            {
                PushString(l, (string)o);
            }
            else if (o is bool)
            {
                l.PushBoolean((bool)o);
            }
            else if (IsNumber(o.GetType()))
            {
                PushNumber(l, System.Convert.ToDouble(o));
            }
            else if (o is LuaBaseRef)
            {
                LuaBaseRef r = (LuaBaseRef)o;
                LuaState.Push(l, r.Alive ? r.reference : 0);
            }
            else if (o is Vector3)
            {
                Vector3 v = (Vector3)o;
                PushTable(l, s, "Vector3", "x", v.x, "y", v.y, "z", v.z);
            }
            else if (o is Vector2)
            {
                Vector2 v = (Vector2)o;
                PushTable(l, s, "Vector2", "x", v.x, "y", v.y);
            }
            else if (o is Quaternion)
            {
                Quaternion q = (Quaternion)o;
                PushTable(l, s, "Quaternion", "x", q.x, "y", q.y, "z", q.z, "w", q.w);
            }
            else if (o is Color)
            {
                Color c = (Color)o;
                PushTable(l, s, "Color", "r", c.r, "g", c.g, "b", c.b, "a", c.a);
            }
            else if (o is Bounds)
            {
                Bounds b = (Bounds)o;
                PushTable(l, s, "Bounds");
                l.PushString("center");
                PushVar(l, s, b.center);
                l.RawSet(-3);
                l.PushString("size");
                PushVar(l, s, b.size);
                l.RawSet(-3);
            }
            else
            {
                s.PushObject(l, o);
            }
        }

        static void PushTable(Lua l, LuaState s, string meta, params object[] kv)
        {
            l.CreateTable(0, kv.Length / 2);
            for (int i = 0; i < kv.Length; i += 2)
            {
                l.PushString((string)kv[i]);
                PushNumber(l, (float)kv[i + 1]);
                l.RawSet(-3);
            }
            LuaState.Push(l, s.ValueMeta(meta));
            l.SetMetaTable(-2);
        }

        internal static void PushNumber(Lua l, double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 9e15)
            {
                l.PushInteger((long)d);
            }
            else
            {
                l.PushNumber(d);
            }
        }

        internal static void PushString(Lua l, string s)
        {
            if (s == null)
            {
                l.PushNil();
            }
            else
            {
                l.PushString(s);
            }
        }

        internal static string NumberText(double d)
        {
            // An integral value under 9e15 prints with no fraction (3.0 gives "3"); any other
            // value uses round-trip formatting, so 0.1 + 0.2 gives "0.30000000000000004", unlike
            // LuaJIT's own number-to-string, which keeps 14 significant digits and gives "0.3".
            return d == Math.Floor(d) && Math.Abs(d) < 9e15 ? ((long)d).ToString(CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
        }

        internal static LuaException ArgError(Lua l, int pos, string expected)
        {
            LuaState s = LuaState.Get(l.Handle);
            object o = s != null ? s.ObjectAt(l, pos) : null;
            string got = o != null ? o.GetType().Name : l.TypeName(l.Type(pos));
            return new LuaException("bad argument #" + pos + " (" + expected + " expected, got " + got + ")");
        }

        internal static bool IsNumber(Type t)
        {
            return t.IsPrimitive && t != typeof(bool) && t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr) || t == typeof(decimal);
        }

        static string ValueName(Type t)
        {
            return t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Bounds) ? t.Name : null;
        }

        // The Lua value at i as type t (ToLua's CheckObject); typeof(object) gives the plain conversion (ToObject).
        internal static object Convert(Lua l, LuaState s, int i, Type t)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            switch (l.Type(i))
            {
                case LuaType.None:
                case LuaType.Nil:
                    if (!t.IsValueType || u != t)
                    {
                        return null;
                    }
                    break;
                case LuaType.Number:
                    double d = l.ToNumber(i);
                    if (t == typeof(object))
                    {
                        return d;
                    }
                    if (u.IsEnum)
                    {
                        return Enum.ToObject(u, (long)d);
                    }
                    if (IsNumber(u))
                    {
                        return System.Convert.ChangeType(u == typeof(float) || u == typeof(double) || u == typeof(decimal) ? d : Math.Truncate(d), u, CultureInfo.InvariantCulture);
                    }
                    break;
                case LuaType.String:
                    if (t == typeof(string) || t == typeof(object))
                    {
                        return l.ToString(i, false);
                    }
                    break;
                case LuaType.Boolean:
                    if (u == typeof(bool) || t == typeof(object))
                    {
                        return l.ToBoolean(i);
                    }
                    break;
                case LuaType.Function:
                    if (t.IsAssignableFrom(typeof(LuaFunction)))
                    {
                        return new LuaFunction(s, LuaState.RefAt(l, i));
                    }
                    break;
                case LuaType.Table:
                    object r = FromTable(l, s, l.AbsIndex(i), t, u);
                    if (r != null)
                    {
                        return r;
                    }
                    break;
                case LuaType.UserData:
                    object o = s.ObjectAt(l, i);
                    if (o == null || u.IsInstanceOfType(o))
                    {
                        return o;
                    }
                    if (o is Enum && IsNumber(u))
                    {
                        return System.Convert.ChangeType(o, u);
                    }
                    break;
            }
            if (t == typeof(object))
            {
                return null;
            }
            throw ArgError(l, i, t.Name);
        }

        static object FromTable(Lua l, LuaState s, int a, Type t, Type u)
        {
            if (ValueName(u) != null)
            {
                return ReadValue(l, a, u);
            }
            if (t == typeof(object))
            {
                string vt = null;
                if (l.GetMetaTable(a))
                {
                    l.PushString("__vt");
                    l.RawGet(-2);
                    vt = l.Type(-1) == LuaType.String ? l.ToString(-1, false) : null;
                    l.Pop(2);
                }
                Type v = vt == "Vector3" ? typeof(Vector3) : vt == "Vector2" ? typeof(Vector2) : vt == "Quaternion" ? typeof(Quaternion) : vt == "Color" ? typeof(Color) : vt == "Bounds" ? typeof(Bounds) : null;
                if (v != null)
                {
                    return ReadValue(l, a, v);
                }
            }
            if (t.IsAssignableFrom(typeof(LuaTable)))
            {
                return new LuaTable(s, LuaState.RefAt(l, a));
            }
            bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (!t.IsArray && !isList)
            {
                return null;
            }
            Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            int n = l.RawLen(a);
            IList list = t.IsArray ? Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
            for (int k = 0; k < n; k++)
            {
                l.RawGetInteger(a, k + 1);
                object v = Convert(l, s, -1, e);
                l.Pop(1);
                if (t.IsArray)
                {
                    list[k] = v;
                }
                else
                {
                    list.Add(v);
                }
            }
            return list;
        }

        static object ReadValue(Lua l, int i, Type t)
        {
            int a = l.AbsIndex(i);
            if (t == typeof(Bounds))
            {
                l.PushString("center");
                l.RawGet(a);
                Vector3 c = l.Type(-1) == LuaType.Table ? (Vector3)ReadValue(l, -1, typeof(Vector3)) : Vector3.zero;
                l.PushString("size");
                l.RawGet(a);
                Vector3 z = l.Type(-1) == LuaType.Table ? (Vector3)ReadValue(l, -1, typeof(Vector3)) : Vector3.zero;
                l.Pop(2);
                return new Bounds(c, z);
            }
            if (t == typeof(Color))
            {
                return new Color(Field(l, a, "r"), Field(l, a, "g"), Field(l, a, "b"), Field(l, a, "a"));
            }
            if (t == typeof(Quaternion))
            {
                return new Quaternion(Field(l, a, "x"), Field(l, a, "y"), Field(l, a, "z"), Field(l, a, "w"));
            }
            if (t == typeof(Vector2))
            {
                return new Vector2(Field(l, a, "x"), Field(l, a, "y"));
            }
            return new Vector3(Field(l, a, "x"), Field(l, a, "y"), Field(l, a, "z"));
        }

        static float Field(Lua l, int a, string key)
        {
            l.PushString(key);
            l.RawGet(a);
            float f = (float)l.ToNumber(-1);
            l.Pop(1);
            return f;
        }

        // Whether the Lua value at i can be read as t (TypeChecker): nil fits reference types, a number fits the
        // numeric types (not enums, whose values are userdata), a table fits LuaTable, arrays, lists and the Unity values.
        internal static bool Fits(Lua l, LuaState s, int i, Type t)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            LuaType lt = l.Type(i);
            if (t == typeof(object))
            {
                return lt != LuaType.None;
            }
            switch (lt)
            {
                case LuaType.Nil:
                    return !t.IsValueType || u != t;
                case LuaType.Number:
                    return IsNumber(u);
                case LuaType.String:
                    return t == typeof(string);
                case LuaType.Boolean:
                    return u == typeof(bool);
                case LuaType.Function:
                    return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case LuaType.Table:
                    return t == typeof(LuaTable) || ValueName(u) != null || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                case LuaType.UserData:
                    object o = s.ObjectAt(l, i);
                    return o == null ? !t.IsValueType : u.IsInstanceOfType(o);
            }
            return false;
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaState s = LuaState.Get(L);
            for (int i = 0; i < types.Length; i++)
            {
                if (!ToLua.Fits(l, s, begin + i, types[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CheckParamsType(IntPtr L, Type t, int begin, int count)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaState s = LuaState.Get(L);
            for (int i = 0; i < count; i++)
            {
                if (!ToLua.Fits(l, s, begin + i, t))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
