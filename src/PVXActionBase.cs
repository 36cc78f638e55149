//*************************************************************
// 作用：所有的行为动作基类
// 当前角色的状态
// 拥有就绪、动作两种状态
// 每个actor都拥有一个行动状态 比如 攻击 移动 死亡
//*************************************************************

using UnityEngine;
using System;
using System.Collections.Generic;

public class PVXActionBase 
{
    public PVXActor m_masterActor = null; // 当前行为动作所属的角色
    public PVXActionType m_actionType;

    public bool m_bCalPathEnd = false;

    public PVXActionBase(PVXActor actor,PVXActionType eActionType,params System.Object[] param)
    {

        m_masterActor = actor;
        m_actionType = eActionType;

        // m_WalkLayer is static and shared by every action. It is computed once, on the first
        // construction that still sees the -1 start value. After that it masks only the "walkable"
        // layer for all ground raycasts in RealMove2 and CalcHeight.
        if (m_WalkLayer == -1)
        {
            m_WalkLayer = (LayerMask)(1 << LayerMask.NameToLayer("walkable"));
        }

        // 开始进入当前行为状态
        doStart(param);
    }

    /// <summary>
    /// The value -10000 means no ground was found. SetOnGround and MoveSuccessCheck treat any
    /// height below -100 as unknown.
    /// </summary>
    protected float m_GroudHeight = -10000.0f;
    public static LayerMask m_WalkLayer = -1;

    public virtual void playAnim() { }

    /// <summary>
    /// This returns false only when the object has no CharacterController. A false result from
    /// CharacterController.SimpleMove is logged, but the method still returns true.
    /// </summary>
    public static bool SimpleMove(Vector3 vel, bool slide, GameObject obj)
    {
        Transform trans = obj.transform;
        CharacterController cc = obj.GetComponent<CharacterController>();
        if (null == cc)
        {
            return false;
        }

        Vector3 original = trans.position;
        bool isOk = cc.SimpleMove(vel);
        if (!isOk)
        {
            Logger.WriteLog("move fail");
        }

        return true;
    }

    /// <summary>
    /// Passing an action selects the overload below, which goes through RealMove3 and its
    /// ground-height check. Otherwise RealMove is used.
    /// </summary>
    public static bool Move(Vector3 vel, bool slide, GameObject obj, Actor actor = null)
    {
        return RealMove(vel, slide, obj, actor);
    }

    public static bool Move(Vector3 vel, bool slide, GameObject obj, PVXActionBase ab)
    {
        return RealMove3(vel, slide, obj, ab);
    }

    //因为LG2 的导航网格不能被攻击顶穿.
    public static bool RealMove2(Vector3 vel, bool slide, GameObject obj, Actor actor = null)
    {
        // The move casts a ray straight down from 5 units above the intended position, over a
        // length of 10, on the walk layer. If it hits, the object snaps to the hit point; if not,
        // it stays where it is. For example, with the object at (0,0,0) and vel (1,0,0), the ray
        // starts at (1,5,0) and reaches y = -5.
        if (null == obj)
            return false;

        RaycastHit _hitInfo;
        Vector3 dir = Vector3.zero;
        dir.Set(0, -1, 0);
        var srcPos = obj.transform.position + vel;
        srcPos.Set(srcPos.x, srcPos.y + 5f, srcPos.z);
        if (Physics.Raycast(srcPos, dir, out _hitInfo, 10, m_WalkLayer))
        {
            obj.transform.position = _hitInfo.point;
        }
        return true;
    }

