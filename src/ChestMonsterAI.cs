/*
 * Runs a short-lived monster that wanders while alive and can be removed on demand. Each update,
 * after the actor's first activation and while it is idle, it requests a move to a nearby walkable
 * point. disappear hides the actor and drops it as the player's target, then loads an effect and
 * spawns it at the actor's spot. Finally it reports the death and destroys the actor two seconds
 * later.
 */
using UnityEngine;
public class ChestMonsterAI : BaseAI
{
    private Actor m_master;
	private bool m_bDisappear;
	
    public ChestMonsterAI(Actor actor) : base(actor)
    {
        m_master = actor;
    }
	
    public override void doUpdate(float tk)
    {
        // Survive time only starts draining after the first activation; at zero or below, the
        // update returns before any new move is queued.
        if (!m_master.m_bFirstActive) return;
		
		m_master.m_surviveTime -= tk;
		if (m_master.m_surviveTime <= 0)
		{
			return;
		}
		
        if(m_master.getCurStatusType() != ActionType.Idle)
            return;
        randomMove();
    }
	
	Vector3 getRandomPos()
	{
		Vector3 pos = m_master.transform.position;		
		
		// The integer overload of Random.Range excludes its upper bound, so each offset is -2, -1,
		// 0 or 1. If all 60 tries are unwalkable, the unchanged position is returned and the move
		// targets where the actor already stands.
		for(int i=0; i<60; ++i)
        {
			float x = pos.x + Random.Range(-2, 2);
			float z = pos.z + Random.Range(-2, 2);
            Vector3 testPos = new Vector3(x, pos.y, z);
            if(LevelBattle.getInstance().canMove(testPos))
            {
				pos = testPos;
                break;
            }
        }

		return pos;
	}
	
	void randomMove()
	{
		Vector3 testPos = getRandomPos();
		m_master.transSelfAction(ActionType.Move, new object[]{testPos.x, testPos.y, testPos.z});
	}
	
	public void disappear()
	{
		onDisappear();
		onDelete();
	}
	
	void onDisappear()
	{
		if (m_master.m_bloodPrefab)
		    m_master.m_bloodPrefab.SetActive(false);
		m_master.gameObject.SetActive(false);
		
		PlayerController pc = LevelBattle.getInstance().m_playerController;
		if(pc && pc.m_target && pc.m_target.Equals(m_master.gameObject))
		{
			pc.SetTarget(null);
		}

		m_bDisappear = true;
		AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
		string path = "Arts/FX/Prefab/skillmonster01/skillmonster_chuchang_01";
		loader.LoadAssetSub(path, showBeHitEffectCallBack);
	}
	
	private void showBeHitEffectCallBack(string assetName , UnityEngine.Object obj)
	{
		GameObject chuchang = Object.Instantiate(obj) as GameObject;
		chuchang.transform.rotation = m_master.transform.rotation;
		chuchang.transform.position = m_master.transform.position;
		DelayDestroy l_ds = chuchang.AddComponent<DelayDestroy>();
		l_ds.delayTime = 1.0f;
	}
	
	void onDelete()
	{
		//Event to Notify the Actor death
		m_master.OnMonsterDeath();
		if (m_master.m_bloodPrefab)
		    GameObject.Destroy(m_master.m_bloodPrefab);
		GameObject.Destroy(m_master.gameObject, 2.0f);
	}
}
