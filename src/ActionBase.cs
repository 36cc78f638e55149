/*
 * Holds what every actor action shares: the owning actor, its type, a ground height, and virtual
 * doStart/doUpdate/doEnd/playAnim hooks that subclasses override. The rest is static movement
 * helpers built on CharacterController and downward raycasts against the walkable layer. Move with
 * an ActionBase goes through RealMove3, which also checks the result against that action's ground
 * height, while Move with an Actor goes through RealMove. When RealMove or RealMove3 return false,
 * the transform is back where it started.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionBase
{
    public Actor m_masterActor;
    public ActionType m_actionType;
    /// <summary>
    /// -10000 marks the ground height as unknown; SetOnGround and MoveSuccessCheck treat anything
    /// below -100 as unset.
    /// </summary>
    protected float m_GroudHeight = -10000;
    protected float m_fadeTime = 0.05f;
    /// <summary>
    /// -1 means not yet computed. The first constructed action fills both masks, and later actions
    /// reuse them.
    /// </summary>
    public static LayerMask m_WalkLayer = -1;
    public static LayerMask m_EntityLayer = -1;

    public ActionBase(Actor actor, ActionType eActionType, params object[] param)
    {
        m_masterActor = actor;
        m_actionType = eActionType;
        // doStart runs here, before the subclass constructor body. Subclass field initializers
        // have already run, but on the very first action these masks are still -1 during doStart.
        doStart(param);
        if( m_WalkLayer == -1 )
        {
            // The mask is one bit for the named layer, as Physics.Raycast expects.
            m_WalkLayer = 1 << LayerMask.NameToLayer("walkable");
        }
        if(m_EntityLayer == -1)
        {
            m_EntityLayer = 1 << LayerMask.NameToLayer("Entity");
        }
    }

    public virtual void playAnim()
    {
    }

    public static bool SimpleMove(Vector3 vel, bool slide, GameObject obj)
    {
        Transform Trans =  obj.transform;
        var ctrollor =  obj.GetComponent<CharacterController>();
        if ( null == ctrollor )
        {
            return false; 
        }
        Vector3 p =  Trans.position;
        // The controller result is ignored; true only means a CharacterController was found.
        bool t = ctrollor.SimpleMove(vel);
        return true;
    }
    //移动逻辑
    //slide: 是否允许滑行
    public static bool Move(Vector3 vel, bool slide, GameObject obj, Actor actor = null)
    {
        // Calls that pass an Actor, or only three arguments, resolve to this overload and use
        // RealMove.
        return RealMove(vel, slide, obj, actor);
    }

    //严格的移动方式，需要脚底有触地区域
    public static bool Move(Vector3 vel, bool slide, GameObject obj, ActionBase ab)
    {
        // Callers passing an action, as ActionAttack and ActionMove do with this, land here.
        return RealMove3(vel, slide, obj, ab);
    }

    public static bool RealMove2(Vector3 vel, bool slide, GameObject obj, Actor actor = null)
    {
        if ( null == obj )
        {
            return false;
        }

        RaycastHit hit;
        Vector3 down = Vector3.zero;
        down.Set(0, -1, 0);
        // Casts from 5 units above the moved point straight down for 10 units, so walkable ground
        // up to 5 above or below is found. With no hit the object stays put, yet true is returned.
        Vector3 pos = obj.transform.position + vel;  //用世界坐标系来区分上下关系。
        pos.Set(pos.x, pos.y + 5, pos.z);
        if (Physics.Raycast(pos, down, out hit, 10, m_WalkLayer))
        {
            obj.transform.position = hit.point;
        }
        return true;
    }

    public static bool RealMove(Vector3 vel, bool slide, GameObject obj, Actor actor = null)
    {
        Transform Trans = obj.transform;
        var ctrollor = obj.GetComponent<CharacterController>();
        if(null == ctrollor)
        {
            return false; 
        }
        Vector3 p = Trans.position;
        //fix fly
        Trans.position += Vector3.up * Time.deltaTime * 0.1f;   //如果檫地面，则位置向上移动，获得向下的合力，使角色向地面移动，修正可能出现的不在地面的情况
        {
            // The tiny upward nudge plus 9 units per second of downward pull makes the controller
            // touch ground each step, which the Below check depends on.
            vel.y -= 9f * Time.deltaTime;
        }
        CollisionFlags CollisionTag = ctrollor.Move(vel);
        // Without sliding, any side contact cancels the move.
        if (!slide && (0 != (CollisionTag & CollisionFlags.Sides)))
        {
            Trans.position = p;
            return false;
        }
        if ((CollisionTag & CollisionFlags.Below) == 0)     //不在地面
        {
            Trans.position = p;
            return false;
        }
        if (CollisionTag == CollisionFlags.None)
        {
            Trans.position = p;
            return false;
        }
        return true;
    }

    public static bool RealMove3(Vector3 vel, bool slide, GameObject obj, ActionBase ab)
    {
        Transform Trans = obj.transform;
        var ctrollor = obj.GetComponent<CharacterController>();
        if (null == ctrollor)
        {
            return false;
        }
        Vector3 p = Trans.position;
        Trans.position += Vector3.up * Time.deltaTime * 0.1f;   //如果檫地面，则位置向上移动，获得向下的合力，使角色向地面移动，修正可能出现的不在地面的情况
        {
            vel.y -= 9f * Time.deltaTime;
        }
        CollisionFlags CollisionTag = ctrollor.Move(vel);
        if (!slide && (0 != (CollisionTag & CollisionFlags.Sides)))
        {
            Trans.position = p;
            return false;
        }
        if ((CollisionTag & CollisionFlags.Below) == 0)     //不在地面
        {
            Trans.position = p;
            bool bPushResult = PushForward(p, obj, vel);            //推着他走一段~，向前推
            return bPushResult;
        }
        if (CollisionTag == CollisionFlags.None)
        {
            //控制器，“没有与任何CollisionFlags的碰撞旗帜。。。很傻的名字""
            Trans.position = p;
            bool bPushResult = PushForward(p, obj, vel);            //推着他走一段~，向前推
            return bPushResult;
        }
        //判断当前y与得到的地形y之差,如果相差过大则认为不是地面
        if (MoveSuccessCheck(Trans, p, ab , CollisionTag) == false)
        {
            Trans.position = p;
            return false;
        }
        return true;
    }

    private static bool PushForward(Vector3 old,GameObject obj, Vector3 forward)
    {
        // Only horizontal direction matters; a purely vertical velocity gives up at once.
        forward = new Vector3(forward.x, 0, forward.z);
        if (forward.Equals(Vector3.zero))
        {
            return false;
        }
        forward.Normalize();
        // Tries 0.2, 0.3, 0.4 and 0.5 units ahead of the old position and stops at the first spot
        // with walkable ground under it.
        for (int i = 2; i < 6; i++ )
        {
            float dis = (float)i;
            dis *= 0.1f;
            if (_RealPushForward(old, obj, dis, forward))
            {
                return true;
            }
        }
        return false;
    }

    private static bool _RealPushForward(Vector3 old, GameObject obj, float dis, Vector3 forward)
    {
        Transform Trans = obj.transform;
        Vector3 target = old + forward * dis;
        RaycastHit hit;
        // The ray starts 5 above the probe point and reaches 10 down, and the object is set
        // exactly on the hit point.
        if (Physics.Raycast(new Vector3(target.x, target.y + 5, target.z), new Vector3(0, -1, 0), out hit, 10, m_WalkLayer))
        {
            obj.transform.position = hit.point;
            return true;
        }
        return false;
    }

    public static bool PlayerMove(Vector3 vel, bool slide, GameObject obj)
    {

        Transform Trans = obj.transform;
        var ctrollor = obj.GetComponent<CharacterController>();
        if(null == ctrollor)
        {
            return false; 
        }
        Vector3 p =  Trans.position;
        // Moves without gravity or ground checks. The flags are ignored, and true is returned
        // whenever a controller exists.
        CollisionFlags CollisionTag = ctrollor.Move(vel);
        return true;

    }

    public static void SetOnGround(GameObject obj, ActionBase ab)
    {
        // Nothing happens until a ground height is known.
        if (null == obj || ab == null || ab.m_GroudHeight < -100)
        {
            return;
        }
        var pos = obj.transform.position;
        // Places the object 0.05 above the recorded ground height, keeping its x and z.
        obj.transform.position = new Vector3(pos.x, ab.m_GroudHeight + 0.05f, pos.z);
    }

    private static bool MoveSuccessCheck(Transform Trans, Vector3 old,  ActionBase ab,CollisionFlags flags)
    {
        // With no known ground height, success rests only on the controller reporting ground
        // contact below.
        if (ab.m_GroudHeight < -100 && (flags & CollisionFlags.Below) != 0)
        {
            return true;
        }
        if (ab.m_GroudHeight < -100)
        {
            return false;
        }
        // A single step may not climb more than 0.4, nor end more than 0.4 above the recorded
        // ground. With ground at 1.0, ending at y 1.5 fails and RealMove3 reverts.
        if (Trans.position.y - old.y > 0.4f)   //0.4
        {
            return false;
        }
        if (Trans.position.y - ab.m_GroudHeight > 0.4f)
        {
            return false;
        }
        return true;
    }

    //Action行为的执行
    public virtual void doStart(params object[] param) { }
    public virtual void doUpdate(float tk) { }
    public virtual void doEnd() { }

    public void changeStatus(ActionType eType, Dictionary<string, string> param)
    {
    }
}
