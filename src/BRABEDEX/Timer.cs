/*
 * Runs timed callbacks on a clock that the caller supplies. Callers pass the current time into
 * Update, and once that time reaches an event's deadline the event calls its TIMER_ANY_PARAM
 * delegate with its stored argument array. One-shot events fire once and then report IsOver.
 * Looping events set a new deadline after each firing and carry an m_bDel flag for their owner to
 * read. Deadlines are set at construction from TimerManager.GetSystemTime, so the times passed to
 * Update must come from that same clock.
 */
namespace BRABEDEX
{
    public abstract class OneTimeEvent
    {
        public abstract void Update( float curTime );
        public abstract bool IsOver();
		public abstract uint GetId();
    }
    public abstract class LoopTimeEvent
    {
        /// <summary>
        /// In this file it is set only by the bool-taking LoopTimeEvent_AnyParam constructor, and
        /// nothing here reads it.
        /// </summary>
        public bool m_bDel = false;
        public abstract void Update( float curTime );
		public abstract uint GetId();
		public abstract string GetName();
    }
	
    public class OneTimeEvent_AnyParam : OneTimeEvent
    {
        float m_TimeEnd;
        bool m_IsOver = false;
        TIMER_ANY_PARAM m_Func;
		uint m_Id;
        object[] m_Args;

        public OneTimeEvent_AnyParam(float interv, TIMER_ANY_PARAM func, uint id, params object[] args)
        {
            // Example: at system time 10.0 with interv 2.5, the callback fires on the first Update
            // whose curTime is 12.5 or more.
            m_TimeEnd = TimerManager.GetSystemTime() + interv;
            m_IsOver = false;
            m_Func = func;
			m_Id = id;
            m_Args = args;
        }

        public override uint GetId()
		{
			return m_Id;
		}
		
        public override void Update(float curTime)
        {
            if (m_TimeEnd <= curTime)
            {
                // The flag keeps the callback from running again on every later Update, since
                // curTime stays past the deadline from then on.
                if(!m_IsOver)
                {
                    m_IsOver = true;
                    m_Func( m_Args );
                }
            }
        }

        public override bool IsOver()
        {
            return m_IsOver;
        }
    }
    public class LoopTimeEvent_AnyParam : LoopTimeEvent
    {
        float m_TimeEnd;
        float m_Interv;
        TIMER_ANY_PARAM m_Func;
        object[] m_Args;
		string m_Name;
		uint m_Id;
		
        public LoopTimeEvent_AnyParam(uint id, float interv, TIMER_ANY_PARAM func, params object[] args)
        {
            m_Interv = interv;
            m_TimeEnd = TimerManager.GetSystemTime() + interv;
            m_Func = func;
            m_Args = args;
			m_Id = id;
        }

		/// <summary>
		/// The name-based constructors leave m_Id at 0, and the id-based one leaves m_Name null.
		/// </summary>
		public LoopTimeEvent_AnyParam(string name, float interv, TIMER_ANY_PARAM func, params object[] args)
		{
			m_Interv = interv;
			m_TimeEnd = TimerManager.GetSystemTime() + interv;
			m_Func = func;
			m_Args = args;
			m_Name = name;
		}

		/// <summary>
		/// This overload stores no arguments, so m_Args stays null and the callback receives null.
		/// </summary>
		public LoopTimeEvent_AnyParam(string name, float interv, TIMER_ANY_PARAM func, bool bDel)
		{
			m_Interv = interv;
			m_TimeEnd = TimerManager.GetSystemTime() + interv;
			m_Func = func;
			m_bDel = bDel;
			m_Name = name;
		}

        public override void Update(float curTime)
        {
            if (m_TimeEnd <= curTime)
            {
                // The next deadline counts from curTime, not from the old deadline, so a late
                // Update pushes later firings back. With interval 1.0 and an Update at 5.3 for a
                // deadline of 5.0, the next firing is at 6.3. At most one firing happens per
                // Update.
                m_TimeEnd = curTime + m_Interv;
                m_Func(m_Args);
            }
        }

		public override string GetName()
		{
			return m_Name;
		}
		
		public override uint GetId()
		{
			return m_Id;
		}
    }
}
