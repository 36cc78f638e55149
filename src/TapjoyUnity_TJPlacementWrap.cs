/*
 * Exposes the TJPlacement type to Lua scripts through the ToLua binding layer. Register installs
 * static callbacks on a LuaState class table. Each callback reads its arguments from the Lua
 * stack, calls the matching TJPlacement member, pushes any result and returns how many values it
 * pushed. The ten static events appear as variables: the getter hands Lua an EventObject naming
 * the event, and the setter takes the object built by a += or -= and adds or removes a delegate
 * wrapping a Lua function. Ten handler constructors let Lua build typed delegates from a function,
 * optionally bound to a self table.
 */
using System;
using LuaInterface;

/// <summary>
/// Declares no fields and every member is static, so the only state involved is the LuaState passed
/// in and TJPlacement's own static events.
/// </summary>
public class TapjoyUnity_TJPlacementWrap
{
	/// <summary>
	/// BeginClass opens the class table and EndClass closes it; every RegFunction and RegVar call
	/// must stay between the two so it attaches to TJPlacement.
	/// </summary>
	public static void Register(LuaState L)
	{
		// System.Object is given as the base type, which ToLua uses when looking up members not
		// registered here.
		L.BeginClass(typeof(TapjoyUnity.TJPlacement), typeof(System.Object));
		// Lua names match the C# member names, so a script calls CreatePlacement and
		// DismissContent with a dot and the instance methods with a colon, which passes the
		// placement as argument 1.
		L.RegFunction("CreatePlacement", new LuaCSFunction(CreatePlacement));
		L.RegFunction("DismissContent", new LuaCSFunction(DismissContent));
		L.RegFunction("RequestContent", new LuaCSFunction(RequestContent));
		L.RegFunction("ShowContent", new LuaCSFunction(ShowContent));
		L.RegFunction("IsContentAvailable", new LuaCSFunction(IsContentAvailable));
		L.RegFunction("IsContentReady", new LuaCSFunction(IsContentReady));
		L.RegFunction("GetName", new LuaCSFunction(GetName));
		// Maps the __tostring metamethod to ToLua's shared op_ToString helper, so tostring() on a
		// placement in Lua goes through it.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each event becomes a variable with a getter and a setter. Reading it yields an
		// EventObject, and assigning the result of combining that object with a function runs the
		// setter, which subscribes or unsubscribes.
		L.RegVar("OnRequestSuccess", new LuaCSFunction(get_OnRequestSuccess), new LuaCSFunction(set_OnRequestSuccess));
		L.RegVar("OnRequestFailure", new LuaCSFunction(get_OnRequestFailure), new LuaCSFunction(set_OnRequestFailure));
		L.RegVar("OnContentReady", new LuaCSFunction(get_OnContentReady), new LuaCSFunction(set_OnContentReady));
		L.RegVar("OnContentShow", new LuaCSFunction(get_OnContentShow), new LuaCSFunction(set_OnContentShow));
		L.RegVar("OnContentDismiss", new LuaCSFunction(get_OnContentDismiss), new LuaCSFunction(set_OnContentDismiss));
		L.RegVar("OnPurchaseRequest", new LuaCSFunction(get_OnPurchaseRequest), new LuaCSFunction(set_OnPurchaseRequest));
		L.RegVar("OnRewardRequest", new LuaCSFunction(get_OnRewardRequest), new LuaCSFunction(set_OnRewardRequest));
		L.RegVar("OnVideoStart", new LuaCSFunction(get_OnVideoStart), new LuaCSFunction(set_OnVideoStart));
		L.RegVar("OnVideoError", new LuaCSFunction(get_OnVideoError), new LuaCSFunction(set_OnVideoError));
		L.RegVar("OnVideoComplete", new LuaCSFunction(get_OnVideoComplete), new LuaCSFunction(set_OnVideoComplete));
		// The *Handler entries are delegate constructors, not events: calling one from Lua returns
		// a C# delegate of that handler type wrapping the given function.
		L.RegFunction("OnVideoCompleteHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnVideoCompleteHandler));
		L.RegFunction("OnVideoErrorHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnVideoErrorHandler));
		L.RegFunction("OnVideoStartHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnVideoStartHandler));
		L.RegFunction("OnRewardRequestHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnRewardRequestHandler));
		L.RegFunction("OnPurchaseRequestHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnPurchaseRequestHandler));
		L.RegFunction("OnContentDismissHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnContentDismissHandler));
		L.RegFunction("OnContentShowHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnContentShowHandler));
		L.RegFunction("OnContentReadyHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnContentReadyHandler));
		L.RegFunction("OnRequestFailureHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnRequestFailureHandler));
		L.RegFunction("OnRequestSuccessHandler", new LuaCSFunction(TapjoyUnity_TJPlacement_OnRequestSuccessHandler));
		L.EndClass();
	}

	/// <summary>
	/// Static factory binding: it expects exactly one argument, a string, and returns one value,
	/// the placement that CreatePlacement returns for that name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreatePlacement(IntPtr L)
	{
		try
		{
			// CheckArgsCount fails on any count other than one, so extra trailing arguments raise
			// an error instead of being ignored.
			ToLua.CheckArgsCount(L, 1);
			// A non-string at index 1 raises an error here, before TJPlacement is called.
			System.String arg0 = ToLua.CheckString(L, 1);
			TapjoyUnity.TJPlacement o = TapjoyUnity.TJPlacement.CreatePlacement(arg0);
			ToLua.PushObject(L, o);
			// Returning 1 tells Lua that one result sits on top of the stack.
			return 1;
		}
		catch(Exception e)
		{
			// Exceptions from the checks or from CreatePlacement itself become a Lua error, so the
			// script sees the failure at its call site.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static binding with no arguments. It must be called with a dot, because a colon call would
	/// pass the placement as an argument and fail the zero-count check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DismissContent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			TapjoyUnity.TJPlacement.DismissContent();
			// Nothing is pushed, so the Lua call yields no values.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Instance binding: argument 1 must be a TJPlacement, which a colon call such as
	/// p:RequestContent() supplies. It returns no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestContent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an error if index 1 is not a TJPlacement, so a dot call without
			// the placement fails here.
			TapjoyUnity.TJPlacement obj = (TapjoyUnity.TJPlacement)ToLua.CheckObject(L, 1, typeof(TapjoyUnity.TJPlacement));
			obj.RequestContent();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as RequestContent: one self argument and no results. The binding checks no
	/// readiness, so what happens with content that isn't ready is left to TJPlacement.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowContent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TapjoyUnity.TJPlacement obj = (TapjoyUnity.TJPlacement)ToLua.CheckObject(L, 1, typeof(TapjoyUnity.TJPlacement));
			obj.ShowContent();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Converts the C# bool into a native Lua boolean, so a script can test it directly in an if.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsContentAvailable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TapjoyUnity.TJPlacement obj = (TapjoyUnity.TJPlacement)ToLua.CheckObject(L, 1, typeof(TapjoyUnity.TJPlacement));
			System.Boolean o = obj.IsContentAvailable();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirrors IsContentAvailable: it takes exactly one self argument and pushes exactly one
	/// boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsContentReady(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TapjoyUnity.TJPlacement obj = (TapjoyUnity.TJPlacement)ToLua.CheckObject(L, 1, typeof(TapjoyUnity.TJPlacement));
			System.Boolean o = obj.IsContentReady();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the placement's name to Lua as a string value; it takes one self argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TapjoyUnity.TJPlacement obj = (TapjoyUnity.TJPlacement)ToLua.CheckObject(L, 1, typeof(TapjoyUnity.TJPlacement));
			System.String o = obj.GetName();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a new EventObject carrying the event's full name on every read. Reading alone
	/// subscribes nothing; subscription happens only when the setter later receives an EventObject
	/// with an operation and a function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnRequestSuccess(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnRequestSuccess"));
		return 1;
	}

	/// <summary>
	/// Same pattern for OnRequestFailure; the string must spell this event's full name, matching
	/// its setter's error text.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnRequestFailure(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnRequestFailure"));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnContentReady(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnContentReady"));
		return 1;
	}

	/// <summary>
	/// Each getter differs only in the event name it embeds, so adding an event means adding a
	/// getter, a setter and a RegVar line together.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnContentShow(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnContentShow"));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnContentDismiss(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnContentDismiss"));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnPurchaseRequest(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnPurchaseRequest"));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnRewardRequest(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnRewardRequest"));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnVideoStart(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnVideoStart"));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnVideoError(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnVideoError"));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnVideoComplete(IntPtr L)
	{
		ToLua.Push(L, new EventObject("TapjoyUnity.TJPlacement.OnVideoComplete"));
		return 1;
	}

	/// <summary>
	/// Argument 2 is the value being assigned and must be userdata, namely the EventObject produced
	/// by combining the getter's result with a Lua function. Assigning a plain function or nil
	/// takes the throw branch below, so Lua cannot replace the event's whole handler list.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnRequestSuccess(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			// lua_isuserdata returns nonzero only for userdata; any other value goes to the error
			// branch.
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				// The cast assumes the userdata is an EventObject; any other userdata throws
				// InvalidCastException, which the catch turns into a Lua error.
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnRequestSuccess' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			// Add path: wrap e.func in a delegate of the event's exact handler type, then
			// subscribe it to the static event.
			if (e.op == EventOp.Add)
			{
				// The Sub branch finds this entry again by looking for a LuaDelegate target that
				// holds the same function, so the way delegates are created here and the matching
				// below must stay in step.
				TapjoyUnity.TJPlacement.OnRequestSuccessHandler ev = (TapjoyUnity.TJPlacement.OnRequestSuccessHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRequestSuccessHandler), e.func);
				TapjoyUnity.TJPlacement.OnRequestSuccess += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				// Reads the event's current combined delegate through LuaMisc; the null instance
				// argument reflects that the event is static.
				TapjoyUnity.TJPlacement.OnRequestSuccessHandler ev = (TapjoyUnity.TJPlacement.OnRequestSuccessHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnRequestSuccess");
				// Splitting the multicast delegate into single entries lets each subscriber be
				// tested on its own.
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    // Example: if Lua subscribed f, g and f again, the list has three entries.
			    // Removing f matches the first f, removes that one entry and stops, so one f
			    // subscription stays alongside g.
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnRequestSuccessHandler)ds[i];
			        // Entries whose target is not a LuaDelegate, such as handlers added from C#,
			        // give null here and are skipped, so a -= from Lua never removes them.
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnRequestSuccess -= ev;
						// The matched delegate's own function reference is handed to the state for
						// deferred disposal instead of being disposed on the spot.
						state.DelayDispose(ld.func);
						break;
					}
				}

			    // e.func served only as the lookup key, so it is disposed whether or not a
			    // matching entry was found.
			    e.func.Dispose();
			}

			// Setters push nothing back to Lua.
			return 0;
		}
		catch (Exception ex)
		{
			// Errors from DelegateFactory, the casts or the event accessors surface to the script
			// as a Lua error.
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol as set_OnRequestSuccess, applied to OnRequestFailure with its own
	/// handler type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnRequestFailure(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnRequestFailure' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnRequestFailureHandler ev = (TapjoyUnity.TJPlacement.OnRequestFailureHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRequestFailureHandler), e.func);
				TapjoyUnity.TJPlacement.OnRequestFailure += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				// The handler type in this cast, in the loop cast and in the Add branch must all
				// be OnRequestFailureHandler, because a mismatched cast would throw.
				TapjoyUnity.TJPlacement.OnRequestFailureHandler ev = (TapjoyUnity.TJPlacement.OnRequestFailureHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnRequestFailure");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnRequestFailureHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnRequestFailure -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnContentReady.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnContentReady(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnContentReady' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnContentReadyHandler ev = (TapjoyUnity.TJPlacement.OnContentReadyHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentReadyHandler), e.func);
				TapjoyUnity.TJPlacement.OnContentReady += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnContentReadyHandler ev = (TapjoyUnity.TJPlacement.OnContentReadyHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnContentReady");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnContentReadyHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					// Only the first entry wrapping the same Lua function is removed; the break
					// stops the loop after it.
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnContentReady -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnContentShow.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnContentShow(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnContentShow' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnContentShowHandler ev = (TapjoyUnity.TJPlacement.OnContentShowHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentShowHandler), e.func);
				TapjoyUnity.TJPlacement.OnContentShow += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnContentShowHandler ev = (TapjoyUnity.TJPlacement.OnContentShowHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnContentShow");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnContentShowHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnContentShow -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    // Disposed even when no entry matched, as in the other setters.
			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnContentDismiss.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnContentDismiss(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnContentDismiss' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnContentDismissHandler ev = (TapjoyUnity.TJPlacement.OnContentDismissHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentDismissHandler), e.func);
				TapjoyUnity.TJPlacement.OnContentDismiss += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnContentDismissHandler ev = (TapjoyUnity.TJPlacement.OnContentDismissHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnContentDismiss");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnContentDismissHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnContentDismiss -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnPurchaseRequest.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnPurchaseRequest(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnPurchaseRequest' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnPurchaseRequestHandler ev = (TapjoyUnity.TJPlacement.OnPurchaseRequestHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnPurchaseRequestHandler), e.func);
				TapjoyUnity.TJPlacement.OnPurchaseRequest += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnPurchaseRequestHandler ev = (TapjoyUnity.TJPlacement.OnPurchaseRequestHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnPurchaseRequest");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnPurchaseRequestHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					// Entries that are not LuaDelegate targets are skipped, so C#-side subscribers
					// survive a -= from Lua.
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnPurchaseRequest -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnRewardRequest.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnRewardRequest(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnRewardRequest' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnRewardRequestHandler ev = (TapjoyUnity.TJPlacement.OnRewardRequestHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRewardRequestHandler), e.func);
				TapjoyUnity.TJPlacement.OnRewardRequest += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnRewardRequestHandler ev = (TapjoyUnity.TJPlacement.OnRewardRequestHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnRewardRequest");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnRewardRequestHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnRewardRequest -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnVideoStart.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnVideoStart(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnVideoStart' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnVideoStartHandler ev = (TapjoyUnity.TJPlacement.OnVideoStartHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoStartHandler), e.func);
				TapjoyUnity.TJPlacement.OnVideoStart += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnVideoStartHandler ev = (TapjoyUnity.TJPlacement.OnVideoStartHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnVideoStart");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnVideoStartHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnVideoStart -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnVideoError.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnVideoError(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnVideoError' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnVideoErrorHandler ev = (TapjoyUnity.TJPlacement.OnVideoErrorHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoErrorHandler), e.func);
				TapjoyUnity.TJPlacement.OnVideoError += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnVideoErrorHandler ev = (TapjoyUnity.TJPlacement.OnVideoErrorHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnVideoError");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnVideoErrorHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnVideoError -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Same add/remove protocol for OnVideoComplete, the last of the ten events registered above.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnVideoComplete(IntPtr L)
	{
		try
		{
			EventObject e = null;
			
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				e = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'TapjoyUnity.TJPlacement.OnVideoComplete' can only appear on the left hand side of += or -= when used outside of the type 'TapjoyUnity.TJPlacement'");
			}

			if (e.op == EventOp.Add)
			{
				TapjoyUnity.TJPlacement.OnVideoCompleteHandler ev = (TapjoyUnity.TJPlacement.OnVideoCompleteHandler)DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoCompleteHandler), e.func);
				TapjoyUnity.TJPlacement.OnVideoComplete += ev;
			}
			else if (e.op == EventOp.Sub)
			{
				TapjoyUnity.TJPlacement.OnVideoCompleteHandler ev = (TapjoyUnity.TJPlacement.OnVideoCompleteHandler)LuaMisc.GetEventHandler(null, typeof(TapjoyUnity.TJPlacement), "OnVideoComplete");
				Delegate[] ds = ev.GetInvocationList();
			    LuaState state = LuaState.Get(L);
			
			    for (int i = 0; i < ds.Length; i++)
			    {
					ev = (TapjoyUnity.TJPlacement.OnVideoCompleteHandler)ds[i];
			        LuaDelegate ld = ev.Target as LuaDelegate;
			
					if (ld != null && ld.func == e.func)
					{
						TapjoyUnity.TJPlacement.OnVideoComplete -= ev;
						state.DelayDispose(ld.func);
						break;
					}
				}

			    e.func.Dispose();
			}

			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	/// <summary>
	/// Lets Lua build an OnVideoCompleteHandler delegate directly. With one argument the delegate
	/// wraps the function alone; with more, the second argument must be a table, which is passed to
	/// DelegateFactory as self together with the function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnVideoCompleteHandler(IntPtr L)
	{
		try
		{
			// The stack top equals the number of arguments the script passed.
			int count = LuaDLL.lua_gettop(L);

			// Only a count of exactly 1 takes this branch. A count of 0 falls to the else branch
			// and fails at CheckLuaFunction on the missing first argument, and arguments past the
			// second are ignored.
			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoCompleteHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// A non-table second argument raises an error here, so a stray value in position 2
				// is rejected.
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoCompleteHandler), func, self);
				ToLua.Push(L, d);
			}

			// Both branches push exactly one delegate, so one result is returned.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnVideoErrorHandler: function alone, or function plus a self
	/// table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnVideoErrorHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoErrorHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoErrorHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnVideoStartHandler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnVideoStartHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoStartHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnVideoStartHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnRewardRequestHandler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnRewardRequestHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRewardRequestHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRewardRequestHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnPurchaseRequestHandler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnPurchaseRequestHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnPurchaseRequestHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnPurchaseRequestHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnContentDismissHandler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnContentDismissHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentDismissHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentDismissHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnContentShowHandler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnContentShowHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentShowHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentShowHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnContentReadyHandler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnContentReadyHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentReadyHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnContentReadyHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnRequestFailureHandler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnRequestFailureHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRequestFailureHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRequestFailureHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same constructor pattern for OnRequestSuccessHandler. The typed delegate it returns matches
	/// the type the OnRequestSuccess setter builds when subscribing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TapjoyUnity_TJPlacement_OnRequestSuccessHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Exactly one argument means no self table; zero arguments fail in the other branch
			// when CheckLuaFunction reads index 1.
			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRequestSuccessHandler), func);
				ToLua.Push(L, d);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate d = DelegateFactory.CreateDelegate(typeof(TapjoyUnity.TJPlacement.OnRequestSuccessHandler), func, self);
				ToLua.Push(L, d);
			}

			return 1;
		}
		catch (Exception e)
		{
			// Failures from the argument checks or from DelegateFactory reach the script as a Lua
			// error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
