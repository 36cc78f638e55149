// Plain stand-in for Unity Standard Assets' GlobalFog image effect as the game uses it: the fog colour is kept, nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class GlobalFog : MonoBehaviour
    {
        public Color fogColor;
    }
}
