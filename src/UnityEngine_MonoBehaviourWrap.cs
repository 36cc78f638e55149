/// <summary>
/// Binds UnityEngine.MonoBehaviour with no members of its own: it links the base chain of every
/// MonoBehaviour wrap to UnityEngine.Component.
/// </summary>
public class UnityEngine_MonoBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.MonoBehaviour), typeof(UnityEngine.Behaviour));
		L.EndClass();
	}
}
