/*
 * Reads a file's bytes on the ThreadExecuter worker thread from inside a coroutine, through a
 * singleton that is created on first use and survives scene loads.
 */
using UnityEngine;
using System.Collections;
using raldelia;

/**
 * @ description :   Unity多线程管理器
 */
public class FileThreadLoader : ThreadExecuter
{
	private static FileThreadLoader _ins;
	public static FileThreadLoader instance 
	{
		get { 
			// Uses Unity's bool test on the component, so a destroyed instance is recreated as
			// well as one that was never made.
			if(!_ins)
			{
				_ins = new GameObject("FileThreadLoader").AddComponent<FileThreadLoader>();
				DontDestroyOnLoad(_ins.gameObject);
			}
			return _ins;
		}
	}

	public class Arg{
		public string fn;
		public byte[] data;
		public Arg(string fn)
		{
			this.fn = fn;
		}
	}
	//----------------------------------------------------------------------
	// 以下为对外接口
	//----------------------------------------------------------------------
	private object doLoadFile(object arg)
	{
		return FileUtil.GetFileData((string)arg);
	}
	/// <summary>
	/// Callers yield this coroutine and then read arg.data, which is null if the file is missing or
	/// empty.
	/// </summary>
	public IEnumerator loadFile(Arg arg)
	{
		Cmd cmd = new Cmd();
		cmd.arg = arg.fn;
		cmd.prc = doLoadFile;
		yield return StartCoroutine(YieldThreadExec(cmd));
		arg.data = (byte[])cmd.result;
	}

}
