// Small working replacement of ToLua's references to Lua values (LuaBaseRef, LuaFunction, LuaTable), LuaDelegate and
// the event token EventObject, over KeraLua. A reference is a slot in the Lua registry; a disposed reference, or one of
// a disposed state, compares equal to null. Errors inside a call come back as LuaException (message with traceback).
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaBaseRef
    {
        internal LuaState state;
        internal int reference;

        internal LuaBaseRef(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        ~LuaBaseRef()
        {
            if (Alive)
            {
                state.dead.Enqueue(reference);
            }
        }

        internal bool Alive
        {
            get { return reference > 0 && state != null && !state.disposed; }
        }

        public void Dispose()
        {
            if (Alive)
            {
                state.lua.Unref(LuaRegistry.Index, reference);
            }
            reference = 0;
            GC.SuppressFinalize(this);
        }

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            bool an = a is null || !a.Alive, bn = b is null || !b.Alive;
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b) || a.state == b.state && a.state.RawEqual(a.reference, b.reference);
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b)
        {
            return !(a == b);
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        internal LuaFunction(LuaState state, int reference) : base(state, reference)
        {
        }

        public void Call()
        {
            Call(null);
        }

        public object[] Call(params object[] args)
        {
            if (!Alive)
            {
                throw new LuaException("attempt to call a disposed LuaFunction");
            }
            return state.Call(reference, args);
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(LuaState state, int reference) : base(state, reference)
        {
        }

        public object this[string key]
        {
            get { return Alive ? state.Index(reference, key) : null; }
        }

        public LuaFunction GetLuaFunction(string key)
        {
            return this[key] as LuaFunction;
        }

        public string GetStringField(string name)
        {
            object o = this[name];
            return o is double ? ToLua.NumberText((double)o) : o as string;
        }
    }

    // Target of the delegates that DelegateFactory builds around a Lua function.
    public class LuaDelegate
    {
        public LuaFunction func;

        public static bool operator ==(LuaDelegate a, LuaDelegate b)
        {
            if (a is null || b is null)
            {
                return a is null && b is null;
            }
            return ReferenceEquals(a, b) || a.func == b.func;
        }

        public static bool operator !=(LuaDelegate a, LuaDelegate b)
        {
            return !(a == b);
        }
    }

    public enum EventOp
    {
        Add = 1,
        Sub = 2,
    }

    // What Lua's "event + func" or "event - func" yields; the event's setter reads it.
    public class EventObject
    {
        public EventOp op;
        public LuaFunction func;
        readonly string name;

        public EventObject(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
