// Plain stand-in for Unity's audio (engine not present): nothing is heard; a clip is a named asset and PlayOneShot does nothing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
