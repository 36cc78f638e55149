using LuaInterface;
using LuaFramework;
using UnityEngine;
//地图网格单元格数据
public class HomeGridMngBase<T> : MonoBehaviour where T :MonoBehaviour
{
	//===============================辅助变量====================================//
	//再就是一些颜色变量
	private Color m_DefaultColor = Color.white;
	private Color m_DefaultNearByColor = Color.green;
	private Color m_DefaultDistalColor = Color.gray;
	//color which show when selected
	private Color m_SelectedColor = Color.red;
	//color whick sho when showing path
	private Color m_PathColor = Color.blue;
	
	
	//脚本对应的module的栈，切换场景时引擎自动清除，此为加快清楚速度
	private LuaFunction m_OnDestroyFunc = null;
	private LuaFunction m_OnStartFunc = null;
	
	protected int m_GridSize = 30;
	protected int m_GridSpan = 5;

	protected HomeGrid [,]	m_Grid;

	protected HomeGridMngBase()
	{
	}
		
	// init once
	protected void Init()
	{
	}
	
	// trigger when destory 
	void OnDestroy()
	{
		// Lua may already be shut down when the scene closes; the destroy callback below is
		// skipped then.
		if(null == LuaFramework.LuaManager.Instance || null == LuaManager.Instance.Lua)
		{
			return ;
		}
 		//回调lua注册的析构函数
		if(m_OnDestroyFunc != null)
			m_OnDestroyFunc.Call();
		//使对应栈的LUA脚本无效
		LuaTable module = LuaManager.Instance.Lua.GetTable("LuaObjGenerate", true);
        LuaFunction func = module.GetLuaFunction("RemoveObj");
        // Removes the object that InitLua registered as Home.GridMngLua.
        func.Call("GridMngLua");
	}

	public void SetStartFunc(LuaFunction func)
	{
		m_OnStartFunc = func;
	}

	public void SetDestroyFunc(LuaFunction func)
	{
		m_OnDestroyFunc = func;
	}

	public void InitLua()
	{
		LuaTable module = LuaManager.Instance.Lua.GetTable("LuaObjGenerate", true);
        LuaFunction func = module.GetLuaFunction("GenerateGlobalObj");
        func.Call("Home.GridMngLua", this);
	}
    /// <summary>
    /// 是否在范围内
    /// </summary>
    /// <param name="w1"></param>
    /// <param name="h1"></param>
    /// <param name="w2"></param>
    /// <param name="h2"></param>
    /// <returns></returns>
    private bool BetweenWidthAndHeight(int w1, int h1, int w2, int h2)
    {
        // True only when both points lie inside the map. Upper bounds are exclusive, so index
        // GRID_MAP_WIDTH itself is outside.
        if (w1 >= 0 && w1 < HomeConstData.GRID_MAP_WIDTH &&
            h1 >= 0 && h1 < HomeConstData.GRID_MAP_HEIGHT &&
            w2 >= 0 && w2 < HomeConstData.GRID_MAP_WIDTH &&
            h2 >= 0 && h2 < HomeConstData.GRID_MAP_HEIGHT)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
