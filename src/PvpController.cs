using UnityEngine;

// The arena opponent (the "Pvp" object). Lua calls Init, OnDeath and FixedUpdate through
// PvpControllerWrap and sets m_TitleSp, the name plate that follows it on the UI camera.
public class PvpController : Actor
{
    public GameObject m_TitleSp;

    // Camp B against the hero, with a PvpAI that keeps the level's hero as its target.
    public override void Init()
    {
        m_actorType = ActorType.Pvp;
        m_actorCamp = ActorCamp.Camp_B;
        LevelBattle battle = LevelBattle.getInstance();
        if (battle && battle.m_playerController)
        {
            m_baseAi = new PvpAI(this, battle.m_playerController);
        }
        base.Init();
    }

    // Only the first death counts.
    public override void OnDeath()
    {
        if (m_death)
        {
            return;
        }
        base.OnDeath();
        if (m_TitleSp)
        {
            Destroy(m_TitleSp);
        }
        transSelfAction(ActionType.Dead);
    }

    // After the actor step, the title is placed above the opponent on the UI camera, raised by
    // 0.04 × (4 + (scale - 1) × 2) as PVXActor does for other players.
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        UIController ui = UIController.getInstance();
        if (m_TitleSp == null || Camera.main == null || ui == null)
        {
            return;
        }
        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
        pos = ui.m_camera.GetComponent<Camera>().ScreenToWorldPoint(pos);
        pos.z = 0;
        pos.y += 0.4f * (4 + (transform.localScale.x - 1) * 2) / 10f;
        m_TitleSp.transform.position = pos;
    }
}
