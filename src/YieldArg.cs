/*
 * Holds a loaded Unity object and its asset bundle, both null until set.
 */
using UnityEngine;

public class YieldArg {
	public Object m_Obj = null;
	public AssetBundle m_AB = null;
}
