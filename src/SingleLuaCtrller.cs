/*
 * Forwards this component's Awake, Start, FixedUpdate and OnDestroy to Lua functions that are
 * registered through the setters, and skips any that are unset. During Awake, Init passes
 * m_LuaFileName and this component to the Lua GenerateObj function. The Awake callback is checked
 * only after that call, so one registered while GenerateObj runs still fires in the same Awake.
 */
using UnityEngine;
using LuaInterface;

public class SingleLuaCtrller : MonoBehaviour
{
    public string m_LuaFileName;
	protected LuaFunction m_AwakeFunc;
	protected LuaFunction m_StartFunc;
	protected LuaFunction m_OnDestroyFunc;
	protected LuaFunction m_FixedUpdateFunc;

	public virtual void SetAwakeFunc(LuaFunction func)
	{
		m_AwakeFunc = func;
	}

	public virtual void SetStartFunc(LuaFunction func)
	{
		m_StartFunc = func;
	}

	public virtual void SetDestroyFunc(LuaFunction func)
	{
		m_OnDestroyFunc = func;
	}

	public virtual void SetFixedUpdateFunc(LuaFunction func)
	{
		m_FixedUpdateFunc = func;
	}

	protected virtual void Awake()
	{
		Init();

		if(null != m_AwakeFunc)
		{
			m_AwakeFunc.Call(this.gameObject);
		}
	}
	
	protected virtual void Start()
	{
		if (null != m_StartFunc) {
			m_StartFunc.Call();
		}
	}

	protected virtual void FixedUpdate()
	{
		if(null != m_FixedUpdateFunc)
		{
			m_FixedUpdateFunc.Call();
		}
	}

	/// <summary>
	/// Runs the Lua destroy callback first, then disposes each registered function reference, with
	/// the destroy callback itself disposed last.
	/// </summary>
	protected virtual void OnDestroy()
	{
		if(null != m_OnDestroyFunc)
		{
			m_OnDestroyFunc.Call();
		}

		if(null != m_AwakeFunc)
		{
			m_AwakeFunc.Dispose();
		}
		
		if(null != m_StartFunc)
		{
			m_StartFunc.Dispose();
		}
		
		if(null != m_FixedUpdateFunc)
		{
			m_FixedUpdateFunc.Dispose();
		}

		if(null != m_OnDestroyFunc)
		{
			m_OnDestroyFunc.Dispose();
		}
	}

	private void Init()
	{
		// With no file name set, no Lua object is generated and only callbacks set from elsewhere
		// can run.
		if(string.IsNullOrEmpty(m_LuaFileName))
		{
			return;
		}
		
		LuaTable LuaObjGenerate = LuaFramework.LuaManager.Instance.Lua.GetTable("LuaObjGenerate", true);
		LuaFunction Func_GenerateObj = LuaObjGenerate.GetLuaFunction("GenerateObj");
		Func_GenerateObj.Call(m_LuaFileName, this);
	}
}
