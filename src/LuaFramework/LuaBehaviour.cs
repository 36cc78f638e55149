using UnityEngine;

namespace LuaFramework
{
    // Base of the Lua-side map components; mapID is the map whose table row they read.
    public class LuaBehaviour : MonoBehaviour
    {
        public int mapID;
    }
}
