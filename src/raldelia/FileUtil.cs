using System;
using System.Text;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
#if UNITY_EDITOR
using translate;
#endif
namespace raldelia{
public class FileUtil {
	public static bool CopyResFile2UserFolder(string localPath, string fn)
	{
		string toPath = string.Format("{0}/{1}",localPath,fn);
		TextAsset resAsset = Resources.Load<TextAsset>(fn);
		if(resAsset)
		{
			SaveFileData(toPath, resAsset.bytes);
		}
		else
		{
			Debug.LogWarning("安装包中没有"+fn);
			return false;
		}
		return true;
	}

    public static void createFileList(string path)
    {
        string luaFileName = path + "/files.txt";
        path += "/";
		if( File.Exists(luaFileName) )
		{
			File.Delete(luaFileName);
		}
        FileStream fs_CS = new FileStream(luaFileName, FileMode.CreateNew);
        StreamWriter sw = new StreamWriter(fs_CS);

        FileUtil.DoFileOperate((string fn) =>
        {
            if (fn.EndsWith("files.txt"))
            {
                return;
            }
            if (fn.EndsWith(".meta") || fn.Contains(".DS_Store"))
            {
                return;
            }
            string filePath = fn.Replace(path, string.Empty);
            filePath = filePath.Replace("\\", "/");
            sw.WriteLine(filePath);
		}, path, "*", true);
        sw.Close();
        fs_CS.Close();
    }

    public delegate void FileOperateProc(string fileName);
	public static void checkDir(string dir)
	{
		DirectoryInfo dirinfo = new DirectoryInfo(dir);
		if( !dirinfo.Exists )		
		{
			dirinfo.Create();
		}		
	}
	public static void checkFileDir(string fileName)
	{
		string dir = Path.GetDirectoryName( fileName );
		DirectoryInfo dirinfo = new DirectoryInfo(dir);
		if( !dirinfo.Exists )		
		{
			dirinfo.Create();
		}
	}
    public static string[] GetFiles(string path, string filter, bool includeSubDir)
    {
        if (!Directory.Exists(path))
        {
            return new string[0];
        }
        return Directory.GetFiles(path, filter, includeSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
    }

    public static string[] GetDirs(string path, string filter, bool includeSubDir)
    {
        if (!Directory.Exists(path))
        {
            return new string[0];
        }
        return Directory.GetDirectories(path, filter, includeSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        
    }

    public static void DoFileOperate(FileOperateProc proc, string path, string filter, bool includeSubDir)
    {
        string[] files = GetFiles(path, filter, includeSubDir);
        for (int i = 0; i < files.Length; i++)
        {
            proc(files[i]);
        }
    }

	public static string GetTextFile(string fn)
	{
		byte[] data = GetFileData(fn);
		if(data!=null && data.Length>0)
		{
			return Encoding.UTF8.GetString(data);
		}		
		return null;
	}
	public static void SaveTextFile(string fn, string txt)
	{
		byte[] data = Encoding.UTF8.GetBytes(txt);
		SaveFileData(fn, data);
	}
	public static byte[]  GetFileData(string fn)
	{
		if(!File.Exists(fn))
		{
			return null;
		}
		FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read);		
		try{
			if(fs.Length>0)
			{
				byte[] data = new byte[fs.Length];
				fs.Read(data, 0, (int)fs.Length);
				return data;
			}
		}catch(Exception e){
			Debug.LogError(e.Message);
			return null;
		}
		finally
		{
			fs.Close();
		}
		return null;
	}

	public static void SaveFileData(string fn, byte[] data)
	{		
		string dir = Path.GetDirectoryName( fn );
		DirectoryInfo dirinfo = new DirectoryInfo(dir);
		if( !dirinfo.Exists )		
		{
			dirinfo.Create();
		}
		FileStream fs = null;
		try{
			fs = new FileStream(fn, FileMode.Create);
			fs.Write(data, 0, data.Length);
		}catch(Exception e){
			Debug.LogError("SaveFileData error!"+e.Message);
		}finally{
			if(fs!=null)
				fs.Close();
		}
	}

	public static Dictionary<string,string> GetDictionaryFromFile (string fn)
	{
		byte[] buffer = GetFileData(fn);
		if( buffer!=null)
		{
			ByteReader br = new ByteReader(buffer);
			return br.ReadDictionary();
		}
		return null;
	}

	public static void SaveDictionary(string fn,Dictionary<string,string> dic)
	{
		StringBuilder sb = new StringBuilder();
		foreach( string key in dic.Keys)
		{			
			string val = dic[key];
			sb.Append(string.Format("{0}={1}\r\n",key,val));
		}
		byte[] buffer = Encoding.UTF8.GetBytes(sb.ToString());
		SaveFileData(fn,buffer);
	}

	public static void DeleteFile(string filePath)
	{
		if(File.Exists(filePath))
			File.Delete(filePath);
	}
	public static void DeleteChildFloder(string floderPath)
	{
		if (!Directory.Exists(floderPath))
		{
			return;
		}

		string[] files = Directory.GetFiles(floderPath);
		foreach (string f in files)
		{
			string file = f;
			file = file.Replace("\\", "/");
			File.SetAttributes(file, System.IO.FileAttributes.Normal);
			File.Delete(file);
		}

		string[] childs = Directory.GetDirectories(floderPath);
		foreach (string child in childs)
		{
			DeleteChildFloder( child );
		}
	}
}
}
