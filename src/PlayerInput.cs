using UnityEngine;
using LuaFramework;

// Dungeon input for the hero (PVXInput is the PvP counterpart): taps, the joystick and the
// attack button become Move, MoveJoy, Pursuit and Attack requests. It sits on the LevelBattle
// object, which hands it the hero through SetPlayerController.
public class PlayerInput : MonoBehaviour
{
    public static PlayerInput _instance;
    // Seconds between repeated tap-moves while the screen is held (UISimpleClickDragJump).
    public float inputMoveInterval = 0.2f;
    public PlayerController m_playerController;

    private LayerMask m_layerMask;

    void Awake()
    {
        _instance = this;
        m_layerMask = 1 << LayerMask.NameToLayer("walkable") | 1 << LayerMask.NameToLayer("Monster")
            | 1 << LayerMask.NameToLayer("Entity");
    }

    void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0) && !UICamera.isOverUI)
        {
            DoLateUpdate(false);
        }
    }

    public void SetPlayerController(PlayerController pc)
    {
        m_playerController = pc;
    }

    // Input counts only while there is a living hero that is not being sent back to town and the
    // battle is not paused.
    public bool GetEnableState()
    {
        LevelBattle battle = LevelBattle.getInstance();
        return enabled && m_playerController && !m_playerController.m_death && !m_playerController.m_bBackCitying
            && !(battle && battle.getIsPause());
    }

    // Drops the queue of attackers the hero would fight back in turn.
    public void ClearAtkOrderList()
    {
        if (m_playerController)
        {
            m_playerController.m_BeAtks.Clear();
        }
    }

    // One tap or press at the mouse position. Ground moves the hero (tap only); an enemy or an
    // entity becomes the target and is chased. Returns true when an actor or entity was hit.
    public bool DoLateUpdate(bool isShowEffect)
    {
        RaycastHit hit;
        if (!GetEnableState() || Camera.main == null
            || !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, m_layerMask))
        {
            return false;
        }
        GameObject go = hit.collider.gameObject;
        Actor actor = go.GetComponent<Actor>();
        if (go.GetComponent<EntityController>() || (actor && !actor.m_death && actor.m_actorType != ActorType.Pet
            && actor.m_actorCamp != m_playerController.m_actorCamp))
        {
            doAttackTarget(go);
            return true;
        }
        if (!isShowEffect)
        {
            DoMove(hit.point, true);
        }
        return actor != null;
    }

    // isShowEffect true is a tap: Move to the point and drop the target. false is the joystick:
    // MoveJoy toward the point, or, during a non-normal skill, the skill's move destination.
    public void DoMove(Vector3 point, bool isShowEffect)
    {
        PlayerController player = m_playerController;
        if (player == null)
        {
            return;
        }
        ActionAttack attack = player.m_curAction as ActionAttack;
        if (isShowEffect)
        {
            player.SetTarget(null);
            player.transSelfAction(ActionType.Move, point.x, point.y, point.z);
        }
        else if (attack != null && !attack.m_bNormalSkill)
        {
            attack.setDestination(point);
        }
        else
        {
            player.transSelfAction(ActionType.MoveJoy, point.x, point.y, point.z);
        }
    }

    // Releasing the joystick ends a joystick move; any other action goes on.
    public void onDragEnd()
    {
        if (m_playerController && m_playerController.getCurStatusType() == ActionType.MoveJoy)
        {
            m_playerController.transSelfAction(ActionType.Idle);
        }
    }

    // Attack button: the nearest living enemy (not a pet or trap) within Lua's
    // Battle.getPlayerAtkNearMonsterRange (0 without Lua) becomes the target; the last found wins a tie.
    public void DoAttackNearlyTarget()
    {
        LevelBattle battle = LevelBattle.getInstance();
        if (!GetEnableState() || battle == null)
        {
            return;
        }
        object[] ret = Util.CallMethod("Battle", "getPlayerAtkNearMonsterRange");
        float distance = ret != null && ret.Length > 0 && ret[0] != null ? float.Parse(ret[0].ToString()) : 0;
        Vector3 pos = m_playerController.transform.position;
        GameObject attackTarget = null;
        foreach (Actor actor in battle.getMonsterList())
        {
            if (actor == null || actor.m_death || !actor.gameObject.activeSelf || actor.m_actorType == ActorType.Pet
                || actor.m_actorType == ActorType.Trap || actor.m_actorCamp == m_playerController.m_actorCamp)
            {
                continue;
            }
            float d = Vector3.Distance(pos, actor.transform.position);
            if (d <= distance)
            {
                distance = d;
                attackTarget = actor.gameObject;
            }
        }
        if (attackTarget)
        {
            doAttackTarget(attackTarget);
        }
    }

    // During an attack the target only becomes the move destination; otherwise it is chased.
    void doAttackTarget(GameObject target)
    {
        PlayerController player = m_playerController;
        player.SetTarget(target);
        ActionAttack attack = player.m_curAction as ActionAttack;
        if (attack != null)
        {
            attack.setDestination(target.transform.position);
        }
        else
        {
            player.transSelfAction(ActionType.Pursuit, target);
        }
    }
}
