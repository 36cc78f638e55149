/*
 * Reads a Lua file and, if its first four bytes carry the marker, unscrambles it in place with a
 * chained byte pass. Decrypt runs the pass through GameApp.self's coroutine runner and returns the
 * same array. Data under 50 bytes or without the marker comes back untouched, and a missing file
 * yields null.
 */
using UnityEngine;
using System.Collections;

public class EncryptLua
{
    // 解密lua
    public static byte[] Decrypt(string fullName)
    {
        if (!System.IO.File.Exists(fullName))
        {
            GameLogger.LogError("EncryptLua::Decrypt() error: not exists file:" + fullName);
            return null;
        }

        byte[] data = System.IO.File.ReadAllBytes(fullName);
        YieldArgs arg = new YieldArgs(data);
        // Unity runs a coroutine up to its first yield inside StartCoroutine, and the whole loop
        // comes before that yield, so arg.bytes is already transformed when it is returned here.
        GameApp.self.StartCoroutine(_RealDecrypt(arg));
        return arg.bytes;
    }

    public class YieldArgs
    {
        public byte[] bytes;
        public bool is_encrypted;

        public YieldArgs(byte[] _data)
        {
            bytes = _data;
            is_encrypted = false;
        }
    }
    
    public static IEnumerator _RealDecrypt(YieldArgs args)
    {
        byte[] bytes = args.bytes;
        if (bytes == null) yield break;
        if (bytes.Length < 50) yield break;
        if (bytes[0] == 0x2d && bytes[1] == 0xAD && bytes[2] == 0x4d && bytes[3] == 0x68) //;最开始的四个固定字节用来标记是否加密
        {
            args.is_encrypted = true;
        }
        else
        {
            args.is_encrypted = false;
            yield break;
        }

        // Byte 0 is left as is, and each later byte is combined with its predecessor after that
        // one was rewritten, so the pass must run front to back.
        for (int i=0; i< bytes.Length-1;)
        {
            bytes[i + 1] = (byte)(bytes[i + 1] + 119 ^ 141);
            bytes[i + 1] = (byte)((bytes[i + 1] ^ bytes[i]) + 58 ^ 147);
            i = i + 1;
        }

        yield return 0;
    }

    public class CoroutineUtil : MonoBehaviour
    {
        static CoroutineUtil _Instance;
        public static CoroutineUtil Instance
        {
            get
            {
                if (_Instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.name = "CoroutineUtil";
                    _Instance = obj.AddComponent<CoroutineUtil>();
                }

                return _Instance;
            }
        }
    }
}
