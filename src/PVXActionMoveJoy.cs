/*
 * Moves an actor in a straight line under joystick control. doStart clears the target, reads the
 * destination, turns the actor toward it, and replaces it with a walkable point found by probing
 * LevelBattle.canMove. The fixed direction m_Forward comes from that adjusted point. Each doUpdate
 * snaps the actor to the ground and moves it along m_Forward at its speed attribute while the
 * adjusted destination is walkable; nothing in doUpdate ends the move.
 */
using UnityEngine;
using System;

public class PVXActionMoveJoy : PVXActionMoveBase
{
    Vector3 m_destination;   // 目的地坐标。
    Vector3 m_Forward;         // 行走的方向

    public PVXActionMoveJoy(PVXActor actor, PVXActionType eActionType, params System.Object[] param)
        : base(actor, eActionType, param) { }

    public override void doStart(params System.Object[] param)
    {
        base.doStart(param);
        m_masterActor.setTarget(null);
        float x = float.Parse(param[0].ToString());
        float y = float.Parse(param[1].ToString());
        float z = float.Parse(param[2].ToString());
        // 设置目的地
        m_destination = new Vector3(x, y, z);

        CalcHeight();

        if (null != m_masterActor)
        {
            PVXActionBase.SetOnGround(m_masterActor.gameObject, this);
        }

        // The facing uses the destination before adjustment, while m_Forward uses the adjusted
        // point. The two can differ.
        CalcForward();

        Vector3 pos = m_masterActor.transform.position;

        m_destination = AjustTargetPoint(m_destination, pos);
        m_Forward = m_destination - pos;
        m_Forward.Normalize();
    }

    public override void playAnim()
    {
        base.playAnim();
       
        m_masterActor.m_animator.Play("run", -1, 0.0f);
    }

    public override void doEnd()
    {
        base.doEnd();
    }

    void CalcForward()
    {
        var dir = m_destination - m_masterActor.transform.position;
        Vector3 euler = Quaternion.LookRotation(dir).eulerAngles;
        euler.x = 0;
        euler.z = 0;
        m_masterActor.transform.localRotation = Quaternion.Euler(euler);
    }

    public override void doUpdate(float tk)
    {
        base.doUpdate(tk);

        CalcHeight();

        PVXActionBase.SetOnGround(m_masterActor.gameObject, this);

        float speed = m_masterActor.m_attr.speed;
        
        Vector3 mydir = m_Forward * tk * speed;

        // Only the destination is tested, not the position reached this frame.
        if (IsCanWalk(m_destination))
        {
            PVXActionBase.Move(mydir, true, m_masterActor.gameObject, this);
        }
    }

    private bool IsCanWalk(Vector3 target)
    {
        return canMove(target);
    }

    // Check if can straight
    // if true : result == target;
    // if false: result == nearest pos which target can straight and iStep == break step
    Vector3 IsCanStraight(ref bool isCan, ref int iStep, Vector3 target, Vector3 curPos)
    {
        isCan = false;

        // The line is sampled every 0.4 units. For a distance of 1.0, the samples are at 0.4 and
        // 0.8, followed by the target itself. iStep records the first blocked sample and stays 0
        // when only the target is blocked.
        float stepLen = 0.4f;
        float dis = (target - curPos).magnitude;

        int steps = (int)(dis / stepLen);
        Vector3 dir = target - curPos;
        dir.Normalize();

        Vector3 result = curPos;
        for (int i = 1; i <= steps; ++i)
        {
            Vector3 v = curPos + dir * i * stepLen;
            if (IsCanWalk(v))
            {
                result = v;
            }
            else
            {
                iStep = i;
                isCan = false;
                return result;
            }

        }

        // can straight iStep == 0
        if (IsCanWalk(target))
        {
            isCan = true;
            return target;
        }

        isCan = false;
        return result;
    }

    // Ajust Target Point, return is a can walk point, always
    Vector3 AjustTargetPoint(Vector3 target, Vector3 curPos)
    {
        int iStep = 0;
        bool isCan = false;
        Vector3 result = IsCanStraight(ref isCan, ref iStep, target, curPos);
        if (isCan)
        {
            // 走直线就可以到达目标，不需要调整方向
            return result;
        }

        // if too small, just need change a bit angle
        if (iStep > 1)
        {
            return result;
        }

        // iStep == 0 || 1 find nearest target or current pos
        Transform playerTrans = m_masterActor.transform;
        // Fourteen tries probe 0, then plus and minus 5, up to plus and minus 65 degrees. The
        // first walkable candidate wins, so smaller angles take priority, and at 0 the same probe
        // runs twice.
        float everyStepAng = 5f;
        float viewAng = 70f;

        int times = (int)(viewAng / everyStepAng);
        for (int i = 0; i < times; ++i)
        {
            bool isSuccess = false;
            float ang = everyStepAng * i;

            Vector3 nearest = FindTarget(ref isSuccess, playerTrans, ang, target, curPos);
            if (isSuccess)
            {
                return nearest;
            }

            nearest = FindTarget(ref isSuccess, playerTrans, -ang, target, curPos);
            if (isSuccess)
            {
                return nearest;
            }
        }

        // can't ajust to target, return origin
        return target;
    }

    Vector3 FindTarget(ref bool isSuccess, Transform playerTrans, float angle, Vector3 target, Vector3 curPos)
    {
        isSuccess = false;

        Vector3 mydir = target - curPos;
        Vector3 dir = mydir;
        dir.Normalize();
        Vector3 oldForward = playerTrans.forward;
        // The actor's transform is borrowed to rotate the direction and then restored to its old
        // facing. Each candidate lies at half the distance to the target, so a target 4 away gives
        // a candidate 2 along the rotated direction.
        playerTrans.forward = dir;
        playerTrans.Rotate(new Vector3(0f, angle, 0f), Space.Self);

        float maxOffset = 0.5f;
        Vector3 v = playerTrans.position + playerTrans.forward * mydir.magnitude * maxOffset;

        playerTrans.forward = oldForward;

        bool isCan = IsCanWalk(v);
        isSuccess = isCan;
        if (isCan)
        {
            return v;
        }

        // On failure the returned point means nothing. Callers must read isSuccess instead.
        return Vector3.zero;
    }

    private bool canMove(Vector3 targetPos)
    {

        return LevelBattle.getInstance().canMove(targetPos);
    }
}
