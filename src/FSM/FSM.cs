/*
 * A minimal state machine. One current state receives per-frame Update calls, and SwitchState runs
 * the old state's OnExit before the new state's OnEnter. Each state holds its machine, so it can
 * trigger transitions itself.
 */
namespace FSM
{
    public class FSM
    {
        public State[] m_arrState;

        protected State m_curState;
        protected State m_nextState;

        public FSM()
        {

        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init()
        {
        }

        public void Update(float deltaTime)
        {
            if (m_curState != null)
            { m_curState.OnUpdate(deltaTime); }

        }

        /// <summary>
        /// 切换状态
        /// </summary>
        public void SwitchState(State state)
        {
            // Null exits the current state and leaves none active. m_curState is set before
            // OnEnter, so a SwitchState called from inside OnEnter exits the entering state and
            // replaces it.
            m_nextState = state;

            if (m_curState != null)
            {
                m_curState.OnExit();
                m_curState = null;
            }

            if (m_nextState != null)
            {
                m_curState = m_nextState;
                m_curState.OnEnter();
            }
        }

        public virtual void toStateActorSkill()
        {
        }
    }

    /// <summary>
    /// 状态基类
    /// </summary>
    public class State
    {
        protected FSM m_fsm;

        public State(FSM fsm)
        {
            m_fsm = fsm;
        }

        public virtual void OnEnter() { }

        public virtual void OnExit() { }

        public virtual void OnUpdate(float deltaTime) { }
    }
}
