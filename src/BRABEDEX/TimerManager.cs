/*
 * Keeps two lists of timed callbacks, one-shot and repeating, and advances them when its owner
 * calls Update, using the time from a shared Stopwatch. Creating an instance publishes it through
 * self, and Terminate empties both lists and clears that field. Timers are found by ids from a
 * running counter or, for loops only, by a unique label. Callbacks run over array snapshots, so
 * they may add or remove timers during Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace BRABEDEX
{
	public class TimerManager
	{
		/// <summary>
		/// Last constructed instance; null after Terminate, so callers reaching through it must run
		/// between construction and Terminate.
		/// </summary>
		public static TimerManager self;
        public TimerManager()
		{
			self = this;

        }
		/// <summary>
		/// Seconds elapsed on a monotonic clock started when this class is first used.
		/// </summary>
		public static float GetSystemTime()
		{
			return (float)s_Clock.Elapsed.TotalSeconds;
		}
		/// <summary>
		/// Created once during type initialization and never reset, so every instance shares one
		/// time base that keeps counting across Terminate.
		/// </summary>
		static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
		public void Start()
		{
		}
		public void Terminate()
		{
			m_OneTimerList.Clear();
			m_LoopTimerList.Clear();
			self = null;
		}
		/// <summary>
		/// Pre-increments, so the first id is 1 and 0 is not handed out until the counter wraps
		/// past uint.MaxValue.
		/// </summary>
		public uint GenTimerId()
		{
			return ++m_TimerIdCount;
		}
        // one time timer
		public uint AddOneTimer(float fInterv,TIMER_ANY_PARAM func,params object[] args)
		{
			uint id = GenTimerId();
			OneTimeEvent t = new OneTimeEvent_AnyParam(fInterv, func, id,args);
			m_OneTimerList.Add(t);
			return id;
		}
        // loop
        public uint AddLoopTimer(float fInterv, TIMER_ANY_PARAM func, params object[] args)
        {
            uint id = GenTimerId();
            LoopTimeEvent t = new LoopTimeEvent_AnyParam(id, fInterv, func, args);
            m_LoopTimerList.Add(t);
            return id;
        }
        // loop
        public void AddLoopTimer(string label, float fInterv, TIMER_ANY_PARAM func, params object[] args)
        {
            if (IsExistLoopTimer(label))
            {
                Debug.LogError("TimerManager::AddLoopTimer() there has the same name timer exist!");
                return;
            }
            LoopTimeEvent t = new LoopTimeEvent_AnyParam(label, fInterv, func, args);
            m_LoopTimerList.Add(t);
        }
        /// <summary>
        /// Entries with no label are skipped; label itself must be non-null because Equals is
        /// called on it.
        /// </summary>
        bool IsExistLoopTimer(string label)
        {
            foreach (var t in m_LoopTimerList)
            {
                if (t.GetName() == null)
                    continue;
                if (!label.Equals(t.GetName()))
                    continue;
            
                return true;
            }
            return false;
        }
		public bool RemoveOneTimer(uint id)
		{
            foreach( OneTimeEvent t in m_OneTimerList)
			{
				if (t.GetId() == id)
				{
					m_OneTimerList.Remove(t);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The enumerator is abandoned right after Remove, so changing the list inside the foreach
		/// never reaches another MoveNext.
		/// </summary>
		public bool RemoveLoopTimer(uint id)
		{
            foreach (LoopTimeEvent t in m_LoopTimerList)
			{
				if (t.GetId() == id)
				{
					m_LoopTimerList.Remove(t);
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// Does not remove directly: it sets m_bDel, and the next Update drops the entry after
        /// calling its Update once more, which lets a loop callback cancel its own label mid-pass.
        /// </summary>
        public bool RemoveLoopTimer(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                Debug.LogError("RemoveLoopTimer() name is null!");
                return false;
            }

            foreach (LoopTimeEvent t in m_LoopTimerList)
            {
                string str = t.GetName();
                if (string.IsNullOrEmpty(str))
                    continue;
               
                if (name.Equals(str))
                {
                    t.m_bDel = true;
                    return true;
                }
            }
            return false;
        }
		public void Update()
		{
			float time = TimerManager.GetSystemTime();
            if (m_OneTimerList.Count > 0)
            {
                // Purging happens before ticking, so an entry that reports IsOver only after this
                // tick is removed on the next call.
                m_OneTimerList.RemoveAll(t => t.IsOver());
                OneTimeEvent[] tArr = m_OneTimerList.ToArray();
                foreach (OneTimeEvent t in tArr)
                {
                    t.Update(time);
                }
            }

			if (m_LoopTimerList.Count > 0)
			{
                // Flagged entries are collected and removed after every loop timer has been
                // ticked, so a removal never shifts the list being walked.
                List<LoopTimeEvent> tempL = new List<LoopTimeEvent>();
                foreach( LoopTimeEvent t in m_LoopTimerList.ToArray())
				{
					t.Update(time);
                    if (t.m_bDel)
                    {
                        tempL.Add(t);
                    }
                }
                foreach (LoopTimeEvent t in tempL)
                {
                    m_LoopTimerList.Remove(t);
                }
            }
		}
		List<OneTimeEvent> m_OneTimerList = new List<OneTimeEvent>();
		List<LoopTimeEvent> m_LoopTimerList = new List<LoopTimeEvent>();
		UInt32 m_TimerIdCount;
	}
}
