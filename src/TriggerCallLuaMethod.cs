/*
 * When a collider named player enters, either deactivates this object for func hideSelf or calls
 * the named Lua module function with param.
 */
using UnityEngine;
using LuaFramework;
using BRABEDEX;

public class TriggerCallLuaMethod : MonoBehaviour {

    public string module;
    public string func;
    public string param;

	void OnTriggerEnter(Collider c)
	{
		if(c.name == "player")
		{
			if(func == "hideSelf")
			{
				gameObject.SetActive(false);
			}
			else
            {
				Util.CallMethod(module, func, param);

            }
		}
	}
}
