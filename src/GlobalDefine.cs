/*
 * Holds build-wide settings for other code: platform and SDK choice, resource-loading switches,
 * version numbers, data folders, file list names, server addresses and the message texts. All
 * fields and properties are static and set in code. The folders are built from Unity's Application
 * paths.
 */
using UnityEngine;

/// <summary>
/// 平台
/// </summary>
public enum E_PLATFORM : int
{   
    amazon = 0,
	android,
	ios,
	tw_ios,
	@and,
	uc,
	amazonAVG
}

public enum IOS_SDK
{
    Ios_Normal, Ios_ApplePay, Tw_Normal
}


/// <summary>
/// 全局配置及相关SDK
/// </summary>
public class GlobalDefine
{

    public static string GameName = "raldelia";

    /// <summary>
    /// 是否使用Prefab
    /// </summary>
    public static bool IsUsePrefab = false;

    public static string Platform
    {
        get
        {
            return E_PLATFORM.@and.ToString();
        }
    }

    public static IOS_SDK IosSdkType = IOS_SDK.Ios_ApplePay;

    //是否使用
    public static bool IsUseResources = false;

    /// <summary>
    /// 是否使用AB
    /// </summary>
    public static bool IsUseResAB = false;

    /// <summary>
    /// 是否导出到Resources
    /// </summary>
    public static bool IsExportToResources = false;

    public static bool IsUnloadABNow = false;

    /// <summary>
    /// 是否日志
    /// </summary>
    public static bool IsABLog = false;

    /// <summary>
    /// 更新开关
    /// </summary>
    public static bool IsNeedUpdate = true;

    /// <summary>
    /// 是否拷贝离线资源,true的话：apk只附带origin.zip，最后安装后再解压。
    /// </summary>
    public static bool IsMiniPackage = true;

    /// <summary>
    /// 客户端本地版本号
    /// </summary>
    public static int VersionCode = 11;

    public static string AndroidObbName = "main.21.com.ixreno.knightsanddungeons.obb";

    /// <summary>
    /// The reverse of IsMiniPackage, so the single switch sets both.
    /// </summary>
    public static bool IsCopy2UserFolder
    {
        get { return !IsMiniPackage; }
    }

    //得到用户的路径
    public static string UserDataPath
    {
        get { return Application.persistentDataPath; }
    }

    //当前路径
    public static string CurDataPath
    {
        // Same as UserDataPath, Unity's persistent data folder.
        get 
        {
            return UserDataPath;
        }
    }

    //lua路径
    public static string LuaDataPath
    {
        get { return UserDataPath + "/lua"; }
    }

    //Prefab相对路径
    public static string PrefabPath = Application.dataPath + "/_prefab/" + GameName;

    public static string AssetBundleExt = ".ab";

    public static bool IsUseAssetPosition = true;

    public static string ScenesPath = "Scenes";

	//文件列表名称
	public static string FileListName = "files.txt";

	public static string Md5FileName = "filesmd5.txt";

    public static string HotVersionID = "2017102301";

    public static string AppVersionID = "3.3.9_pdxandroid";

    public static bool IsEncryptRes = true;


    //正式服务器地址
    public static string RequestUrl1 = "https://cdn.example";

    //下载地址
    public static string RequestUrl2 = "https://cdn.example";

    public static bool IsCheckSign = true;

    /// <summary>
    /// Static fields start in the order they are written. This field must stay above Words, which
    /// reads its array; declared after it, wordsConfig would still be null and the type would fail
    /// to initialize.
    /// </summary>
    private static WordsConfig wordsConfig = new WordsConfig();

    public static string[] Words = wordsConfig.words;
    /// <summary>
    /// Has fifteen members, the same count as Words. For example, (int)Info.SignFail is 7, the
    /// index of the signature message.
    /// </summary>
    public enum Info { ConnectFail, HotUpdate1, HotUpdate2, HotUpdate3, CheckResources, Updating, ResDecompression, SignFail, OK, DownLoadSelf, AllResUpdate, AllResUpdateFail, HotUpdateFail, Quit, CheckNetwork }
}
