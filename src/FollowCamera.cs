using UnityEngine;

// Keeps the camera at _offSet from the hero (the PvP master actor in a PvP battle). m_shake is
// the camera's CameraShake, taken from the same object when not set, for Lua to shake it.
public class FollowCamera : MonoBehaviour
{
    public Vector3 _offSet;
    public CameraShake m_shake;

    void Awake()
    {
        if (m_shake == null)
        {
            m_shake = GetComponent<CameraShake>();
        }
    }

    void LateUpdate()
    {
        LevelBattle battle = LevelBattle.getInstance();
        if (battle == null)
        {
            return;
        }
        Component target = battle.PVX_BATTLE ? (Component)battle.m_pvxMasterActor : battle.m_playerController;
        if (target)
        {
            transform.position = target.transform.position + _offSet;
        }
    }
}
