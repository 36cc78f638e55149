/*
 * Decides, for each relative asset path, where the asset is read from by comparing two file lists:
 * one shipped as a TextAsset in Resources and one in the user data folder. Init runs the steps in
 * order: CompareMd5 sets m_IsMd5Equal, both lists are parsed into dictionaries, and
 * CompareFileData fills m_AssetPath_Dict with lowercased keys and collects entries to download in
 * m_AssetLoadList. GetAssetState then answers lookups, and ForceVerifyAsset moves an entry between
 * the internal and external roots when its file is missing. GlobalDefine flags steer each step.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 版本号对比
/// </summary>
public class AssetPosition : Singleton<AssetPosition>
{
    /// <summary>
    /// Resolved location of one asset: a full path plus whether it is read from Resources or from
    /// the file system. The one-argument constructor assumes the file system.
    /// </summary>
    public class AssetState
    {
        public string AssetPath;
        public ASSET_POSITION ApPos;

        public AssetState() { }

        public AssetState(string _path)
        {
            AssetPath = _path;
            ApPos = ASSET_POSITION.AP_ABSOLUTE_PATH;
        }

        public AssetState(string _path, ASSET_POSITION _pos)
        {
            AssetPath = _path;
            ApPos = _pos;
        }
    }

    /// <summary>
    /// One file-list entry as parsed by __ReadFile: relative path, md5 string and length.
    /// </summary>
    public class AssetStateEx
    {
        public string AssetPath;
        public string md5;
        public int len;

        public AssetStateEx(string _path, string _md5, int _len)
        {
            AssetPath = _path;
            md5 = _md5;
            len = _len;
        }
    }

    /// <summary>
    /// Lowercased relative path mapped to its location; cleared and rebuilt by each
    /// CompareFileData.
    /// </summary>
    public Dictionary<string, AssetState> m_AssetPath_Dict = new Dictionary<string, AssetState>();

    /// <summary>
    /// Entries queued by AddLoadAssetList, filled only when GlobalDefine.IsNeedUpdate is set.
    /// </summary>
    public List<AssetStateEx> m_AssetLoadList = new List<AssetStateEx>();
    public List<AssetStateEx> m_AssetRemoveList = new List<AssetStateEx>();

    /// <summary>
    /// Starts true and is reassigned only by CompareMd5 when updates are enabled; CompareFileData
    /// reads it only when both lists are non-empty.
    /// </summary>
    public bool m_IsMd5Equal = true;

    public void Init()
    {
        // Init can run again; the lists are cleared here and m_AssetPath_Dict is cleared inside
        // CompareFileData.
        m_AssetLoadList.Clear();
        m_AssetRemoveList.Clear();
        //(0) 先对md5文件只进行对比
        CompareMd5();

        //(1) 读取文件清单, 类型为字典, key是以"/"为分级的路径名(相对), value包括MD5和文件大小
        Dictionary<string, AssetStateEx> localDict = new Dictionary<string, AssetStateEx>();
        Dictionary<string, AssetStateEx> persistentDict = new Dictionary<string, AssetStateEx>();
        //先按游戏安装包里面
        ReadLocalFileTxt(localDict);
        //再读取头文件到本地
        ReadPersistentFileTxt(persistentDict);

        //(2) 对比两边资源数据, 统计需要下载的文件列表和数量
        CompareFileData(localDict, persistentDict);
    }

    /// <summary>
    /// Returns null for unknown paths; callers must pass the lowercased key that AddAssetState
    /// stored. Logging happens only when IsABLog is set.
    /// </summary>
    public AssetState GetAssetState(string _path)
    {
        if (m_AssetPath_Dict.ContainsKey(_path))
        {
            if (GlobalDefine.IsABLog)
            {
                AssetState tempAS = m_AssetPath_Dict[_path];
                GameLogger.Log("[AssetPosition]:GetAssetState() log:  _path:" + _path);
                GameLogger.Log("[AssetPosition]:GetAssetState() log:  state:" + tempAS.ApPos + " full path:" + tempAS.AssetPath);
            }
            return m_AssetPath_Dict[_path];
        }
        else
        {
            if (GlobalDefine.IsABLog)
            {
                GameLogger.Log("[AssetPosition]:GetAssetState() log: can not find _path:" + _path);
            }
        }
        return null;
    }

    /// <summary>
    /// 获取内部路径
    /// </summary>
    /// <returns></returns>
    public string GetInternalPath()
    {
        // Empty when assets are not copied to the user folder, which makes CompareFileData use the
        // bare relative path; with copying on it equals GetExternalPath.
        if (GlobalDefine.IsCopy2UserFolder)
        {
            return GlobalDefine.UserDataPath;
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取外部路径
    /// </summary>
    /// <returns></returns>
    public string GetExternalPath()
    {
        return GlobalDefine.UserDataPath;
    }

    /// <summary>
    /// 本地原始下载下来的资源, 其信息文件中的内容 从游戏第一次安装就带出来的, 只读内存资源
    /// </summary>
    /// <param name="dict"></param>
    private void ReadLocalFileTxt(Dictionary<string, AssetStateEx> dict)
    {
        dict.Clear();
        // Mini packages ship no list, so the local dictionary stays empty and CompareFileData
        // falls to the persistent-only branch or registers nothing.
        if (GlobalDefine.IsMiniPackage)
        {
            return;
        }

        TextAsset ta = Resources.Load<TextAsset>(GlobalDefine.FileListName);
        if (null == ta)
        {
            GameLogger.LogError("[AssetPosition] ReadLocalFileName() error 3, android load error, name:" + GlobalDefine.FileListName);
            return;
        }

        // The list is parsed from the TextAsset bytes through an in-memory stream, so the shipped
        // file need not exist on disk.
        var stream = new MemoryStream(ta.bytes);
        var reader = new StreamReader(stream);

        __ReadFile(reader, dict);

        //关闭对象
        reader.Close();
        reader.Dispose();

        stream.Close();
        stream.Dispose();
    }

    /// <summary>
    /// 读取本地文件md5
    /// </summary>
    /// <returns></returns>
    private string ReadLocalMd5File()
    {
        // Returns an empty string, so CompareMd5 effectively tests whether the persistent md5 read
        // is also empty.
        return string.Empty;
    }

    /// <summary>
    /// 读取文件清单中的内容, 遇到空行结束
    /// </summary>
    /// <param name="reader"></param>
    /// <param name="dict"></param>
    private void __ReadFile(StreamReader reader, Dictionary<string, AssetStateEx> dict)
    {
        string line;
        // Each line reads path=length,md5, for example a/b.ab=120,x gives path a/b.ab and length
        // 120. Reading stops at end of stream or at the first empty line, so entries after a blank
        // line are ignored.
        while ((line = reader.ReadLine()) != null && line.Length > 0)
        {
            var splitArr = line.Split(',');
            // A line without exactly one comma, or whose first part lacks exactly one '=', is
            // logged and skipped.
            if (splitArr.Length != 2)
            {
                GameLogger.LogError("[AssetPosition] ReadLocalFileName() error 1, split error, name:" + line);
                continue;
            }

            var secondSplitArr = splitArr[0].Split('=');
            if (secondSplitArr.Length != 2)
            {
                GameLogger.LogError("[AssetPosition] ReadLocalFileName() error 2, split error, name:" + splitArr[0]);
                continue;
            }

            string _path = secondSplitArr[0];
            // int.Parse throws on a non-numeric length and dict.Add throws on a repeated path,
            // ending the whole read with an exception.
            int _len = int.Parse(secondSplitArr[1]);
            string _md5 = splitArr[1];
            dict.Add(_path, new AssetStateEx(_path, _md5, _len));
        }
    }

    /// <summary>
    /// 本地服务器下载下来, 更新的持久资源, 其信息文件中的内容
    /// </summary>
    /// <param name="dict"></param>
    private void ReadPersistentFileTxt(Dictionary<string, AssetStateEx> dict)
    {
        // With neither updates nor copying enabled nothing is read and the dictionary is left as
        // passed in; Init passes a new empty one.
        if (GlobalDefine.IsNeedUpdate == false && GlobalDefine.IsCopy2UserFolder == false)
        {
            return;
        }

        dict.Clear();
        string localPath = GlobalDefine.UserDataPath + "/" + GlobalDefine.FileListName;
        FileInfo fi = new FileInfo(localPath);
        if (fi.Exists == false)
        {
            GameLogger.LogError("[AssetPosition] ReadPersistentFileTxt() error: can not find file:" + localPath);
            return;
        }
        StreamReader reader = fi.OpenText();
        __ReadFile(reader, dict);

        //关闭对象
        reader.Close();
        reader.Dispose();
    }

    /// <summary>
    /// 获取本地服务器下载下来，更新的md5版本号
    /// </summary>
    /// <returns></returns>
    private string ReadPersistentMd5File()
    {
        if (GlobalDefine.IsNeedUpdate == false && GlobalDefine.IsCopy2UserFolder == false)
        {
            return string.Empty;
        }

        // Same folder and rule as the file list: UserDataPath joined with the md5 file name.
        string localPath = GlobalDefine.UserDataPath + "/" + GlobalDefine.Md5FileName;
        FileInfo fi = new FileInfo(localPath);
        if (fi.Exists == false)
        {
            GameLogger.LogError("[AssetPosition] ReadPersistentMd5File() error: can not find file:" + localPath);
            return string.Empty;
        }

        StreamReader reader = fi.OpenText();
        // Only the first line is used; an empty file makes ReadLine return null, and an empty
        // string compared with null is not 0, so CompareMd5 reports a mismatch.
        string md5Str = reader.ReadLine();
        reader.Close();
        reader.Dispose();

        return md5Str;
    }

    /// <summary>
    /// 对比资源文件数据
    /// 统计需要下载的文件列表和数量
    /// </summary>
    /// <param name="localDict"></param>
    /// <param name="persistentDict"></param>
    private void CompareFileData(Dictionary<string, AssetStateEx> localDict, Dictionary<string, AssetStateEx> persistentDict)
    {
        // If both lists are empty the map stays empty; at most one of the three branches below
        // runs, since their count conditions exclude each other.
        m_AssetPath_Dict.Clear();
        // 执行对比程序
        // local 有资源, 持久层没有资源, 则使用local资源
        if (localDict.Count > 0 && persistentDict.Count == 0)
        {
            // Local list only: on Android without copying, assets are read straight from Resources
            // by relative path; elsewhere the path is prefixed by the internal root, or left bare
            // when that root is empty. Nothing is queued for download.
            foreach (var item in localDict)
            {
                if (Application.platform == RuntimePlatform.Android && GlobalDefine.IsCopy2UserFolder == false)
                {
                    AddAssetState(item.Key, item.Key, true);
                }
                else
                {
                    string strInteraPath = GetInternalPath();
                    string fullPath = strInteraPath.Length == 0 ? item.Key : strInteraPath + "/" + item.Key;
                    AddAssetState(item.Key, fullPath, false);
                }
            }
        }
        // local 没有资源, 拷贝持久资源到local中
        if (localDict.Count == 0 && persistentDict.Count > 0)
        {
            // Persistent list only: every entry points at the user folder and is queued for
            // download when updates are enabled. With root R and key ui/a.ab the full path is
            // R/ui/a.ab.
            foreach (var item in persistentDict)
            {
                string extralPath = GetExternalPath();
                string fullPath = extralPath.Length == 0 ? item.Key : extralPath + "/" + item.Key;
                AddAssetState(item.Key, fullPath, false);
                AddLoadAssetList(item.Value);
            }
        }
        // local 和持久层 都有资源, 有相等，则使用local数据
        if (localDict.Count > 0 && persistentDict.Count > 0)
        {
            // With matching md5 strings the shipped list decides every location and the persistent
            // list is not consulted.
            if (m_IsMd5Equal == true)
            {
                //这两个文件相等, 主函数执行了对比
                foreach (var item in localDict)
                {
                    if (Application.platform == RuntimePlatform.Android && GlobalDefine.IsCopy2UserFolder == false)
                    {
                        AddAssetState(item.Key, item.Key, true);
                    }
                    else
                    {
                        string strInteraPath = GetInternalPath();
                        string fullPath = strInteraPath.Length == 0 ? item.Key : strInteraPath + "/" + item.Key;
                        AddAssetState(item.Key, fullPath, false);
                    }
                }
            }
            else
            {
                // md5 不同, 或不存在优先选择persistent中
                foreach (var item in persistentDict)
                {
                    // Mismatch: only paths in the persistent list are registered. A path whose md5
                    // equals the shipped entry keeps the shipped location; a changed or new path
                    // points at the user folder and is queued for download.
                    if (localDict.ContainsKey(item.Key) == true)
                    {
                        AssetStateEx lasx = localDict[item.Key];
                        //本地资源找到
                        if (item.Value.md5.CompareTo(lasx.md5) == 0)
                        {
                            //md5相等, 说明也是res里面带出来的资源
                            if (Application.platform == RuntimePlatform.Android && GlobalDefine.IsCopy2UserFolder == false)
                            {
                                AddAssetState(item.Key, item.Key, true);
                            }
                            else
                            {
                                string strInteraPath = GetInternalPath();
                                string fullPath = strInteraPath.Length == 0 ? item.Key : strInteraPath + "/" + item.Key;
                                AddAssetState(item.Key, fullPath, false);
                            }
                        }
                        else
                        {
                            //md5不相等, 需要更新并上线用户目录
                            string extralPath = GetExternalPath();
                            string fullPath = extralPath.Length == 0 ? item.Key : extralPath + "/" + item.Key;
                            AddAssetState(item.Key, fullPath, false);
                            AddLoadAssetList(item.Value);
                        }
                    }
                    else
                    {
                        //本地资源没有找到, 需要更新并上线用户目录
                        string extralPath = GetExternalPath();
                        string fullPath = extralPath.Length == 0 ? item.Key : extralPath + "/" + item.Key;
                        AddAssetState(item.Key, fullPath, false);
                        AddLoadAssetList(item.Value);
                    }
                }//of foreach
            }
        }
    }

    //添加资源路径到查询字典
    private void AddAssetState(string _path, string _fullName, bool _isInRes)
    {
        // IsUseResAB marks every entry as Resources-based even when a file-system path was built.
        // Keys are lowercased, so two paths differing only in case make Add throw.
        if (_isInRes || GlobalDefine.IsUseResAB)
        {//res目录下的资源
            AssetState item = new AssetState(_fullName, ASSET_POSITION.AP_RESOURCES);
            m_AssetPath_Dict.Add(_path.ToLower(), item);
        }
        else
        {//绝对路径下的资源
            AssetState item = new AssetState(_fullName, ASSET_POSITION.AP_ABSOLUTE_PATH);
            m_AssetPath_Dict.Add(_path.ToLower(), item);
        }
    }

    //添加下载列表
    private void AddLoadAssetList(AssetStateEx ase)
    {
        // The download list stays empty unless updates are enabled.
        if (GlobalDefine.IsNeedUpdate == false)
        {
            return;
        }
        m_AssetLoadList.Add(ase);
    }

    /// <summary>
    /// 比较md5
    /// </summary>
    public void CompareMd5()
    {
        // Without updates m_IsMd5Equal keeps its previous value, initially true.
        if (GlobalDefine.IsNeedUpdate == false)
        {
            return;
        }

        string localMd5 = ReadLocalMd5File();
        string persMd5 = ReadPersistentMd5File();
        GameLogger.Log("[AssetPosition] CompareMd5() localMd5:" + localMd5 + "  persistentMd5:" + persMd5);

        //0相等, 1大于, -1小于
        m_IsMd5Equal = localMd5.CompareTo(persMd5) == 0;
    }

    /// <summary>
    /// 强制校验资源： 例如loadlevel时验证.预防文件丢失。
    /// </summary>
    public void ForceVerifyAsset(string assetName)
    {
        // Non-Lua names get the GameName folder prefix and Lua names the lua prefix, unless
        // already present; x.lua becomes lua/x.lua. Both checks are ordinal prefix tests.
        if (assetName.EndsWith(".lua") == false)
        {
            if (!assetName.StartsWith(GlobalDefine.GameName, System.StringComparison.Ordinal))
            {
                assetName = GlobalDefine.GameName + "/" + assetName;
            }
        }
        else
        {
            if (!assetName.StartsWith("lua", System.StringComparison.Ordinal))
            {
                assetName = "lua/" + assetName;
            }
        }

        // Exact-key lookup against keys that AddAssetState lowercased, so the prefixed name must
        // match that casing; unknown names are ignored.
        if (!m_AssetPath_Dict.ContainsKey(assetName))
        {
            return;
        }

        AssetState state = m_AssetPath_Dict[assetName];
        // Only file-system entries are checked; Resources entries are left unchanged.
        if (state.ApPos == ASSET_POSITION.AP_ABSOLUTE_PATH)
        {
            if (!File.Exists(state.AssetPath))
            {
                string strInteraPath = GetInternalPath();
                string strExteaPath = GetExternalPath();
                // A path under the internal root is moved to the external root, any other to the
                // internal root. When the internal root is empty, Contains with an empty string is
                // true, so the entry becomes UserDataPath/name.
                if (state.AssetPath.Contains(strInteraPath))
                {
                    string tmpPath = strExteaPath + "/" + assetName;
                    state.AssetPath = tmpPath;
                    m_AssetPath_Dict[assetName] = state;
                }
                else
                {
                    string tmpPath = strInteraPath + "/" + assetName;
                    state.AssetPath = tmpPath;
                    m_AssetPath_Dict[assetName] = state; 
                }
            }
        }
    }

    public void PrintAssetPathDict()
    {
        foreach (KeyValuePair<string, AssetState> item in m_AssetPath_Dict)
        {
            GameLogger.Log(item.Key + "========" + item.Value.ApPos + "  ====" + item.Value.AssetPath);
        }
    }
}
