/*
 * Runs blocking work on one background thread. A coroutine queues each Cmd; the thread takes
 * commands one at a time in queue order, runs prc and sets ok; the coroutine then runs the result
 * callbacks on the main thread. The thread starts in OnEnable and is joined on disable or
 * application quit. Flags shared between the threads go through each Cmd's own lock.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Collections;

//-------------------------------------------------------------------
/**
 * @ description ： 提供多线程执行服务，以缩短主线程对阻塞操作的响应时间
 */
public class ThreadExecuter : MonoBehaviour
{
	/// <summary>
	/// arg, prc and the callbacks must be set before queuing, since the worker may take the command
	/// at once.
	/// </summary>
	public class Cmd
	{
		public Prc prc;	//子线程执行的方法
		public PrcResult prcResult;//子线程执行完毕后主线程执行的方法
		public PrcResultNoYield prcResultNoYield;//子线程执行完毕后主线程执行的方法
		public object arg;	//子线程执行前赋值
		public bool NextCmdWaitMyResultPrc = false;	//下一个任务是否等待本任务prc执行完毕才开始
		public object userData;  //子线程外可能需要保留的数据	

		public object result;//子线程执行完毕后赋值
		/// <summary>
		/// If set before the worker takes the command, prc is skipped; if set after, the result
		/// callbacks are skipped.
		/// </summary>
		private bool _cancel = false;	//主线程赋值
		private bool _ok = false;//子线程执行完毕后赋值，以提示主线程可以进行收尾工作
		private bool _resultExecOK = false;
		/// <summary>
		/// Set when prc throws. ok is still set afterwards, so the callbacks also run, with result
		/// left at its earlier value (null unless assigned).
		/// </summary>
		public bool error = false;
		public bool cancel
		{
			set
			{
				lock (this)
				{
					_cancel = value;
				}
			}
			get
			{
				lock (this)
				{
					return _cancel;
				}
			}
		}

		public bool ok
		{
			set
			{
				lock (this)
				{
					_ok = value;
				}
			}
			get
			{
				lock (this)
				{
					return _ok;
				}
			}
		}
		public bool resultExecOK
		{
			set
			{
				lock (this)
				{
					_resultExecOK = value;
				}
			}
			get
			{
				lock (this)
				{
					return _resultExecOK;
				}
			}
		}
	}

	public delegate object Prc(object arg);
	public delegate IEnumerator PrcResult (Cmd cmd,object data);
	public delegate void PrcResultNoYield (Cmd cmd,object data);

    private Thread thread;
    private Queue cmds = new Queue();
    private bool runing = true;

    /// <summary>
    /// Called once on the worker thread before its loop, so overrides run off the main thread.
    /// </summary>
    protected virtual void OnThreadStart()
    {

    }

	//----------------------------------------------------------------------
	// unity 事件 
	//----------------------------------------------------------------------
    /// <summary>
    /// 初始化后自动开启多线程
    /// </summary>
    protected void OnEnable()
    {		
        // Set before the thread starts so a re-enabled component loops again.
        runing = true;
        thread = new Thread(ThreadRun);
        thread.Start();
    }
    /// <summary>
    /// 应用程序关闭，停止线程
    /// </summary>
    protected void OnApplicationQuit()
    {
        runing = false;
        // Blocks the main thread until the worker finishes its current prc and leaves the loop.
        thread.Join();
    }

    protected void OnDisable()
    {
        runing = false;
        thread.Join();
    }

	//----------------------------------------------------------------------
	// 以下为对外接口
	//----------------------------------------------------------------------

    /// <summary>
    /// 给子线程发送一个命令，并且不等待
    /// </summary>
    /// <param name="cmd"></param>
    public void ThreadExec(Cmd cmd)
    {
		// The caller is not suspended, but the callbacks still run when the thread finishes.
		StartCoroutine(DoExec(cmd));
    }
    
	/// <summary>
	/// Lets a coroutine wait until the command's callbacks have finished.
	/// </summary>
	public IEnumerator YieldThreadExec(Cmd cmd)
	{
		yield return StartCoroutine(DoExec(cmd));
	}

	/// <summary>
	/// Runs prc on the calling thread, then the callbacks in a coroutine, without using the worker.
	/// </summary>
	public void DirectExec(Cmd cmd)
	{
		StartCoroutine(DoExecDirect(cmd));
	}

	//----------------------------------------------------------------------
	// 以下方法与线程有关
	//----------------------------------------------------------------------
    internal IEnumerator DoExec(Cmd cmd)
    {
        lock (cmds.SyncRoot)//防止其他线程同时对Queue进行操作
        {
			cmds.Enqueue(cmd);//直接进入队列
        }
		//一直等待子线程ok
        while (!cmd.ok && !cmd.cancel)
        {
			yield return null;
        }
        if (cmd.prcResult != null && !cmd.cancel)
        {
			yield return StartCoroutine(cmd.prcResult(cmd,cmd.result));
        }
        if (cmd.prcResultNoYield != null && !cmd.cancel)
        {
			cmd.prcResultNoYield(cmd,cmd.result);
        }
		// Set even when cancelled, which frees a worker waiting under NextCmdWaitMyResultPrc.
		cmd.resultExecOK = true;
    }

	internal IEnumerator DoExecDirect(Cmd cmd)
	{
		cmd.result = cmd.prc(cmd.arg);
		cmd.ok = true;
		//一直等待子线程ok
		while (!cmd.ok && !cmd.cancel)
		{
			yield return null;
		}
		if (cmd.prcResult != null && !cmd.cancel)
		{
			yield return StartCoroutine(cmd.prcResult(cmd,cmd.result));
		}
		if (cmd.prcResultNoYield != null && !cmd.cancel)
		{
			cmd.prcResultNoYield(cmd,cmd.result);
		}
		cmd.resultExecOK = true;
	}
    /// <summary>
    /// 子线程循环方法
    /// 最主要是将子线程的异常进行处理
    /// 设定runing变量可以控制线程的执行情况
    /// </summary>
    internal void ThreadRun()
    {
		OnThreadStart();
        while (runing)
        {
            Cmd cmd = null;
            lock (cmds.SyncRoot)//和主线程协同操作
            {
                if (cmds.Count > 0)
                {
                    cmd = (Cmd)cmds.Dequeue();//先进先出
                }
            }
            // A command cancelled before it is taken is dropped without ok being set; its DoExec
            // ends through the cancel check.
            if (cmd != null && !cmd.cancel)
            {
                try
                {
                    cmd.result = cmd.prc(cmd.arg);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    cmd.error = true;
                }
                cmd.ok = true;
				//设定NextCmdWaitMyResultPrc，则必须等待主线程DoExec中的处理ok才能继续
				if(cmd.NextCmdWaitMyResultPrc)
				{
					// Holds the worker, so the next command cannot start until the main thread has
					// run this one's callbacks or the executor stops.
					while(!cmd.resultExecOK && runing)
					{
						Thread.Sleep(10);
					}
				}
                // Sleeps 10 ms after each command and each empty poll, so a new command starts at
                // most once every 10 ms.
                Thread.Sleep(10);
            }
            else
            {
                Thread.Sleep(10);
            }
        }
    }
}
