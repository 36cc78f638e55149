/*
 * Exposes UnityEngine.Cloth to Lua scripts through tolua. Register builds a Lua class for Cloth,
 * and each other method is a static callback that Lua calls with a raw state pointer. Each
 * callback reads its arguments from the Lua stack, where slot 1 is the Cloth instance for members.
 * It then calls the matching Cloth member, pushes any result and returns how many values it
 * pushed. All property getters and setters share one error path: a nil self yields an "attempt to
 * index" message, and any other failure forwards the exception text. The callbacks are private, so
 * Lua reaches them only after Register has run.
 */
using System;

/// <summary>
/// Holds no state; every member is static, so one set of callbacks serves all Lua states and all
/// Cloth instances.
/// </summary>
public class UnityEngine_ClothWrap
{
  /// <summary>
  /// Builds the Lua-side class for Cloth on the given state. Every RegFunction and RegVar call must
  /// fall between BeginClass and EndClass, because they attach to whichever class is currently
  /// open.
  /// </summary>
  public static void Register(LuaInterface.LuaState L)
  {
    // Opens the Cloth class with Component as its base type; the third argument is passed as null.
    L.BeginClass(typeof(UnityEngine.Cloth), typeof(UnityEngine.Component), null);
    // Methods registered here are called from Lua with colon syntax, so the instance arrives as
    // stack slot 1 in the callback.
    L.RegFunction("ClearTransformMotion", new LuaInterface.LuaCSFunction(ClearTransformMotion));
    L.RegFunction("SetEnabledFading", new LuaInterface.LuaCSFunction(SetEnabledFading));
    // Lua's Cloth.New maps to the parameterless C# constructor; the callback rejects any
    // arguments.
    L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUnityEngine_Cloth));
    // Installs the __eq metamethod so that == between two wrapped objects in Lua goes through
    // UnityEngine.Object equality rather than Lua userdata identity.
    L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
    // Uses the shared tolua string conversion instead of a Cloth-specific one.
    L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
    // Each RegVar pairs a getter with a setter; Lua field reads call the first callback and field
    // assignments call the second.
    L.RegVar("sleepThreshold", new LuaInterface.LuaCSFunction(get_sleepThreshold), new LuaInterface.LuaCSFunction(set_sleepThreshold));
    L.RegVar("bendingStiffness", new LuaInterface.LuaCSFunction(get_bendingStiffness), new LuaInterface.LuaCSFunction(set_bendingStiffness));
    L.RegVar("stretchingStiffness", new LuaInterface.LuaCSFunction(get_stretchingStiffness), new LuaInterface.LuaCSFunction(set_stretchingStiffness));
    L.RegVar("damping", new LuaInterface.LuaCSFunction(get_damping), new LuaInterface.LuaCSFunction(set_damping));
    L.RegVar("externalAcceleration", new LuaInterface.LuaCSFunction(get_externalAcceleration), new LuaInterface.LuaCSFunction(set_externalAcceleration));
    L.RegVar("randomAcceleration", new LuaInterface.LuaCSFunction(get_randomAcceleration), new LuaInterface.LuaCSFunction(set_randomAcceleration));
    L.RegVar("useGravity", new LuaInterface.LuaCSFunction(get_useGravity), new LuaInterface.LuaCSFunction(set_useGravity));
    L.RegVar("enabled", new LuaInterface.LuaCSFunction(get_enabled), new LuaInterface.LuaCSFunction(set_enabled));
    // The setter is null, so vertices is read-only from Lua; only get_vertices is wired up.
    L.RegVar("vertices", new LuaInterface.LuaCSFunction(get_vertices), null);
    // Same as vertices: normals has no setter registered, so Lua can only read it.
    L.RegVar("normals", new LuaInterface.LuaCSFunction(get_normals), null);
    L.RegVar("friction", new LuaInterface.LuaCSFunction(get_friction), new LuaInterface.LuaCSFunction(set_friction));
    L.RegVar("collisionMassScale", new LuaInterface.LuaCSFunction(get_collisionMassScale), new LuaInterface.LuaCSFunction(set_collisionMassScale));
    L.RegVar("enableContinuousCollision", new LuaInterface.LuaCSFunction(get_enableContinuousCollision), new LuaInterface.LuaCSFunction(set_enableContinuousCollision));
    L.RegVar("useVirtualParticles", new LuaInterface.LuaCSFunction(get_useVirtualParticles), new LuaInterface.LuaCSFunction(set_useVirtualParticles));
    L.RegVar("enableTethers", new LuaInterface.LuaCSFunction(get_enableTethers), new LuaInterface.LuaCSFunction(set_enableTethers));
    // Array-valued properties are converted on both read and write, so Lua works with a converted
    // array rather than editing the component's data in place through the field.
    L.RegVar("coefficients", new LuaInterface.LuaCSFunction(get_coefficients), new LuaInterface.LuaCSFunction(set_coefficients));
    L.RegVar("worldVelocityScale", new LuaInterface.LuaCSFunction(get_worldVelocityScale), new LuaInterface.LuaCSFunction(set_worldVelocityScale));
    L.RegVar("worldAccelerationScale", new LuaInterface.LuaCSFunction(get_worldAccelerationScale), new LuaInterface.LuaCSFunction(set_worldAccelerationScale));
    L.RegVar("clothSolverFrequency", new LuaInterface.LuaCSFunction(get_clothSolverFrequency), new LuaInterface.LuaCSFunction(set_clothSolverFrequency));
    // The collider arrays use the same array conversion as coefficients: Push on read and
    // CheckObjectArray on write.
    L.RegVar("capsuleColliders", new LuaInterface.LuaCSFunction(get_capsuleColliders), new LuaInterface.LuaCSFunction(set_capsuleColliders));
    L.RegVar("sphereColliders", new LuaInterface.LuaCSFunction(get_sphereColliders), new LuaInterface.LuaCSFunction(set_sphereColliders));
    // Closes the class opened by BeginClass; registration after this point no longer targets
    // Cloth.
    L.EndClass();
  }

  /// <summary>
  /// Marks the method as callable from native code, which Lua needs because it invokes these
  /// callbacks through a function pointer rather than a managed call.
  /// </summary>
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int _CreateUnityEngine_Cloth(IntPtr L)
  {
    try
    {
      // Counts the values on the Lua stack, which here are exactly the arguments passed to New.
      int count = LuaInterface.LuaDLL.lua_gettop(L);

      // For example, Cloth.New() gives count 0 and builds an object, while Cloth.New(5) gives
      // count 1 and falls to the error branch.
      if (count == 0)
      {
        UnityEngine.Cloth obj = new UnityEngine.Cloth();
        // Wraps the new managed object as Lua userdata so the script receives a usable Cloth
        // reference.
        LuaInterface.ToLua.Push(L, obj);
        // One value, the new object, was pushed, so Lua sees a single return value.
        return 1;
      }
      else
      {
        // The message names the ctor so the Lua error points at Cloth.New rather than at this
        // wrapper.
        return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.Cloth.New");
      }
    }
    catch (Exception e)
    {
      // Any exception from the constructor is turned into a Lua error instead of unwinding through
      // native Lua frames.
      return LuaInterface.LuaDLL.toluaL_exception(L, e);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int ClearTransformMotion(IntPtr L)
  {
    try
    {
      // Requires exactly one stack value, the instance; passing any extra argument is rejected
      // here.
      LuaInterface.ToLua.CheckArgsCount(L, 1);
      // CheckObject verifies slot 1 is a Cloth before the cast, unlike the property callbacks,
      // which cast after an unchecked ToObject.
      UnityEngine.Cloth obj = (UnityEngine.Cloth)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Cloth));
      obj.ClearTransformMotion();
      // Zero results pushed, so the Lua call returns nothing.
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int SetEnabledFading(IntPtr L)
  {
    try
    {
      // The count includes self, so one Lua argument gives 2 and two Lua arguments give 3.
      int count = LuaInterface.LuaDLL.lua_gettop(L);

      // For example, cloth:SetEnabledFading(true) gives count 2 with types (Cloth, bool) and takes
      // this branch.
      if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Cloth), typeof(bool)))
      {
        // ToObject is enough here because CheckTypes has already confirmed slot 1 holds a Cloth.
        UnityEngine.Cloth obj = (UnityEngine.Cloth)LuaInterface.ToLua.ToObject(L, 1);
        System.Boolean arg0 = LuaInterface.LuaDLL.lua_toboolean(L, 2);
        obj.SetEnabledFading(arg0);
        return 0;
      }
      else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.Cloth), typeof(bool), typeof(float)))
      {
        UnityEngine.Cloth obj = (UnityEngine.Cloth)LuaInterface.ToLua.ToObject(L, 1);
        System.Boolean arg0 = LuaInterface.LuaDLL.lua_toboolean(L, 2);
        // Lua numbers come back as double and are narrowed to float for the overload.
        System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
        obj.SetEnabledFading(arg0, arg1);
        return 0;
      }
      else
      {
        // Reached for any other shape, e.g. count 2 with a number in slot 2, or count 4.
        return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Cloth.SetEnabledFading");
      }
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int op_Equality(IntPtr L)
  {
    try
    {
      // Requires exactly two stack values, matching the two operands Lua passes to __eq.
      LuaInterface.ToLua.CheckArgsCount(L, 2);
      // Both operands are typed as UnityEngine.Object, so the == below is Unity's overloaded
      // operator, under which a destroyed object compares equal to null.
      UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
      // The result depends only on the two operands, so the order in which Lua passes them does
      // not change it.
      bool o = arg0 == arg1;
      // Pushes a real Lua boolean, which Lua uses as the result of the == expression.
      LuaInterface.LuaDLL.lua_pushboolean(L, o);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_sleepThreshold(IntPtr L)
  {
    // Declared outside the try so the catch can tell whether the failure came from a nil self.
    object o = null;

    try
    {
      // ToObject does no type check; a non-Cloth value makes the cast below throw, and that error
      // reaches Lua with the exception's own message.
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float ret = obj.sleepThreshold;
      // The float widens to a Lua number (double) with no loss.
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      // When self is nil, o stays null, the property access throws, and Lua sees "attempt to index
      // sleepThreshold on a nil value" instead of a raw null-reference message.
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sleepThreshold on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_bendingStiffness(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Same unchecked-cast pattern as get_sleepThreshold; only the property read differs.
      float ret = obj.bendingStiffness;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bendingStiffness on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_stretchingStiffness(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float ret = obj.stretchingStiffness;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index stretchingStiffness on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_damping(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float ret = obj.damping;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index damping on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_externalAcceleration(IntPtr L)
  {
    object o = null;

    try
    {
      // Reads cloth.externalAcceleration, a Vector3 rather than a plain number.
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      UnityEngine.Vector3 ret = obj.externalAcceleration;
      // Vector3 goes through ToLua.Push instead of lua_pushnumber, so Lua receives a vector value
      // rather than a number.
      LuaInterface.ToLua.Push(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index externalAcceleration on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_randomAcceleration(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Same Vector3 path as externalAcceleration.
      UnityEngine.Vector3 ret = obj.randomAcceleration;
      LuaInterface.ToLua.Push(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index randomAcceleration on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_useGravity(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      bool ret = obj.useGravity;
      // bool maps directly to a Lua boolean.
      LuaInterface.LuaDLL.lua_pushboolean(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useGravity on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_enabled(IntPtr L)
  {
    object o = null;

    try
    {
      // Reads the enabled flag that Cloth exposes; the setter registered as set_enabled writes the
      // same property.
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      bool ret = obj.enabled;
      LuaInterface.LuaDLL.lua_pushboolean(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index enabled on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_vertices(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // The array from the property is what gets pushed; as a read-only field, vertices has no
      // matching setter to send an edited array back.
      UnityEngine.Vector3[] ret = obj.vertices;
      LuaInterface.ToLua.Push(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index vertices on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_normals(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Like vertices, the normals array is pushed as a single value and can only be read.
      UnityEngine.Vector3[] ret = obj.normals;
      LuaInterface.ToLua.Push(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index normals on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_friction(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float ret = obj.friction;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index friction on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_collisionMassScale(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float ret = obj.collisionMassScale;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index collisionMassScale on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_enableContinuousCollision(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      bool ret = obj.enableContinuousCollision;
      LuaInterface.LuaDLL.lua_pushboolean(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index enableContinuousCollision on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_useVirtualParticles(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // useVirtualParticles is read as a float and pushed as a Lua number, not as a boolean like
      // the enable* flags.
      float ret = obj.useVirtualParticles;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useVirtualParticles on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_enableTethers(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // bool result; pairs with set_enableTethers, which requires a boolean argument.
      bool ret = obj.enableTethers;
      LuaInterface.LuaDLL.lua_pushboolean(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index enableTethers on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_coefficients(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Pushes the coefficient array as one value; writing back requires assigning a whole array
      // through set_coefficients.
      UnityEngine.ClothSkinningCoefficient[] ret = obj.coefficients;
      LuaInterface.ToLua.Push(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index coefficients on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_worldVelocityScale(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float ret = obj.worldVelocityScale;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index worldVelocityScale on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_worldAccelerationScale(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float ret = obj.worldAccelerationScale;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index worldAccelerationScale on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_clothSolverFrequency(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // clothSolverFrequency is a float, so fractional values survive the round trip.
      float ret = obj.clothSolverFrequency;
      LuaInterface.LuaDLL.lua_pushnumber(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index clothSolverFrequency on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_capsuleColliders(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Pushes the capsule collider array as one Lua value.
      UnityEngine.CapsuleCollider[] ret = obj.capsuleColliders;
      LuaInterface.ToLua.Push(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index capsuleColliders on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int get_sphereColliders(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Pushes the sphere collider pair array; set_sphereColliders replaces it as a whole.
      UnityEngine.ClothSphereColliderPair[] ret = obj.sphereColliders;
      LuaInterface.ToLua.Push(L, ret);
      return 1;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sphereColliders on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_sleepThreshold(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // luaL_checknumber raises a Lua error if slot 2 is not a number; the double is then narrowed
      // to float, e.g. 0.1 becomes the nearest float.
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.sleepThreshold = arg0;
      return 0;
    }
    catch (Exception e)
    {
      // Same message choice as the getter: a nil self gives the "attempt to index" text, and
      // anything else gives the exception's message.
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sleepThreshold on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_bendingStiffness(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.bendingStiffness = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bendingStiffness on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_stretchingStiffness(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.stretchingStiffness = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index stretchingStiffness on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_damping(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.damping = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index damping on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_externalAcceleration(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // ToVector3 reads slot 2 as a Vector3; this setter adds no separate type check of its own.
      UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
      obj.externalAcceleration = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index externalAcceleration on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_randomAcceleration(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Same Vector3 conversion as set_externalAcceleration.
      UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
      obj.randomAcceleration = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index randomAcceleration on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_useGravity(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // luaL_checkboolean is used here, unlike lua_toboolean in SetEnabledFading, which reads slot
      // 2 without any check.
      bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
      obj.useGravity = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useGravity on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_enabled(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Uses the same strict boolean read as the other flag setters.
      bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
      obj.enabled = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index enabled on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_friction(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.friction = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index friction on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_collisionMassScale(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.collisionMassScale = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index collisionMassScale on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_enableContinuousCollision(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
      obj.enableContinuousCollision = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index enableContinuousCollision on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_useVirtualParticles(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Takes a number, not a boolean, matching the float read by get_useVirtualParticles.
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.useVirtualParticles = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useVirtualParticles on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_enableTethers(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Strict boolean read, as for the other enable flags.
      bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
      obj.enableTethers = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index enableTethers on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_coefficients(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // CheckObjectArray converts slot 2 into a typed ClothSkinningCoefficient array before it is
      // assigned, replacing the whole array at once.
      UnityEngine.ClothSkinningCoefficient[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.ClothSkinningCoefficient>(L, 2);
      obj.coefficients = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index coefficients on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_worldVelocityScale(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.worldVelocityScale = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index worldVelocityScale on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_worldAccelerationScale(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.worldAccelerationScale = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index worldAccelerationScale on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_clothSolverFrequency(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Narrowed from double to float like the other numeric setters.
      float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
      obj.clothSolverFrequency = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index clothSolverFrequency on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_capsuleColliders(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Slot 2 is converted into a CapsuleCollider array and assigned as a whole.
      UnityEngine.CapsuleCollider[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.CapsuleCollider>(L, 2);
      obj.capsuleColliders = arg0;
      return 0;
    }
    catch (Exception e)
    {
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index capsuleColliders on a nil value" : e.Message);
    }
  }
  [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
  static int set_sphereColliders(IntPtr L)
  {
    object o = null;

    try
    {
      o = LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Cloth obj = (UnityEngine.Cloth)o;
      // Slot 2 is converted into a ClothSphereColliderPair array; a conversion failure is caught
      // below and, because self was non-null, its own message reaches Lua.
      UnityEngine.ClothSphereColliderPair[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.ClothSphereColliderPair>(L, 2);
      obj.sphereColliders = arg0;
      return 0;
    }
    catch (Exception e)
    {
      // A nil self leaves o null, so the error names sphereColliders and a nil value rather than
      // showing a raw null-reference message.
      return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sphereColliders on a nil value" : e.Message);
    }
  }
}
