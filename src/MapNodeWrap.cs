/*
 * Exposes the MapNode class to Lua scripts through ToLua. Register builds one class table that
 * binds a constructor, two query methods, a string conversion, and getter/setter pairs for
 * thirteen fields. Each callback reads its arguments from the Lua stack behind the pointer L and
 * converts them to C# values. It then calls into MapNode, pushes any result, and returns how many
 * values it pushed. Any C# exception becomes a Lua error through toluaL_exception, so none escapes
 * into the Lua runtime.
 */
using System;
using LuaInterface;

public class MapNodeWrap {
	/// <summary>
	/// Every name registered here becomes a key on the Lua-side MapNode table, so Lua code must use
	/// exactly these spellings, including the mixed casing of m_RoomTableId, m_NodeId and
	/// m_DoorManager.
	/// </summary>
	public static void Register(LuaState L) {
		// BeginClass opens the class table with System.Object as its base, and EndClass closes it.
		// Every RegFunction and RegVar call must sit between the two to land on this class.
		L.BeginClass(typeof(MapNode), typeof(System.Object));
		L.RegFunction("GetRoomId", GetRoomId);
		L.RegFunction("GetParentId", GetParentId);
		// Lua creates instances with MapNode.New(), which is routed to _CreateMapNode rather than
		// to a function named New.
		L.RegFunction("New", _CreateMapNode);
		// Printing or tostring-ing a node in Lua goes through ToLua's shared op_ToString handler
		// instead of a MapNode-specific one.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar pairs a getter with a setter, so reading node.m_parentJoin in Lua calls
		// get_m_parentJoin and assigning it calls set_m_parentJoin.
		L.RegVar("m_parentJoin", get_m_parentJoin, set_m_parentJoin);
		L.RegVar("m_children", get_m_children, set_m_children);
		L.RegVar("m_childrenCount", get_m_childrenCount, set_m_childrenCount);
		L.RegVar("m_minimapData", get_m_minimapData, set_m_minimapData);
		L.RegVar("m_mapRoom", get_m_mapRoom, set_m_mapRoom);
		L.RegVar("m_position", get_m_position, set_m_position);
		L.RegVar("m_rotation", get_m_rotation, set_m_rotation);
		L.RegVar("m_bounds", get_m_bounds, set_m_bounds);
		L.RegVar("m_instantiate", get_m_instantiate, set_m_instantiate);
		L.RegVar("m_RoomTableId", get_m_RoomTableId, set_m_RoomTableId);
		L.RegVar("m_NodeId", get_m_NodeId, set_m_NodeId);
		L.RegVar("m_DoorManager", get_m_DoorManager, set_m_DoorManager);
		L.RegVar("m_transform", get_m_transform, set_m_transform);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMapNode(IntPtr L) {
		try {
			// lua_gettop returns the number of arguments passed. Only a zero-argument call builds
			// a node: MapNode.New() gives count 0 and succeeds, while MapNode.New(5) gives count 1
			// and takes the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0) {
				MapNode obj = new MapNode();
				// The new node is pushed as the single return value, which is why the function
				// returns 1.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				// luaL_throw raises a Lua error with this message; its return value only satisfies
				// the int return type of the callback.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MapNode.New");
			}
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRoomId(IntPtr L) {
		try {
			// Exactly one argument is required: the node itself, as passed by colon syntax
			// node:GetRoomId(). Passing anything extra, such as node:GetRoomId(1), makes the count
			// 2 and raises an error.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that stack index 1 holds a MapNode and raises a Lua error
			// otherwise, so the cast cannot receive a wrong type.
			MapNode obj = (MapNode)ToLua.CheckObject(L, 1, typeof(MapNode));
			int o = obj.GetRoomId();
			// The int is pushed as a Lua integer, and returning 1 tells Lua that one result is on
			// the stack.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetParentId(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			MapNode obj = (MapNode)ToLua.CheckObject(L, 1, typeof(MapNode));
			// Same argument rules as GetRoomId; only the MapNode method called differs.
			int o = obj.GetParentId();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_parentJoin(IntPtr L) {
		// o is declared outside the try block so the catch block can still see whether the object
		// at index 1 was nil.
		object o = null;

		try {
			// ToObject does no type check, unlike CheckObject. A wrong type fails at the cast
			// below, and a nil self fails when the field is read; both land in the catch block.
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			MapJoin ret = obj.m_parentJoin;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e) {
			// When self was nil, Lua sees a readable indexing message naming the field. Otherwise
			// the original exception message is passed through unchanged.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_parentJoin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_children(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// The list is pushed with PushObject as a general object, the same way as MapJoin,
			// rather than through a type-specific Push overload.
			System.Collections.Generic.List<MapNode> ret = obj.m_children;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_children on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_childrenCount(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// m_childrenCount is read directly from its own field and is not computed from
			// m_children here.
			int ret = obj.m_childrenCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_childrenCount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_minimapData(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			System.Collections.Generic.List<MinimapData> ret = obj.m_minimapData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_minimapData on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_mapRoom(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// The explicit cast gives ret the static type MapRoom, which decides the ToLua.Push
			// overload chosen at compile time.
			MapRoom ret = (MapRoom)obj.m_mapRoom;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_mapRoom on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_position(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Vector3 is a struct, so ret holds a C# copy of the field before ToLua's Vector3
			// overload pushes it.
			UnityEngine.Vector3 ret = obj.m_position;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_position on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_rotation(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Same pattern as m_position, with ToLua's Quaternion overload.
			UnityEngine.Quaternion ret = obj.m_rotation;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_rotation on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_bounds(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			UnityEngine.Bounds ret = obj.m_bounds;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bounds on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_instantiate(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// The cast to GameObject fixes the static type so the matching Push overload is
			// selected.
			UnityEngine.GameObject ret = (UnityEngine.GameObject)obj.m_instantiate;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_instantiate on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_RoomTableId(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			int ret = obj.m_RoomTableId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RoomTableId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_NodeId(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			int ret = obj.m_NodeId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_NodeId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_DoorManager(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// As with m_mapRoom, the cast sets the static type that chooses the Push overload.
			DoorManager ret = (DoorManager)obj.m_DoorManager;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_DoorManager on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_transform(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			UnityEngine.Transform ret = (UnityEngine.Transform)obj.m_transform;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_transform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_parentJoin(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// The new value comes from stack index 2. CheckObject raises a Lua error if it is not
			// a MapJoin, leaving the field unchanged.
			MapJoin arg0 = (MapJoin)ToLua.CheckObject(L, 2, typeof(MapJoin));
			obj.m_parentJoin = arg0;
			// Setters push nothing, so they return 0 results to Lua.
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_parentJoin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_children(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Only a value that passes as List<MapNode> is accepted. m_childrenCount is not
			// updated here, so the two fields stay in step only if Lua also sets the count.
			System.Collections.Generic.List<MapNode> arg0 = (System.Collections.Generic.List<MapNode>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<MapNode>));
			obj.m_children = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_children on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_childrenCount(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// luaL_checknumber returns a double, and the int cast truncates toward zero. For
			// example, 3.7 stores 3 and -2.5 stores -2; a non-number at index 2 raises a Lua
			// error.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_childrenCount = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_childrenCount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_minimapData(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Same checks as set_m_children, applied to the List<MinimapData> type.
			System.Collections.Generic.List<MinimapData> arg0 = (System.Collections.Generic.List<MinimapData>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<MinimapData>));
			obj.m_minimapData = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_minimapData on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_mapRoom(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// MapRoom goes through CheckUnityObject, the checker used in this file for Unity-side
			// types (MapRoom, GameObject, DoorManager, Transform). MapJoin and the lists use plain
			// CheckObject.
			MapRoom arg0 = (MapRoom)ToLua.CheckUnityObject(L, 2, typeof(MapRoom));
			obj.m_mapRoom = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_mapRoom on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_position(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// ToVector3 reads index 2 directly with no separate check call, unlike the
			// object-typed setters.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.m_position = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_position on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_rotation(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Same pattern as set_m_position, converting index 2 to a Quaternion.
			UnityEngine.Quaternion arg0 = ToLua.ToQuaternion(L, 2);
			obj.m_rotation = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_rotation on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_bounds(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Same pattern again, converting index 2 to a Bounds value.
			UnityEngine.Bounds arg0 = ToLua.ToBounds(L, 2);
			obj.m_bounds = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bounds on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_instantiate(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// CheckUnityObject validates that index 2 holds a GameObject before it is stored.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.m_instantiate = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_instantiate on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_RoomTableId(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Same truncating int conversion as set_m_childrenCount; for example, 12.9 stores 12.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_RoomTableId = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RoomTableId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_NodeId(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// Same truncating int conversion; Lua integers such as 7 are stored exactly.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_NodeId = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_NodeId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_DoorManager(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// CheckUnityObject validates that index 2 holds a DoorManager before it is stored.
			DoorManager arg0 = (DoorManager)ToLua.CheckUnityObject(L, 2, typeof(DoorManager));
			obj.m_DoorManager = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_DoorManager on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_transform(IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			MapNode obj = (MapNode)o;
			// CheckUnityObject validates that index 2 holds a Transform. The assignment only
			// changes this node's field, not the Transform object itself.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.m_transform = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_transform on a nil value" : e.Message);
		}
	}
}
