/*
 * Keeps an in-memory, process-wide store that maps string keys to int, float, string, Vector3 and
 * Quaternion values. For absent keys the getters fall back to -1, an empty string or null. Save
 * and SaveSpecailDir write keys containing "save_" to a text file as repeating three-line records
 * of type name, key and value. Restore and RestoreSpecialDir read those records back through a
 * table of parsers keyed by type name. Both tables are filled on the first save or restore that
 * needs them. Save's folder and Restore's file path are built from the stored "account_id" and
 * that account's server entries in Unity's PlayerPrefs.
 */
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyPlayerPrefs
{
	/// <summary>
	/// Pairs a runtime type with the function that turns a value of that type into one line of
	/// text; it is used only to fill the serializer table.
	/// </summary>
	public class Type_Serialize
	{
		public Type type;
		public DelegateSerializer handler;

		public Type_Serialize(Type t, DelegateSerializer hdl)
		{
			type = t;
			handler = hdl;
		}
	}

	/// <summary>
	/// Pairs a type name, as produced by Type.ToString, with its parser; that name matches the
	/// first line of each saved record.
	/// </summary>
	public class Type_Deserialize
	{
		public string type;
		public DelegateDeserializer handler;

		public Type_Deserialize(string str, DelegateDeserializer hdl)
		{
			type = str;
			handler = hdl;
		}
	}

	/// <summary>
	/// Gives a line's position within a three-line record; the readers get it from their line
	/// counter modulo 3.
	/// </summary>
	public enum NUM_TYPE
	{
		NT_TYPE,
		NT_KEY,
		NT_VALUE,
	}

	/// <summary>
	/// Evaluated when the class is first used, so Application.persistentDataPath is read at that
	/// moment.
	/// </summary>
	private static string m_FilePath = Application.persistentDataPath + "/";
	private static string m_FileName = "PlayerPrefs.txt";
	/// <summary>
	/// Values are stored boxed, and the typed getters unbox them with a cast, so reading a key
	/// through a getter of a different type throws InvalidCastException.
	/// </summary>
	private static Dictionary<string, object> m_ObjDict = new Dictionary<string, object>();

	public delegate string DelegateSerializer(object obj);
	private static Dictionary<Type, DelegateSerializer> m_ObjSerializer_Dict = new Dictionary<Type, DelegateSerializer>();

	public delegate object DelegateDeserializer(string str);
	private static Dictionary<string, DelegateDeserializer> m_ObjDeserializer_Dict = new Dictionary<string, DelegateDeserializer>();
	
	private static void FillSerializerDict()
	{
		Type_Serialize[] arrType = {
			new Type_Serialize(typeof(int), Int_Serialize),
			new Type_Serialize(typeof(float), Float_Serialize),
			new Type_Serialize(typeof(string), String_Serialize),
			new Type_Serialize(typeof(Vector3), Vector3_Serialize),
			new Type_Serialize(typeof(Quaternion), Quaternion_Serialize)
		};

		m_ObjSerializer_Dict.Clear();
		foreach (Type_Serialize ts in arrType)
		{
			// Add throws on a duplicate type, and the Clear before this loop prevents that when
			// the table is filled again.
			m_ObjSerializer_Dict.Add(ts.type, ts.handler);
		}
	}

	private static void FillDeserializerDict()
	{
		Type_Deserialize[] arrType = {
			new Type_Deserialize(typeof(int).ToString(), Int_Deserialize),
			new Type_Deserialize(typeof(float).ToString(), Float_Deserialize),
			new Type_Deserialize(typeof(string).ToString(), String_Deserialize),
			new Type_Deserialize(typeof(Vector3).ToString(), Vector3_Deserialize),
			new Type_Deserialize(typeof(Quaternion).ToString(), Quaternion_Deserialize)
		};
		
		m_ObjDeserializer_Dict.Clear();
		foreach (Type_Deserialize td in arrType)
		{
			m_ObjDeserializer_Dict.Add(td.type, td.handler);
		}
	}

	public static void SetInt(string str, int i)
	{
		m_ObjDict[str] = i;
	}

	/// <summary>
	/// Example: a key holding 5 offset by 3 becomes 8. An absent key starts at i itself, not at the
	/// -1 that GetInt reports for it.
	/// </summary>
	public static void OffsetInt(string str, int i)
	{
		if(m_ObjDict.ContainsKey(str))
		{
			int value = (int)(m_ObjDict[str]);
			m_ObjDict[str] = value + i;
		}
		else
		{
			m_ObjDict[str] = i;
		}
	}

	public static void OffsetFloat(string str, float f)
	{
		if(m_ObjDict.ContainsKey(str))
		{
			float value = (float)(m_ObjDict[str]);
			m_ObjDict[str] = value + f;
		}
		else
		{
			m_ObjDict[str] = f;
		}

	}

	/// <summary>
	/// Appends val to the existing string, or stores val alone when the key is absent.
	/// </summary>
	public static void OffsetString(string key, string val)
	{
		if (m_ObjDict.ContainsKey(key))
		{
			string str = (string)(m_ObjDict[key]);
			m_ObjDict[key] = str + val;
		}
		else
		{
			m_ObjDict[key] = val;
		}
	}

	public static int GetInt(string str)
	{
		if(m_ObjDict.ContainsKey(str))
		{
			return (int)m_ObjDict[str];
		}
		else
		{
			// This -1 cannot be told apart from a stored -1; use HasKey when that difference
			// matters.
			return -1;
		}
	}
	
	public static void SetFloat(string str, float f)
	{
		m_ObjDict[str] = f;
	}
	
	public static float GetFloat(string str)
	{
		if(m_ObjDict.ContainsKey(str))
		{
			return (float)m_ObjDict[str];
		}
		else
		{
			return -1;
		}
	}
	
	public static void SetString(string str, string str2)
	{
		m_ObjDict[str] = str2;
	}
	
	public static string GetString(string str)
	{
		if(m_ObjDict.ContainsKey(str))
		{
			return (string)m_ObjDict[str];
		}
		else
		{
			return string.Empty;
		}
	}

	public static void DeleteKey(string key)
	{
		if(m_ObjDict.ContainsKey(key))
		{
			m_ObjDict.Remove(key);
		}
	}

	public static bool HasKey(string key)
	{
		return m_ObjDict.ContainsKey(key);
	}

	public static void SetObject(string str, object obj)
	{
		m_ObjDict[str] = obj;
	}
	
	public static object GetObject(string str)
	{
		if(m_ObjDict.ContainsKey(str))
		{
			return m_ObjDict[str];
		}
		else
		{
			return null;
		}
	}

	public static void Save()
	{
		// Outside the Unity editor Save returns at once and writes nothing.
		if( false == Application.isEditor )
		{
			return;
		}

		Debug.Log( "MyPlayerPrefs::Save()" );

		if(m_ObjSerializer_Dict.Count == 0)
		{
			FillSerializerDict();
		}

		string account_id = GetString("account_id");

		// The folder name is the stored server ip, an underscore, then the port.
		// PlayerPrefs.GetInt returns 0 for a missing port entry, so a missing entry gives a name
		// ending in "_0".
		string serverIP = PlayerPrefs.GetString(account_id + "save_server_ip") + "_" + PlayerPrefs.GetInt(account_id + "save_server_port");
		string dir = m_FilePath + account_id + "/" + serverIP;

		if(false == Directory.Exists(dir))
		{
			Directory.CreateDirectory(dir);
		}

		// This value is copied into the store before writing, and its key contains "save_", so it
		// is written out with the rest.
		SetString("save_server_name", PlayerPrefs.GetString(account_id + "ye_server_name"));

		string finalName = dir + "/" + m_FileName;
		FileInfo fi = new FileInfo(finalName);
		// Deleting the old file first means CreateText writes it from scratch.
		if(fi.Exists)
		{
			fi.Delete();
		}
		StreamWriter sw = fi.CreateText();
		IDictionaryEnumerator etor = m_ObjDict.GetEnumerator();
		while(etor.MoveNext())
		{
			//key也是string，value是object
			string key = etor.Key as string;
			// Only keys containing "save_" anywhere are written: "save_server_name" is written,
			// "account_id" is not.
			if (key.IndexOf("save_") == -1)
			{
				continue;
			}

			object obj = etor.Value;
			Type objType = obj.GetType();
			// A value of any type other than the five registered has no serializer, so the indexer
			// throws KeyNotFoundException and ends the save.
			string val = m_ObjSerializer_Dict[objType](obj);
			// Example record: an int 7 under "save_level" becomes the three lines "System.Int32",
			// "save_level", "7".
			sw.WriteLine(objType.ToString());
			sw.WriteLine(key);
			sw.WriteLine(val);
		}
		sw.Close();
		sw.Dispose();
	}

	public static bool Restore()
	{
		if(m_ObjDeserializer_Dict.Count == 0)
		{
			FillDeserializerDict();
		}

		string account_id = GetString("account_id");

		string serverIP = PlayerPrefs.GetString(account_id + "save_server_ip") + "_" + PlayerPrefs.GetInt(account_id + "save_server_port");
		string dir = m_FilePath + account_id + "/" + serverIP;
		string finalName = dir + "/" + m_FileName;
		FileInfo fi = new FileInfo(finalName);

		//防止取到版本升级前的存储文件.
		if(false == fi.Exists || fi.Length < 1000)
		{
			return false;
		}

		StreamReader sr = fi.OpenText();
		string s;
		int type_value = 0;
		string strType = string.Empty;
		string strKey = string.Empty;
		string strVal = string.Empty;
		while((s = sr.ReadLine()) != null)
		{
			NUM_TYPE type = (NUM_TYPE)(type_value % 3);
			if(type == NUM_TYPE.NT_TYPE)
			{
				strType = s;
			}
			else if(type == NUM_TYPE.NT_KEY)
			{
				strKey = s;
			}
			else if(type == NUM_TYPE.NT_VALUE)
			{
				strVal = s;
				if (false == m_ObjDeserializer_Dict.ContainsKey(strType)) {
					Debug.LogError("Restore() !m_ObjDeserializer_Dict.ContainsKey, type:" + strType);
					continue;
				}
				object val = m_ObjDeserializer_Dict[strType]( strVal );
				// Keys already in memory win, and the file's value for such a key is dropped.
				if (false == m_ObjDict.ContainsKey(strKey)) {
					m_ObjDict.Add(strKey, val);
				}
			}
			type_value++;
		}
		sr.Close();
		sr.Dispose();

		//存储文件随服务器文件存储.
		if(fi.Exists)
		{
			fi.Delete();
		}

		return true;
	}

	/// <summary>
	/// Writes the same record format as Save, but to the caller's full path. It skips the editor
	/// check, does not create directories and does not refresh "save_server_name".
	/// </summary>
	public static void SaveSpecailDir(string finalName)
	{
		if(m_ObjSerializer_Dict.Count == 0)
		{
			FillSerializerDict();
		}

		FileInfo fi = new FileInfo(finalName);
		if(fi.Exists)
		{
			fi.Delete();
		}
		StreamWriter sw = fi.CreateText();
		IDictionaryEnumerator etor = m_ObjDict.GetEnumerator();
		while(etor.MoveNext())
		{
			//key也是string，value是object
			string key = etor.Key as string;
			if (key.IndexOf("save_") == -1)
			{
				continue;
			}

			object obj = etor.Value;
			Type objType = obj.GetType();
			string val = m_ObjSerializer_Dict[objType](obj);
			sw.WriteLine(objType.ToString());
			sw.WriteLine(key);
			sw.WriteLine(val);
		}
		sw.Close();
		sw.Dispose();
	}

	public static bool RestoreSpecialDir(object asset)
	{
		if(m_ObjDeserializer_Dict.Count == 0)
		{
			FillDeserializerDict();
		}

		// 切换保存账号的时候可能有残留,清除.
		CleanSaveKeys();

		// If asset is not a TextAsset, ta is null and reading its bytes throws.
		TextAsset ta = asset as TextAsset;
		MemoryStream ms = new MemoryStream(ta.bytes);
		// This check runs after CleanSaveKeys, so an asset under 1000 bytes still leaves every key
		// containing "save" removed.
		if(ta.bytes.Length < 1000)
		{
			return false;
		}

		StreamReader sr = new StreamReader(ms); 
		string s;
		int type_value = 0;
		string strType = string.Empty;
		string strKey = string.Empty;
		string strVal = string.Empty;
		while((s = sr.ReadLine()) != null)
		{
			NUM_TYPE type = (NUM_TYPE)(type_value % 3);
			if(type == NUM_TYPE.NT_TYPE)
			{
				strType = s;
			}
			else if(type == NUM_TYPE.NT_KEY)
			{
				strKey = s;
			}
			else if(type == NUM_TYPE.NT_VALUE)
			{
				strVal = s;
				if (false == m_ObjDeserializer_Dict.ContainsKey(strType)) {
					Debug.LogError("Restore() !m_ObjDeserializer_Dict.ContainsKey, type:" + strType);
					continue;
				}
				object val = m_ObjDeserializer_Dict[strType]( strVal );
				// CleanSaveKeys ran first, so saved keys are normally absent here and the asset's
				// values fill them in.
				if (false == m_ObjDict.ContainsKey(strKey)) {
					m_ObjDict.Add(strKey, val);
				}
			}
			type_value++;
		}
		sr.Close();
		sr.Dispose();
		ms.Close();
		ms.Dispose();
		return true;
	}

	/// <summary>
	/// Matches "save" anywhere in a key, which is broader than the "save_" filter used when
	/// writing; "autosave" would be removed even though it is never written. Keys are collected
	/// first because removing entries while enumerating Keys throws.
	/// </summary>
	public static void CleanSaveKeys()
	{
		List<string> listRemoves = new List<string>();
		foreach (string key in m_ObjDict.Keys)
		{
			if (key.Contains("save"))
			{
				listRemoves.Add(key);
			}
		}
		foreach(string removeKey in listRemoves)
		{
			m_ObjDict.Remove(removeKey);
		}
	}

	private static string Int_Serialize(object val)
	{
		return val.ToString();
	}
	
	private static string Float_Serialize(object val)
	{
		return val.ToString();
	}
	
	private static string String_Serialize(object val)
	{
		return val as string;
	}
	
	private static string Vector3_Serialize(object val)
	{
		Vector3 v3 = (Vector3)val;
		string str = string.Format("{0},{1},{2}", v3.x, v3.y, v3.z);
		return str;
	}
	
	// 四位数.
	private static string Quaternion_Serialize(object val)
	{
		Quaternion quat = (Quaternion)val;
		string str = string.Format("{0},{1},{2},{3}", quat.x, quat.y, quat.z, quat.w);
		return str;
	}
	
	/// <summary>
	/// On a parse failure this logs and returns 0, because TryParse sets its out value to 0 when it
	/// fails; the initial -1 is never returned.
	/// </summary>
	private static object Int_Deserialize(string str)
	{
		int i = -1;
		bool succ = int.TryParse(str, out i);
		if(false == succ)
		{
			Debug.LogError("error: Int_Deserialize() fail! str:" + str);
		}
		return i;
	}
	
	/// <summary>
	/// As with ints, a failed parse logs and returns 0, not the initial -1.
	/// </summary>
	private static object Float_Deserialize(string str)
	{
		float f = -1.0f;
		bool succ = float.TryParse(str, out f);
		if(false == succ)
		{
			Debug.LogError("error: Float_Deserialize() fail! str:" + str);
		}
		return f;
	}
	
	private static object String_Deserialize(string str)
	{
		return str;
	}
	
	/// <summary>
	/// Expects exactly three comma-separated floats, such as "1,2.5,-3". Any other count, or a part
	/// that will not parse, logs and returns null, and the readers then store that null under the
	/// key.
	/// </summary>
	private static object Vector3_Deserialize(string str)
	{
		string[] arr = str.Split(new Char[]{','});
		if(arr.Length != 3)
		{
			Debug.LogError("error: Vector3_Deserialize() fail 1 ! str:" + str);
			return null;
		}
		float v3_x = 0.0f;
		float v3_y = 0.0f;
		float v3_z = 0.0f;
		bool succ = float.TryParse(arr[0], out v3_x) && float.TryParse(arr[1], out v3_y) && float.TryParse(arr[2], out v3_z);
		if(false == succ)
		{
			Debug.LogError("error: Vector3_Deserialize() fail 2 ! str:" + str);
			return null;
		}
		return new Vector3(v3_x, v3_y, v3_z);
	}
	
	/// <summary>
	/// Expects four floats in the x,y,z,w order that Quaternion_Serialize writes; failures log and
	/// return null.
	/// </summary>
	private static object Quaternion_Deserialize(string str)
	{
		string[] arr = str.Split(new Char[]{','});
		if(arr.Length != 4)
		{
			Debug.LogError("error: Quaternion_Deserialize() fail 1 ! str:" + str);
			return null;
		}
		float q_x = 0.0f;
		float q_y = 0.0f;
		float q_z = 0.0f;
		float q_w = 0.0f;
		bool succ = float.TryParse(arr[0], out q_x) && float.TryParse(arr[1], out q_y) && float.TryParse(arr[2], out q_z) && float.TryParse(arr[3], out q_w);
		if(false == succ)
		{
			Debug.LogError("error: Quaternion_Deserialize() fail 2 ! str:" + str);
			return null;
		}
		return new Quaternion(q_x, q_y, q_z, q_w);
	}
	
	private static Type String2Type(string str)
	{
		if(str == typeof(int).ToString())
		{
			return typeof(int);
		}
		else if(str == typeof(float).ToString())
		{
			return typeof(float);
		}
		else if(str == typeof(string).ToString())
		{
			return typeof(string);
		}
		else if(str == typeof( Vector3 ).ToString())
		{
			return typeof( Vector3 );
		}
		else if(str == typeof( Quaternion ).ToString())
		{
			return typeof( Quaternion );
		}
		
		Debug.LogError("String2Type() error, can not parse type:" + str);
		return typeof(int);
	}

	public static int[] TestArray()
	{
		int[] array = {1, 3, 5, 9};
		return array;
	}
}
