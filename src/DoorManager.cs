/*
 * Drives one door between rooms. It shows a floating prompt while the player stands in the door's
 * trigger, keeps that prompt placed over the door on screen, and plays open and close animations.
 * Init must run first, since it records the node and room ids and asynchronously opens the UIDoor
 * panel that the trigger handlers and FixedUpdate use. Opening, closing and state changes update
 * m_IsOpen, hide the prompt and notify the Lua Battle module through showQuickOpen. Opening also
 * passes the door's location to the map maker. The Lua side is bound through the base class, using
 * the file name set in Awake.
 */
using UnityEngine;
using LuaFramework;
using LuaInterface;

public class DoorManager : SingleLuaCtrller
{
    public GameObject m_Door;

    public bool m_IsOpen = false;
    public DoorType m_DoorType;

    public GameObject m_DoorUI;
    public int m_NodeId;
    /// <summary>
    /// Room ids on the two sides of the door; DoorTrigger reads them to decide which room the
    /// player has entered.
    /// </summary>
    public int m_ParentRoomId { get; private set; }
    public int m_RoomId { get; private set; }

    /// <summary>
    /// When false, the trigger handlers skip the player check and the prompt and only send
    /// showQuickOpen with an extra true argument.
    /// </summary>
    public bool m_IsCanShowUI = true;

    protected override void Awake()
    {
        m_IsCanShowUI = true;
        m_IsOpen = false;
        m_LuaFileName = "Battle.Scene.DoorManagerLua";
        base.Awake();
    }

    public void Init(int nodeid, int parentRoomId, int roomId)
    {
        m_NodeId = nodeid;
        m_ParentRoomId = parentRoomId;
        m_RoomId = roomId;
        // The panel arrives in a callback, so m_DoorUI stays null until it runs, and the trigger
        // handlers need it to be set.
        UIController.getInstance().Open("Battle/UIDoor", delegate(GameObject ui)
        {
            m_DoorUI = ui;
            m_DoorUI.name = m_DoorUI.name + nodeid.ToString();
            // The final name is UIDoor plus the node id, for example UIDoor12 for node 12.
            m_DoorUI.name = "UIDoor" + nodeid.ToString();
            m_DoorUI.SetActive(false);
            // Parenting the panel under the UI camera puts it in the same camera space that
            // FixedUpdate positions it in.
            m_DoorUI.transform.SetParent(UIController.getInstance().m_camera.transform);
            DoorUIInfo doorUI = m_DoorUI.GetComponent<DoorUIInfo>();
            if (doorUI == null)
            {
                Debug.LogError("DoorManager::Init() error: can not find component DoorUIInfo!");
            }
            else
            {
                doorUI.m_NodeId = m_NodeId;
            }
        });
    }

    public void DestroyUI()
    {
        Destroy(m_DoorUI);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (m_DoorUI && m_DoorUI.activeSelf)
        {
            // The door's world position is projected to screen pixels with the main camera and
            // then back into the UI camera's world space; z is flattened and y raised by 0.32 so
            // the prompt sits just above the door.
            Vector3 viewPos = Camera.main.WorldToScreenPoint(this.transform.position);
            viewPos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(viewPos);
            viewPos.z = 0.0f;
            viewPos.y += 0.32f;
            m_DoorUI.transform.position = viewPos;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!m_IsCanShowUI)
        {
            // In this mode any collider, not only the player, triggers the call.
            Util.CallMethod("Battle", "showQuickOpen", (object)true, (object)true, (object)m_NodeId, (object)m_NodeId,
                                    (object)true);
        }
        else if (collider.tag == "Player" || collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // An already open door shows no prompt.
            if (!m_IsOpen)
            {
                m_DoorUI.SetActive(true);
                Util.CallMethod("UI.UIDoor", "Init", (object)m_NodeId);

                Util.CallMethod("Battle", "autoOpenDoor", (object)this.gameObject, (object)m_NodeId);

                Util.CallMethod("Battle", "showQuickOpen", (object)true, (object)true, (object)m_NodeId, (object)m_NodeId);
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (!m_IsCanShowUI)
        {
            Util.CallMethod("Battle", "showQuickOpen", (object)false, (object)true, (object)m_NodeId, (object)m_NodeId, 
                                    (object)true);
        }
        else if (collider.tag == "Player" || collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (!m_IsOpen)
            {
                // Leaving hides the prompt only while the door is still closed, because OpenDoor
                // has already hidden it for an open door.
                m_DoorUI.SetActive(false);
                Util.CallMethod("Battle", "showQuickOpen", (object)false, (object)true, (object)m_NodeId, (object)m_NodeId);
            }
        }
    }

    public void OpenDoor()
    {
        Animator anim = m_Door.GetComponent<Animator>();
        if (null != anim)
        {
            // A disabled Animator is only enabled here, with no clip played by name, while an
            // enabled one plays open_door directly. The legacy Animation component follows the
            // same rule when there is no Animator.
            if (anim.enabled)
            {
                anim.Play("open_door");
            }
            else
            {
                anim.enabled = true;
            }
        }
        else
        {
            Animation anima = m_Door.GetComponent<Animation>();
            if (null != anima)
            {
                if (anima.enabled)
                {
                    anima.Play("open_door");
                }
                else
                {
                    anima.enabled = true;
                }
            }
        }

        m_IsOpen = true;
        if (m_DoorUI != null)
        {
            m_DoorUI.SetActive(false);
            Util.CallMethod("Battle", "showQuickOpen", (object)false, (object)true, (object)m_NodeId, (object)m_NodeId);
        }

        // The map maker gets the parent's position for this node, not the door's own position.
        LevelBattle.getInstance().m_mapMaker.SetPointOnOpenDoor(m_NodeId, this.transform.parent.position);
    }

    public void CloseDoor()
    {
        // Break doors are never closed through this method, though ChangeDoorState has no such
        // check.
        if (m_DoorType == DoorType.BreakDoor)
            return;

        Animator anim = m_Door.GetComponent<Animator>();
        if (null != anim)
        {
            // Unlike OpenDoor, closing always enables the component before playing the clip.
            anim.enabled = true;
            anim.Play("close_door");
        }
        else
        {
            Animation anima = m_Door.GetComponent<Animation>();
            if (null != anima)
            {
                anima.enabled = true;
                anima.Play("close_door");
            }
        }

        m_IsOpen = false;
        if (m_DoorUI != null)
        {
            m_DoorUI.SetActive(false);
            Util.CallMethod("Battle", "showQuickOpen", (object)false, (object)true, (object)m_NodeId, (object)m_NodeId);
        }
    }

    /// <summary>
    /// Sets either state directly. It always enables the animation component and plays the matching
    /// clip, skips the break-door check of CloseDoor and does not notify the map maker.
    /// </summary>
    public void ChangeDoorState(bool isOpen)
    {
        Animator anim = m_Door.GetComponent<Animator>();
        string aniName = isOpen ? "open_door" : "close_door";
        if (null != anim)
        {
            anim.enabled = true;
            anim.Play(aniName);
        }
        else
        {
            Animation anima = m_Door.GetComponent<Animation>();
            if (null != anima)
            {
                anima.enabled = true;
                anima.Play(aniName);
            }
        }

        m_IsOpen = isOpen;
        
        // The prompt is hidden whichever state is set.
        if (m_DoorUI != null)
        {
            m_DoorUI.SetActive(false);
            Util.CallMethod("Battle", "showQuickOpen", (object)false, (object)true, (object)m_NodeId, (object)m_NodeId);
        }
    }
    
}
