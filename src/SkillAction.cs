/*
 * Base class for one step of a skill: subclasses override the virtual hooks and report progress
 * through three flags. m_finish marks the action's own work done and m_finishEvent its event
 * handling; Interrupt sets all flags at once and OnReset clears them for reuse.
 */
using UnityEngine;



public class SkillAction {
	public SkillBase m_skill;						// 技能
	public float		m_delayStart;				// 开始延迟
	public bool			m_start;					// 开始执行
	public bool			m_finish;					// 动作执行完成
	public bool			m_finishEvent;				// 事件处理完成

	public bool			m_stateLock = true;			// 执行过程是否锁住主控制权，NOTICE: 没有结束时间的动作并长期锁住主控制权，导致技能无法终结!!!

	public virtual void OnReset()
	{
		m_start			= false;
		m_finish		= false;
		m_finishEvent	= false;
	}

	public virtual void OnInit()
	{
		
	}
    
	public virtual void OnPlay()
	{
		m_start = true;
	}

    public virtual void OnUpdate(float deltaTime)
    {
    
    }

    public virtual void Interrupt()
    {
        m_start = true;
        m_finish = true;
        m_finishEvent = true;
    }

    public virtual void OnFinish()
    {
        m_finishEvent = true;
    }

    public virtual void OnRelease()
    {
    }

}
