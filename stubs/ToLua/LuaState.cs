// Small working replacement of ToLua's LuaState, over KeraLua (Lua 5.4).
// Registration builds plain Lua tables: a class table per bound type, held in its module table, that is also the
// metatable of the type's userdata. Its __index finds functions (rawset in the table), then RegVar getters (called with
// the object), then the base class's table; __newindex calls RegVar setters (object, value). The class table's own
// metatable does the same for static access (getter and setter get the class table at index 1).
// A C# object pushed to Lua is a full userdata holding an index into this state's object list; the same object always
// gives the same userdata while that is alive. Every C# function is run by a trampoline inside a small Lua closure: a
// C# exception or a recorded error (luaL_throw, toluaL_exception) comes back as a marker, and the closure calls error().
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaStatePtr
    {
        internal Lua lua;

        public void LuaSetTop(int newTop)
        {
            lua.SetTop(newTop);
        }

        public void LuaGetField(int index, string key)
        {
            lua.GetField(index, key);
        }

        public void LuaSetField(int idx, string key)
        {
            lua.SetField(idx, key);
        }

        public void LuaGC(LuaGCOptions what, int data = 0)
        {
            lua.GarbageCollector((LuaGC)what, data);
        }
    }

    public class LuaState : LuaStatePtr
    {
        const string Boot = @"
local ERR = ...
local rawget, rawset, rawequal, error, select, setmetatable, tostring = rawget, rawset, rawequal, error, select, setmetatable, tostring
local R, info = {}, {}
local function chk(...)
    if rawequal((...), ERR) then error((select(2, ...)), 2) end
    return ...
end
function R.wrap(f) return function(...) return chk(f(...)) end end
local function find(c, o, k)
    repeat
        local v = rawget(c, k)
        if v ~= nil then return v end
        local i = info[c]
        local g = i.get[k]
        if g then return g(o) end
        c = i.base
    until c == nil
end
local function assign(c, o, k, v, strict)
    repeat
        local i = info[c]
        local s = i.set[k]
        if s then return s(o, v) end
        if i.get[k] then error(""property '"" .. tostring(k) .. ""' is read-only"", 2) end
        c = i.base
    until c == nil
    if strict then error(""field or property '"" .. tostring(k) .. ""' does not exist"", 2) end
    rawset(o, k, v)
end
function R.newclass(mod, name, base)
    local c = {}
    info[c] = {get = {}, set = {}, base = base}
    c.__index = function(o, k) return find(c, o, k) end
    c.__newindex = function(o, k, v) return assign(c, o, k, v, true) end
    c.__gc, c.__tostring, c.__name = R.gc, R.tostr, name
    setmetatable(c, {__index = function(t, k) return find(c, t, k) end, __newindex = function(t, k, v) return assign(c, t, k, v, false) end})
    rawset(mod, name, c)
    return c
end
function R.regvar(c, name, g, s) info[c].get[name], info[c].set[name] = g, s end
function R.getpath(p)
    local t = _G
    for k in string.gmatch(p, '[^%.]+') do
        if type(t) ~= 'table' and type(t) ~= 'userdata' then return nil end
        t = t[k]
    end
    return t
end
function R.get(t, k) return t[k] end
function R.addsearcher(f) table.insert(package.searchers, 2, f) end
R.ubox = setmetatable({}, {__mode = 'v'})
R.gen, R.ev = {}, {}
for _, n in ipairs({'Vector2', 'Vector3', 'Quaternion', 'Color', 'Bounds'}) do R[n] = {__vt = n, __name = n} end
return R";

        const int Magic = 0x546F4C75;
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        internal static readonly IntPtr ErrTag = new IntPtr(0x7E57);
        [ThreadStatic] internal static string pending;

        internal bool disposed;
        internal IntPtr cur;
        internal readonly ConcurrentQueue<int> dead = new ConcurrentQueue<int>();
        readonly Dictionary<string, int> refs = new Dictionary<string, int>();
        readonly IntPtr handle;
        readonly List<object> objs = new List<object> { null };
        readonly Stack<int> free = new Stack<int>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(new Same());
        readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metas = new Dictionary<Type, int>();
        readonly List<KeraLua.LuaFunction> keep = new List<KeraLua.LuaFunction>();
        readonly Stack<int> modules = new Stack<int>();
        readonly List<LuaBaseRef> delayed = new List<LuaBaseRef>();
        readonly int uboxRef, genRef, evRef, traceRef;
        int current;
        string currentName;

        public LuaState()
        {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            handle = lua.Handle;
            states[handle] = this;
            Check(lua, lua.LoadString(Boot, "=tolua"));
            lua.PushLightUserData(ErrTag);
            Check(lua, lua.PCall(1, 1, 0));
            foreach (string k in new[] { "wrap", "newclass", "regvar", "getpath", "get", "addsearcher", "ubox", "gen", "ev", "Vector2", "Vector3", "Quaternion", "Color", "Bounds" })
            {
                lua.GetField(-1, k);
                refs[k] = lua.Ref(LuaRegistry.Index);
            }
            SetFn(-1, "gc", Gc);
            SetFn(-1, "tostr", ToLua.op_ToString);
            lua.Pop(1);
            lua.PushGlobalTable();
            refs["_G"] = lua.Ref(LuaRegistry.Index);
            lua.GetGlobal("debug");
            lua.GetField(-1, "traceback");
            traceRef = lua.Ref(LuaRegistry.Index);
            lua.Pop(1);
            uboxRef = refs["ubox"];
            genRef = refs["gen"];
            evRef = refs["ev"];
            Push(lua, genRef);
            SetFn(-1, "__index", GenIndex);
            SetFn(-1, "__len", GenLen);
            SetFn(-1, "__gc", Gc);
            SetFn(-1, "__tostring", ToLua.op_ToString);
            Push(lua, evRef);
            SetFn(-1, "__add", p => EvOp(p, EventOp.Add));
            SetFn(-1, "__sub", p => EvOp(p, EventOp.Sub));
            SetFn(-1, "__gc", Gc);
            SetFn(-1, "__tostring", ToLua.op_ToString);
            lua.Pop(2);
            Push(lua, refs["addsearcher"]);
            PushFn(Loader);
            Check(lua, lua.PCall(1, 0, 0));
        }

        public static LuaState Get(IntPtr ptr)
        {
            LuaState s;
            if (states.TryGetValue(ptr, out s) || states.TryGetValue(Lua.FromIntPtr(ptr).MainThread.Handle, out s))
            {
                return s;
            }
            return null;
        }

        public static bool operator ==(LuaState a, LuaState b)
        {
            bool an = a is null || a.disposed, bn = b is null || b.disposed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(LuaState a, LuaState b)
        {
            return !(a == b);
        }

        // ToLua loads its own Lua libraries here; this replacement needs none.
        public void Start()
        {
        }

        public int OpenLibs(LuaCSFunction open)
        {
            return open(handle);
        }

        public void AddSearchPath(string fullPath)
        {
            // Takes the path as given. ToLua throws for a path that is not rooted and stores it as
            // a "?.lua" search pattern. Here any string is kept once, as a plain folder that
            // ReadFile joins with the file name.
            LuaFileUtils.Instance.AddSearchPath(fullPath);
        }

        public object[] DoFile(string fileName)
        {
            byte[] bytes = LuaFileUtils.Instance.ReadFile(fileName);
            if (bytes == null)
            {
                throw new LuaException("cannot open " + fileName);
            }
            Lua l = Thread();
            int top = l.GetTop();
            Push(l, traceRef);
            if (l.LoadBuffer(NoBom(bytes), "@" + fileName) != LuaStatus.OK)
            {
                string msg = ErrorText(l);
                l.SetTop(top);
                throw new LuaException(msg);
            }
            return PCall(l, top, 0);
        }

        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            // Each call makes a new registry reference, which the caller must Dispose, as
            // LuaLooper does. ToLua instead keeps one LuaFunction per name and hands that cached
            // object back with its count raised.
            return (LuaFunction)Find(name, LuaType.Function, beLogMiss);
        }

        public LuaTable GetTable(string fullPath, bool beLogMiss = true)
        {
            return (LuaTable)Find(fullPath, LuaType.Table, beLogMiss);
        }

        public void DelayDispose(LuaBaseRef br)
        {
            if (br != null)
            {
                delayed.Add(br);
            }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            lua.Close();
            disposed = true;
            states.Remove(handle);
            objs.Clear();
            ids.Clear();
            keep.Clear();
        }

        public void BeginModule(string name)
        {
            int parent = modules.Count > 0 ? modules.Peek() : refs["_G"];
            if (name == null)
            {
                modules.Push(parent);
                return;
            }
            Push(lua, parent);
            lua.GetSubTable(-1, name);
            modules.Push(lua.Ref(LuaRegistry.Index));
            lua.Pop(1);
        }

        public void EndModule()
        {
            modules.Pop();
        }

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            int b = 0;
            if (baseType != null)
            {
                classes.TryGetValue(baseType, out b);
            }
            currentName = name ?? t.Name;
            current = NewClass(currentName, b);
            classes[t] = current;
            metas.Clear();
            return current;
        }

        public void EndClass()
        {
            current = 0;
        }

        public int BeginEnum(Type t)
        {
            return BeginClass(t, null);
        }

        public void EndEnum()
        {
            current = 0;
        }

        public void BeginStaticLibs(string name)
        {
            currentName = name;
            current = NewClass(name, 0);
        }

        public void EndStaticLibs()
        {
            current = 0;
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            Registering();
            Push(lua, current);
            SetFn(-1, name, func, currentName + "." + name);
            lua.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            Registering();
            Push(lua, refs["regvar"]);
            Push(lua, current);
            lua.PushString(name);
            PushFn(get, currentName + "." + name);
            PushFn(set, currentName + "." + name);
            Check(lua, lua.PCall(4, 0, 0));
        }

        void Registering()
        {
            if (current == 0)
            {
                throw new LuaException("RegFunction and RegVar belong between BeginClass/BeginEnum/BeginStaticLibs and their End");
            }
        }

        int NewClass(string name, int baseRef)
        {
            Push(lua, refs["newclass"]);
            Push(lua, modules.Count > 0 ? modules.Peek() : refs["_G"]);
            lua.PushString(name);
            Push(lua, baseRef);
            Check(lua, lua.PCall(3, 1, 0));
            return lua.Ref(LuaRegistry.Index);
        }

        object Find(string path, LuaType want, bool log)
        {
            Lua l = Thread();
            Collect(l);
            int top = l.GetTop();
            Push(l, refs["getpath"]);
            l.PushString(path);
            object r = null;
            if (l.PCall(1, 1, 0) == LuaStatus.OK && l.Type(-1) == want)
            {
                r = want == LuaType.Function ? new LuaFunction(this, RefAt(l, -1)) : (object)new LuaTable(this, RefAt(l, -1));
            }
            l.SetTop(top);
            if (r == null && log)
            {
                UnityEngine.Debug.LogWarning("Lua " + (want == LuaType.Function ? "function " : "table ") + path + " not exists");
            }
            return r;
        }

        // Runs the function (and its arguments) pushed above the traceback handler at top + 1.
        internal object[] PCall(Lua l, int top, int nargs)
        {
            if (l.PCall(nargs, -1, top + 1) != LuaStatus.OK)
            {
                string msg = ErrorText(l);
                l.SetTop(top);
                throw new LuaException(msg);
            }
            int n = l.GetTop() - top - 1;
            object[] r = null;
            if (n > 0)
            {
                r = new object[n];
                for (int i = 0; i < n; i++)
                {
                    r[i] = ToLua.Convert(l, this, top + 2 + i, typeof(object));
                }
            }
            l.SetTop(top);
            return r;
        }

        internal object[] Call(int funcRef, object[] args)
        {
            Lua l = Thread();
            Collect(l);
            int top = l.GetTop();
            int n = args == null ? 0 : args.Length;
            l.CheckStack(n + 8);
            Push(l, traceRef);
            Push(l, funcRef);
            for (int i = 0; i < n; i++)
            {
                ToLua.PushVar(l, this, args[i]);
            }
            return PCall(l, top, n);
        }

        internal object Index(int tableRef, string key)
        {
            Lua l = Thread();
            int top = l.GetTop();
            Push(l, refs["get"]);
            Push(l, tableRef);
            l.PushString(key);
            if (l.PCall(2, 1, 0) != LuaStatus.OK)
            {
                string msg = ErrorText(l);
                l.SetTop(top);
                throw new LuaException(msg);
            }
            object r = ToLua.Convert(l, this, -1, typeof(object));
            l.SetTop(top);
            return r;
        }

        internal bool RawEqual(int a, int b)
        {
            Lua l = Thread();
            Push(l, a);
            Push(l, b);
            bool r = l.RawEqual(-1, -2);
            l.Pop(2);
            return r;
        }

        // The thread that is running now: the one that called into C#, else the main thread.
        internal Lua Thread()
        {
            if (disposed)
            {
                throw new LuaException("the LuaState is disposed");
            }
            return cur != IntPtr.Zero ? Lua.FromIntPtr(cur) : lua;
        }

        internal void Collect()
        {
            for (int i = 0; i < delayed.Count; i++)
            {
                delayed[i].Dispose();
            }
            delayed.Clear();
            Collect(Thread());
        }

        void Collect(Lua l)
        {
            int r;
            while (dead.TryDequeue(out r))
            {
                l.Unref(LuaRegistry.Index, r);
            }
        }

        internal static void Push(Lua l, int r)
        {
            if (r > 0)
            {
                l.RawGetInteger(LuaRegistry.Index, r);
            }
            else
            {
                l.PushNil();
            }
        }

        internal static int RefAt(Lua l, int i)
        {
            l.PushCopy(i);
            return l.Ref(LuaRegistry.Index);
        }

        internal static string ErrorText(Lua l)
        {
            LuaType t = l.Type(-1);
            return t == LuaType.String || t == LuaType.Number ? l.ToString(-1, false) : "(error object is a " + l.TypeName(t) + " value)";
        }

        static void Check(Lua l, LuaStatus s)
        {
            if (s != LuaStatus.OK)
            {
                string msg = ErrorText(l);
                l.Pop(1);
                throw new LuaException(msg);
            }
        }

        static byte[] NoBom(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
            {
                byte[] r = new byte[b.Length - 3];
                Array.Copy(b, 3, r, 0, r.Length);
                return r;
            }
            return b;
        }

        // Pushes a C# function as a Lua closure that raises its recorded error; nil for null.
        void PushFn(LuaCSFunction f, string name = null)
        {
            if (f == null)
            {
                lua.PushNil();
                return;
            }
            KeraLua.LuaFunction t = p => Trampoline(p, f, name);
            keep.Add(t);
            Push(lua, refs["wrap"]);
            lua.PushCFunction(t);
            Check(lua, lua.PCall(1, 1, 0));
        }

        void SetFn(int table, string name, LuaCSFunction f, string label = null)
        {
            lua.PushString(name);
            PushFn(f, label);
            lua.RawSet(table - 2);
        }

        // A recorded error is prefixed with the registered name of the called function (Class.Member).
        int Trampoline(IntPtr p, LuaCSFunction f, string name)
        {
            IntPtr old = cur;
            cur = p;
            pending = null;
            int n;
            try
            {
                n = f(p);
            }
            catch (Exception e)
            {
                pending = e.Message;
                n = 0;
            }
            cur = old;
            if (pending == null)
            {
                return n;
            }
            Lua l = Lua.FromIntPtr(p);
            l.SetTop(0);
            l.PushLightUserData(ErrTag);
            l.PushString(name == null ? pending : name + ": " + pending);
            pending = null;
            return 2;
        }

        int Loader(IntPtr p)
        {
            Lua l = Lua.FromIntPtr(p);
            string name = l.ToString(1, false).Replace('.', '/');
            byte[] bytes = LuaFileUtils.Instance.ReadFile(name);
            if (bytes == null)
            {
                l.PushString("\n\tno file '" + name + "' in LuaFileUtils");
                return 1;
            }
            if (l.LoadBuffer(NoBom(bytes), "@" + (name.EndsWith(".lua") ? name : name + ".lua")) != LuaStatus.OK)
            {
                pending = ErrorText(l);
                return 0;
            }
            l.PushString(name);
            return 2;
        }

        internal void PushObject(Lua l, object o)
        {
            int id;
            Push(l, uboxRef);
            if (ids.TryGetValue(o, out id))
            {
                if (l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            IntPtr p = l.NewUserData(8);
            id = free.Count > 0 ? free.Pop() : objs.Count;
            if (id == objs.Count)
            {
                objs.Add(o);
            }
            else
            {
                objs[id] = o;
            }
            ids[o] = id;
            Marshal.WriteInt32(p, Magic);
            Marshal.WriteInt32(p, 4, id);
            Push(l, MetaOf(o.GetType()));
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, id);
            l.Remove(-2);
        }

        static int IdAt(Lua l, int i)
        {
            if (l.Type(i) != LuaType.UserData || l.RawLen(i) != 8)
            {
                return 0;
            }
            IntPtr p = l.ToUserData(i);
            return Marshal.ReadInt32(p) == Magic ? Marshal.ReadInt32(p, 4) : 0;
        }

        internal object ObjectAt(Lua l, int i)
        {
            int id = IdAt(l, i);
            return id > 0 && id < objs.Count ? objs[id] : null;
        }

        int MetaOf(Type t)
        {
            int r;
            if (metas.TryGetValue(t, out r))
            {
                return r;
            }
            for (Type b = t; b != null && r == 0; b = b.BaseType)
            {
                classes.TryGetValue(b, out r);
            }
            if (r == 0)
            {
                r = t == typeof(EventObject) ? evRef : genRef;
            }
            metas[t] = r;
            return r;
        }

        internal int ValueMeta(string name)
        {
            return refs[name];
        }

        int Gc(IntPtr p)
        {
            Lua l = Lua.FromIntPtr(p);
            int id = IdAt(l, 1), old;
            if (id > 0 && id < objs.Count)
            {
                object o = objs[id];
                objs[id] = null;
                free.Push(id);
                if (o != null && ids.TryGetValue(o, out old) && old == id)
                {
                    ids.Remove(o);
                }
            }
            return 0;
        }

        // Index and length of objects whose type has no wrap: lists and arrays by 0-based index, Length/Count,
        // dictionaries by key.
        int GenIndex(IntPtr p)
        {
            Lua l = Lua.FromIntPtr(p);
            object o = ObjectAt(l, 1);
            System.Collections.IList list = o as System.Collections.IList;
            System.Collections.IDictionary dict = o as System.Collections.IDictionary;
            LuaType kt = l.Type(2);
            object v = null;
            if (kt == LuaType.String && (l.ToString(2, false) == "Length" || l.ToString(2, false) == "Count") && o is System.Collections.ICollection)
            {
                v = ((System.Collections.ICollection)o).Count;
            }
            else if (kt == LuaType.Number && list != null)
            {
                int i = (int)l.ToNumber(2);
                v = i >= 0 && i < list.Count ? list[i] : null;
            }
            else if (dict != null && o.GetType().IsGenericType)
            {
                object key = ToLua.Convert(l, this, 2, o.GetType().GetGenericArguments()[0]);
                v = key != null && dict.Contains(key) ? dict[key] : null;
            }
            ToLua.PushVar(l, this, v);
            return 1;
        }

        int GenLen(IntPtr p)
        {
            Lua l = Lua.FromIntPtr(p);
            System.Collections.ICollection c = ObjectAt(l, 1) as System.Collections.ICollection;
            l.PushInteger(c != null ? c.Count : 0);
            return 1;
        }

        int EvOp(IntPtr p, EventOp op)
        {
            Lua l = Lua.FromIntPtr(p);
            EventObject ev = ObjectAt(l, 1) as EventObject;
            if (ev == null || l.Type(2) != LuaType.Function)
            {
                pending = "an event can only be combined with a function by + or -";
                return 0;
            }
            ev.func = new LuaFunction(this, RefAt(l, 2));
            ev.op = op;
            l.PushCopy(1);
            return 1;
        }

        sealed class Same : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b)
            {
                return a.GetType().IsValueType ? a.Equals(b) : ReferenceEquals(a, b);
            }

            public int GetHashCode(object o)
            {
                return o.GetType().IsValueType ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
            }
        }
    }
}
