/*
 * Ensures the GameObject carrying this component also has an ObstructTransparent component, adding
 * one at Start when it lacks one.
 */
using UnityEngine;

public class LuaActor : MonoBehaviour
{
    public LuaActor()
    {
    }

    void Start()
    {
        ObstructTransparent ot = GetComponent<ObstructTransparent>();
        if (ot == null)
        {
            this.gameObject.AddComponent<ObstructTransparent>();
        }
    }

    void FootStepCallBack1()
    {
        
    }

    void FootStepCallBack2()
    {
        
    }
}
