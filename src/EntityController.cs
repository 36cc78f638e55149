/*
 * Forwards a game entity's trigger, damage and physics-step events to Lua functions set through
 * the Set methods, and converts world positions to UI-camera space. Each callback is optional and
 * is skipped while unset, and each setter replaces the previous function.
 */
using UnityEngine;

public class EntityController : MonoBehaviour
{
    LuaInterface.LuaFunction m_LuaEnterTriggerCallback;
    LuaInterface.LuaFunction m_LuaExitTriggerCallback;

    LuaInterface.LuaFunction m_LuaOnDamageCallback;
    LuaInterface.LuaFunction m_LuaFixedUpdateFunc;
    public ENTITY_TYPE m_EntityType = ENTITY_TYPE.ET_COMMON_DESTORY_ITEM;

    [HideInInspector]
    public string m_uniqueId = "0";

    public GameObject m_EntityUITipObj;
    public bool m_IsPlayed = false;

    [HideInInspector]
    public bool m_isShowSoulBind = false;

	[HideInInspector]
	public int beAtkSkillId;


    [HideInInspector]
    public int iObjectType;

    public void SetLuaTriggerCallback(LuaInterface.LuaFunction func)
    {
        m_LuaEnterTriggerCallback = func;
    }
    public void SetLuaOnDamageCallback(LuaInterface.LuaFunction func)
    {
        m_LuaOnDamageCallback = func;
    }

    public void SetLuaExitTriggerCallback(LuaInterface.LuaFunction func)
    {
        m_LuaExitTriggerCallback = func;
    }

    public void SetFixedUpdateFunc(LuaInterface.LuaFunction func)
    {
        m_LuaFixedUpdateFunc = func;
    }


    void OnTriggerEnter(Collider collider)
    {
        // Enter fires only for colliders tagged Player or on the Player layer, whereas exit below
        // fires for any collider.
        if (collider.tag == "Player" || collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (null != m_LuaEnterTriggerCallback)
            {
                m_LuaEnterTriggerCallback.Call();
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (null != m_LuaExitTriggerCallback)
        {
            m_LuaExitTriggerCallback.Call();
        }
    }

    public void OnDamage()
    {
        if (null != m_LuaOnDamageCallback)
        {
            m_LuaOnDamageCallback.Call();
        }
    }

    /// <summary>
    /// Runs the Lua function once per physics step, at the fixed timestep rather than once per
    /// frame.
    /// </summary>
    void FixedUpdate()
    {
        if (null != m_LuaFixedUpdateFunc)
        {
            m_LuaFixedUpdateFunc.Call();
        }
    }




    public static Vector3 CalcUIPos(Vector3 pos3d)
    {
        // The screen point's z is the depth in front of the main camera, and it is reused as the
        // depth for the UI 3D camera.
        Vector3 ScreenPos = Camera.main.WorldToScreenPoint(pos3d);
        ScreenPos = UIController.getInstance().m_3dCamera.ScreenToWorldPoint(ScreenPos);
        return ScreenPos;
    }

    public bool m_IsDisableWalk = false;
};
