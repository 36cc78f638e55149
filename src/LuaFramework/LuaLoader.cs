/*
 * Supplies Lua source bytes by file name, either straight from Resources when
 * GlobalDefine.IsUseResources is set or through an asset position table. That table says whether a
 * script lives in Resources or at an absolute path, and the bytes are decrypted in both of those
 * cases. Failures on that path are logged and yield null.
 */
using System;
using System.IO;
using UnityEngine;

using LuaInterface;

namespace LuaFramework {
    public class LuaLoader : LuaFileUtils {
        /// <summary>
        /// Assigns itself to the inherited instance field, so constructing a loader makes it the
        /// current one.
        /// </summary>
        public LuaLoader() {
            instance = this;
        }

        public override byte[] ReadFile(string fileName) {

            if (GlobalDefine.IsUseResources)
            {
                // For example "Main" becomes "Lua/Main.lua"; names already ending in .lua are kept
                // as they are.
                string ass_path = "Lua/" + fileName;
                if (!ass_path.EndsWith(".lua"))
                    ass_path += ".lua";

                TextAsset tAss = Resources.Load(ass_path) as TextAsset;
                return tAss.bytes;
            }
           return __RealGetLuaByte(fileName);
        }



        byte[] __RealGetLuaByteNoAssetPosition(string fileName)
        {
            GameLogger.LogError("[LuaLoader] __RealGetLuaByteNoAssetPosition() error, can not find file:" + fileName);


            return null;
        }
        byte[] __RealGetLuaByte(string fileName)
        {

            string ass_path = "lua/" + fileName;
            if (ass_path.EndsWith(".lua") == false)
                ass_path += ".lua";
            // Lower-cased for the lookup, so "Main" becomes "lua/main.lua".
            ass_path = ass_path.ToLower();

            AssetPosition.AssetState ass = Singleton<AssetPosition>.Instance.GetAssetState(ass_path);
            if (null == ass)
            {
                GameLogger.LogError("[LuaLoader] __RealGetLuaByte() error, can not find file:" + fileName);
                return null;
            }

            if (ass.ApPos == ASSET_POSITION.AP_RESOURCES)
            {
                TextAsset tAss = Resources.Load<TextAsset>(ass.AssetPath);

                if(null == tAss)
                {
                    GameLogger.LogError("[LuaLoader] __RealGetLuaByte() error 2, load fail, name:"+fileName);

                    return null;
                }

                {
                    EncryptLua.YieldArgs yArgs = new EncryptLua.YieldArgs(tAss.bytes);
                    // StartCoroutine runs _RealDecrypt up to its first yield before returning, so
                    // the method returns whatever that part of the coroutine left in yArgs.bytes.
                    GameApp.self.StartCoroutine(EncryptLua._RealDecrypt(yArgs));
                    return yArgs.bytes;

                }

            }
            else if(ass.ApPos == ASSET_POSITION.AP_ABSOLUTE_PATH)
            {
                // Absolute paths are checked for existence before Decrypt reads them; a missing
                // file logs error 3 and falls through to return null.
                if (File.Exists(ass.AssetPath))
                {
                    return EncryptLua.Decrypt(ass.AssetPath);
                }
                else
                {
                    GameLogger.LogError("[LuaLoader] __RealGetLuaByte() error 3, can not find lua, name:"+fileName);
                }
            }
            else
            {
                GameLogger.LogError("[LuaLoader] __RealGetLuaByte() error 4, can not find lua, name:" + fileName);
            }
            return null;

        }


    }
}
