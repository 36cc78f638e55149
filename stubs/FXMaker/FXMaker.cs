// Plain stand-in for the FXMaker effect scripts (Nc*/Ns*) as the game uses them: their timing fields are kept, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
    public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
    {
    }
}

public class NcAttachPrefab : NcEffectBehaviour
{
    public float m_fDelayTime;
    public float m_fPrefabSpeed = 1f;
}

public class NcCurveAnimation : NcEffectBehaviour
{
    public float m_fDelayTime;
    public float m_fDurationTime;
    public List<NcInfoCurve> m_CurveInfoList = new List<NcInfoCurve>();

    [Serializable]
    public class NcInfoCurve
    {
        public enum APPLY_TYPE
        {
            POSITION,
            ROTATION
        }

        public APPLY_TYPE m_ApplyType;
        public float m_fValueScale = 1f;
    }

    // Playing faster shortens the delay and the duration; the callers then scale the moved distance to match.
    public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
    {
        m_fDelayTime /= fSpeedRate;
        m_fDurationTime /= fSpeedRate;
    }

    // Nothing is animated, so there is no play position to rewind.
    public void ResetAnimation()
    {
    }
}

public class NsEffectManager
{
    // No particles are drawn, so there is nothing to replay.
    public static void RunReplayEffect(GameObject root, bool bClearOldParticle)
    {
    }
}
