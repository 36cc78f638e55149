/// <summary>
/// Binds UnityEngine.Behaviour with no members of its own: it links the base chain of every
/// MonoBehaviour wrap to UnityEngine.Component.
/// </summary>
public class UnityEngine_BehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Behaviour), typeof(UnityEngine.Component));
		L.EndClass();
	}
}
