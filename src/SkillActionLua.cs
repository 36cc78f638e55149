/*
 * Forwards each SkillAction lifecycle step to a function of the same name in a Lua table set
 * through SetLuaTable, after the base behaviour has run. OnUpdate passes deltaTime as the
 * argument. Functions the table lacks are skipped, so the Lua side can define only the hooks it
 * uses.
 */
using UnityEngine;
using LuaInterface;

//lua控制逻辑
public class SkillActionLua : SkillAction
{
	LuaTable m_luaModule = null;
	public SkillActionLua()
	{
		
	}

	//重置数据
	public override void OnReset()
	{
		base.OnReset();
		CallFuntcion("OnReset");
	}
	//初始化
	public override void OnInit()
	{
		base.OnInit();
		CallFuntcion("OnInit");
	}
	
	//播放游戏逻辑
	public override void OnPlay()
	{
		base.OnPlay();
		CallFuntcion("OnPlay");
	}
	
	//每一帧都要更新执行游戏逻辑
	public override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		CallFuntcion("OnUpdate",deltaTime);
	}
	//结束
	public override void OnFinish()
	{
		base.OnFinish();
		CallFuntcion("OnFinish");
	}
	
	//释放资源
	public override void OnRelease()
	{
		base.OnRelease();
		CallFuntcion("OnRelease");
	}

	public void SetLuaTable(LuaTable table)
	{
		m_luaModule = table;
	}

	public void  CallFuntcion(string funcName,params object[] args)
	{
		// The table must be set before any lifecycle call, because it is indexed here without a
		// check.
		LuaFunction func = m_luaModule[funcName] as LuaFunction;
		if(func!=null)
			CallFuntcion(func,args);
	}

	public void CallFuntcion(LuaFunction func,params object[] args)
	{
		func.Call(args);
	}

}
