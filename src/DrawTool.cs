using UnityEngine;

// Debug drawing for the editor's scene view (SkillActionDealDamage draws its hit sector when asked). Only a
// screen would show it, so nothing is drawn here.
public static class DrawTool
{
    public static void DrawSector(Transform parent, Vector3 center, float angle, float radius)
    {
    }
}
