/*
 * Computes MD5 hex digests of strings and files, and writes list files that give each file's
 * relative path, size and digest. The full list also gets a digest file saved beside it. Folder
 * walks go through FileUtil.DoFileOperate, which calls the callback once per file.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using raldelia;

public class MD5Util
{
	private static float progress = 0;

	/// <summary>
	/// Hashes the UTF-8 bytes and builds lowercase hex, padding each byte to two digits, so 0x0A
	/// becomes "0a".
	/// </summary>
	public static string md5String(string source)
	{
		MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

		byte[] buffer = Encoding.UTF8.GetBytes(source);
		byte[] hash = md5Hasher.ComputeHash(buffer, 0, buffer.Length);
		md5Hasher.Clear();

		string ret = String.Empty;
		for (int i = 0; i < hash.Length; ++i)
		{
			string str = Convert.ToString(hash[i], 16);
			str = str.PadLeft(2, '0');
			ret += str;
		}
		ret = ret.PadLeft(32, '0');

		return ret;
	}

	/// <summary>
	/// Logs the error and returns an empty string for a missing or unreadable file, so callers must
	/// treat empty as failure. FileShare.ReadWrite lets it read a file that other handles have open
	/// for writing.
	/// </summary>
	public static string md5file(string file)
	{
		try
		{
			FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] retVal = md5.ComputeHash(fs);
			fs.Close();

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < retVal.Length; i++)
			{
				sb.Append(retVal[i].ToString("x2"));
			}

			return sb.ToString();
		}
		catch (Exception ex)
		{
			GameLogger.LogError("md5file() fail, error:" + ex.Message);
			return string.Empty;
		}
	}
    /// <summary>
    /// Each line reads relative/path=size,md5 with forward slashes, for example "ui/main.ab=2048,"
    /// followed by 32 hex digits. The writer is closed before the list is hashed into Md5FileName,
    /// so the digest covers the complete content.
    /// </summary>
    public static void createFileList(string path)
    {
		string luaFileName = path + "/" + GlobalDefine.FileListName;
		path += "/";
		// Deletes the old list first because FileMode.CreateNew fails when the file exists.
		if (File.Exists(luaFileName))
		{
			File.Delete(luaFileName);
		}
		FileStream fs_CS = new FileStream(luaFileName, FileMode.CreateNew);
		StreamWriter sw = new StreamWriter(fs_CS);

		FileUtil.DoFileOperate((fn) =>
		{
			// Skips the list itself, which lies inside the folder being walked.
			if (fn.EndsWith("files.txt"))
			{
				return;
			}
			if (fn.EndsWith(".meta") || fn.EndsWith(".DS_Store") || fn.EndsWith(".bak") || fn.EndsWith(".apk"))
			{//.ab不能忽略，解压实现了DDL补丁大小可以控制，然后覆盖到缓存能提高加载速度
				return;
			}

			FileInfo fileinfo = new FileInfo(fn);
			string md5 = md5file(fn);
			string filePath = fn.Replace(path, string.Empty);
			filePath = filePath.Replace("\\", "/");
			sw.WriteLine(filePath + "=" + fileinfo.Length + "," + md5);
			ProcessInfo(filePath);
		}, path, "*", true);

		sw.Close();
		fs_CS.Close();

		FileUtil.SaveTextFile(path+ GlobalDefine.Md5FileName, md5file(luaFileName));
    }

	/// <summary>
	/// Writes the same line format, but only for *.lua files under path/lua, with paths relative to
	/// path, such as "lua/main.lua". No digest file is written.
	/// </summary>
	public static void CreateLuaFilelist(string path)
	{
		string lifelFileName = path +"/"+ GlobalDefine.FileListName;
		if (File.Exists(lifelFileName))
		{
			File.Delete(lifelFileName);
		}
		FileStream fs_CS = new FileStream(lifelFileName, FileMode.CreateNew);
		StreamWriter sw = new StreamWriter(fs_CS);
		
		FileUtil.DoFileOperate((fn) =>
		                       {
			FileInfo fileinfo = new FileInfo(fn);
			string md5 = md5file(fn);
			string filePath = fn.Replace("\\", "/");
			filePath = filePath.Replace(path+"/", string.Empty);
			sw.WriteLine(filePath + "=" + fileinfo.Length + "," + md5);
			ProcessInfo(filePath);
		}, path+"/lua", "*.lua", true);
		
		sw.Close();
		fs_CS.Close();
	}

	/// <summary>
	/// Adds 0.1 for each file and wraps to 0 once past 1.
	/// </summary>
	public static void ProcessInfo(string info){
		progress += 0.1f;
		if(progress > 1){
			progress = 0;
		}
	}
}
