/*
 * On Awake, calls Lua GameMain.OnLoadMainAwake, then runs managed and Lua garbage collection
 * before unloading unused Unity assets and asset bundles; UnloadRes yields until an asset unload
 * completes.
 */
using UnityEngine;
using System.Collections;

public class UnloadUnusedAssets : MonoBehaviour
{
	void Awake()
	{
        GameLogger.Log("&& Main:Awake()");
        LuaFramework.Util.CallMethod("GameMain", "OnLoadMainAwake");
        System.GC.Collect();
        LuaFramework.LuaManager.Instance.LuaGC();
        Resources.UnloadUnusedAssets();
        Singleton<AssetBundleManager>.Instance.UnloadUnusedAssetBundle();
	}
	IEnumerator UnloadRes()
	{
		AsyncOperation ao = Resources.UnloadUnusedAssets ();
		yield return ao;
	}

}
