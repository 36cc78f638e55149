/*
 * Blends scale linearly between from and to, optionally making childTable reposition on every
 * step.
 */
using UnityEngine;

public class TweenScaleEx : TweenScale
{
    public UITable childTable;
 

    protected override void OnUpdate(float factor, bool isFinished)
    { 
        value = from * (1f - factor) + to * factor;
        if (updateTable && childTable != null)
        {
            childTable.repositionNow = true;
        }
    } 
}