    public static bool RealMove(Vector3 vel, bool slide, GameObject obj, Actor actor = null)
    {
        Transform trans = obj.transform;
        CharacterController cc = obj.GetComponent<CharacterController>();
        if (null == cc)
        {
            return false;
        }

        // original is captured before the small lift, so every rejected move also undoes the lift.
        Vector3 original = trans.position;

        trans.position +=  Vector3.up * Time.deltaTime * 0.1f;

        // Gravity is folded into the displacement. At deltaTime 0.02, the lift is 0.002 and vel.y
        // drops by 0.18. The controller therefore presses down and reports Below when it touches
        // ground.
        vel.y -= 9f * Time.deltaTime;
        CollisionFlags flags = cc.Move(vel);
        // The move is rejected and the position restored if it hit something sideways while
        // sliding is off, or if it did not end touching ground.
        if (!slide && (flags & CollisionFlags.Sides) != 0)
        {
            trans.position = original;
            return false;
        }
        if ((flags & CollisionFlags.Below) != CollisionFlags.Below)
        {
            trans.position = original;
            return false;
        }
        if (flags == CollisionFlags.None)
        {
            trans.position = original;
            return false;
        }
        return true;
    }

    public static bool RealMove3(Vector3 vel, bool slide, GameObject obj, PVXActionBase ab)
    {
        Transform trans = obj.transform;
        CharacterController cc = obj.GetComponent<CharacterController>();
        if (null == cc)
        {
            return false;
        }

        Vector3 original = trans.position;

        trans.position += Vector3.up * Time.deltaTime * 0.1f;

        vel.y -= 9f * Time.deltaTime;
        CollisionFlags flags = cc.Move(vel);
        if (!slide && (flags & CollisionFlags.Sides) != 0)
        {
            trans.position = original;
            return false;
        }
        if ((flags & CollisionFlags.Below) != CollisionFlags.Below)
        {
            trans.position = original;
            return false;
        }
        if (flags == CollisionFlags.None)
        {
            trans.position = original;
            return false;
        }

        // After the same collision checks as RealMove, the result must also agree with the ground
        // height stored on the action.
        if (!MoveSuccessCheck(trans, original, ab, flags))
        {
            trans.position = original;
            return false;
        }
        return true;
    }

    public static bool PlayerMove(Vector3 vel, bool slide, GameObject obj)
    {
        Transform trans = obj.transform;
        CharacterController cc = obj.GetComponent<CharacterController>();
        if (null == cc)
        {
            return false;
        }

        Vector3 original = trans.position;

        // Unlike RealMove, this applies no gravity and never reverts. It returns true whenever a
        // controller exists.
        CollisionFlags flags = cc.Move(vel);

        return true;
    }

    public static void SetOnGround(GameObject obj, PVXActionBase ab)
    {
        if (null == obj)
            return;

        if (null == ab)
            return;

        // With an unknown height the object is left as is. Otherwise it is placed 0.05 above the
        // ground, keeping x and z. A ground height of 3.2 gives y = 3.25.
        if (ab.m_GroudHeight < -100)
            return;

        var p = obj.transform.position;
        obj.transform.position = new Vector3(p.x, ab.m_GroudHeight + 0.05f, p.z);
    }


    // 检查移动是否成功
    // 场景较复杂时，有时可走的路径要经过角色模型或其他障碍物, 已移动就检查到碰撞，或者有待攀爬时检查是否爬不上去
    private static bool MoveSuccessCheck(Transform Trans, Vector3 old, PVXActionBase ab, CollisionFlags flags)
    {
        // With no known ground height, the move passes only if the controller reported contact
        // below.
        if (ab.m_GroudHeight < -100.0f && (flags & CollisionFlags.Below) != 0)
            return true;
        
        if (ab.m_GroudHeight < -100.0f)
            return false;

        // 可能是模型或者大物件的部分
        if (Trans.position.y - old.y > 0.2f || Trans.position.y - ab.m_GroudHeight > 0.2f)
            return false;

        return true;
    }
    /// <summary>
    /// 重载,派生子类 实现此函数,根据传进的参数进行初始化
    /// 子类可以重定义
    /// </summary>
    /// <param name="param"></param>
    public virtual void doStart(params System.Object[] param)
    {
    }

    /// <summary>
    /// 重载,派生子类 每帧更新逻辑 
    /// </summary>
    /// <param name="tk"></param>
    public virtual void doUpdate(float tk)
    {
    }

    /// <summary>
    /// 重载,派生子类使用,结束本状态
    /// </summary>
    public virtual void doEnd()
    {
    }

    public void changeStatus(ActionType eType, Dictionary<string, string> param)
    {
    }
}
