/*
 * Pairs a Unity object with a reference count that starts at 1.
 */
using UnityEngine;

/// <summary>
/// 标识有几个引用
/// </summary>
public class ObjRefCount
{
	public Object obj;
	public int refCount;

	public ObjRefCount (Object _obj)
	{
		obj = _obj;
		refCount = 1;
	}
}
