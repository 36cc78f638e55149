/*
 * Pools battle effects, drops and floating labels so they are reused instead of created per hit.
 * Awake queues asset loads; the load callback instantiates a fixed number of each kind and parks
 * them inactive through the matching remove method. Each get method takes the first pooled object,
 * and the remove method is how objects return. The label scripts call remove on a timer.
 * GetInstance returns null until the load callback has finished.
 */
using UnityEngine;
using System.Collections.Generic;



public class PoolMrg : MonoBehaviour {

	public Transform m_BattleObjsParent;

	private PoolMrg(){}
	/// <summary>
	/// Assigned only at the end of loadPoolObjCB, so GetInstance returns null until the pools are
	/// filled.
	/// </summary>
	private static PoolMrg instance;
	public static PoolMrg GetInstance() {
		return instance;
	}



	// Init
	void Awake() {
		// Loading starts here. Nothing is pooled until the asset loader runs the registered
		// callback.
		loadPoolObj ();
	}
	
	// prefabs
	private List<GameObject> monsterBeHitEffs = new List<GameObject>();
	private List<GameObject> playerBeHitEffs = new List<GameObject>();
	private List<GameObject> coinObjs = new List<GameObject>();
	private List<GameObject> skillObjs = new List<GameObject>();
	private List<GameObject> dieEffs = new List<GameObject>();
	private List<GameObject> monsterLb = new List<GameObject>();
	private List<GameObject> playerLb = new List<GameObject>();
	private List<GameObject> critLb = new List<GameObject>();
	private List<GameObject> critPetLb = new List<GameObject>();
	private List<GameObject> petLb = new List<GameObject>();
	/// <summary>
	/// Every UI label opened during loading is kept here so OnDestroy can destroy it, whether it is
	/// pooled or handed out.
	/// </summary>
	private List<GameObject> uiGameObjs = new List<GameObject>();

	/// <summary>
	/// Queues the prefabs and registers loadPoolObjCB, which reads them back by the same paths, so
	/// each path here must match the one used there.
	/// </summary>
	private void loadPoolObj() {
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		assetLoader.LoadAsset("Arts/FX/Prefab/skillmonster01/monster_shouji");
		assetLoader.LoadAsset("Arts/FX/Prefab/skillhuman01/jida");
		assetLoader.LoadAsset("Arts/FX/Prefab/skillmonster01/siwang");
		assetLoader.LoadAsset("Arts/Battle/Drop/dropCoin");
		assetLoader.LoadAsset("Arts/Battle/Drop/dropSkillPoint");
		assetLoader.LoadAsset("UI/Battle/monsterLoseHpLabel");
		assetLoader.LoadAsset("UI/Battle/playerLoseHpLabel");
		assetLoader.LoadAsset("UI/Battle/critLabel");
		assetLoader.LoadAsset("UI/Battle/critPetLabel");
		assetLoader.LoadAsset("UI/Battle/addMagicLabel");
		assetLoader.RegisterCallBack(loadPoolObjCB);
	}
	
	/// <summary>
	/// Fills the pools with fixed counts: 10 monster hit effects, 5 player hit effects, 10 coins,
	/// 10 skill points and 5 death effects, then 10 monster labels and 5 each of player, crit, pet
	/// crit and pet labels.
	/// </summary>
	private void loadPoolObjCB() {
		AssetLoader assetLoader = LevelBattle.getInstance ().m_assetLoader;
		for(int i = 0 ; i < 10; i++) {
			GameObject monsterBeHit = GameObject.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/skillmonster01/monster_shouji")) as GameObject;
			monsterBeHit.transform.parent = this.m_BattleObjsParent;
			// Calling remove is how a fresh object enters its pool: it is deactivated and appended
			// to the list.
			removeMonsterBeHitEff(monsterBeHit);
		}
		
		for(int i = 0 ; i < 5; i++) {
			GameObject playerBeHit = GameObject.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/skillhuman01/jida")) as GameObject;
			playerBeHit.transform.parent = this.m_BattleObjsParent;
			removePlayerBeHitEff(playerBeHit);
		}
		
		for(int i = 0 ; i < 10; i++) {
			GameObject coin = GameObject.Instantiate(assetLoader.GetAsset("Arts/Battle/Drop/dropCoin")) as GameObject;
			coin.transform.parent = this.m_BattleObjsParent;
			removeCoinObj(coin);
		}
		
		for(int i = 0 ; i < 10; i++) {
			GameObject skillObj = GameObject.Instantiate(assetLoader.GetAsset("Arts/Battle/Drop/dropSkillPoint")) as GameObject;
			skillObj.transform.parent = this.m_BattleObjsParent;
			removeSkillObjObj(skillObj);
		}

		for(int i = 0 ; i < 5; i++) {
			GameObject dieEff = GameObject.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/skillmonster01/siwang")) as GameObject;
			dieEff.transform.parent = this.m_BattleObjsParent;
			removeDieEffs(dieEff);
		}

		for(int i = 0; i < 10; i++) {
			// Labels come from UIController.Open callbacks, so each one joins its pool only when
			// its callback runs.
			UIController.getInstance().Open("Battle/monsterLoseHpLabel",(ui)=>{
				uiGameObjs.Add(ui);
				removeMonsterLb(ui);
			});
		}
		
		for(int i = 0; i < 5; i++) {
			UIController.getInstance().Open("Battle/playerLoseHpLabel",(ui)=>{
				uiGameObjs.Add(ui);
				removePlayerLb(ui);
			});
		}
		
		for(int i = 0; i < 5; i++) {
			UIController.getInstance().Open("Battle/critLabel",(ui)=>{
				uiGameObjs.Add(ui);
				removeCritLb(ui);
			});
		}
		
		for(int i = 0; i < 5; i++) {
			UIController.getInstance().Open("Battle/critPetLabel",(ui)=>{
				uiGameObjs.Add(ui);
				removeCritPetLb(ui);
			});
		}
		
		for(int i = 0; i < 5; i++) {
			UIController.getInstance().Open("Battle/petLabel",(ui)=>{
				uiGameObjs.Add(ui);
				removePetLb(ui);
			});
		}
		// Set last, so callers see the instance only after every pool-filling step above has been
		// issued.
		instance = this;
	}
	
	// get and remove pool
	public GameObject getMonsterBeHitEff() {
		if(monsterBeHitEffs.Count > 0) {
			GameObject gameObject = monsterBeHitEffs[0];
			gameObject.SetActive(true);
			monsterBeHitEffs.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	/// <summary>
	/// A null argument is ignored. There is no check against the list, so each object should come
	/// back only once per get, or two later gets would hand out the same object.
	/// </summary>
	public void removeMonsterBeHitEff(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		monsterBeHitEffs.Add(name);
	}

	public GameObject getPlayerBeHitEff() {
		if(playerBeHitEffs.Count > 0) {
			GameObject gameObject = playerBeHitEffs[0];
			gameObject.SetActive(true);
			playerBeHitEffs.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	public void removePlayerBeHitEff(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		playerBeHitEffs.Add(name);
	}
	
	public GameObject getDieEffs() {
		if(dieEffs.Count > 0) {
			GameObject gameObject = dieEffs[0];
			gameObject.SetActive(true);
			dieEffs.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	public void removeDieEffs(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		dieEffs.Add(name);
	}
	
	// drop coin obj
	public GameObject getCoinObj() {
		if(coinObjs.Count > 0) {
			GameObject gameObject = coinObjs[0];
			gameObject.SetActive(true);
			coinObjs.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	public void removeCoinObj(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		coinObjs.Add(name);
	}	

	/// <summary>
	/// Unlike the other getters this does not activate the object, so the caller has to call
	/// SetActive(true) itself.
	/// </summary>
	public GameObject getSkillPointObj() {
		if(skillObjs.Count > 0) {
			GameObject gameObject = skillObjs[0];
			skillObjs.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	public void removeSkillObjObj(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		skillObjs.Add(name);
	} 
	
	// monster Lable
	public GameObject getMonsterLb() {
		if(monsterLb.Count > 0) {
			GameObject gameObject = monsterLb[0];
			gameObject.SetActive(true);
			monsterLb.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	/// <summary>
	/// PoolMonsterLb calls this from its timer once its tweens have had resetTime seconds to play.
	/// </summary>
	public void removeMonsterLb(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		monsterLb.Add(name);
	}
	
	// player lb
	public GameObject getPlayerLb() {
		if(playerLb.Count > 0) {
			GameObject gameObject = playerLb[0];
			gameObject.SetActive(true);
			playerLb.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	public void removePlayerLb(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		playerLb.Add(name);
	}
	
	// crit
	public GameObject getCritLb() {
		if(critLb.Count > 0) {
			GameObject gameObject = critLb[0];
			gameObject.SetActive(true);
			critLb.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	/// <summary>
	/// PoolCritLb returns non-pet crit labels here, and removeCritPetLb below receives the pet
	/// ones.
	/// </summary>
	public void removeCritLb(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		critLb.Add(name);
	}
	public GameObject getCritPetLb() {
		if(critPetLb.Count > 0) {
			GameObject gameObject = critPetLb[0];
			gameObject.SetActive(true);
			critPetLb.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	public void removeCritPetLb(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		critPetLb.Add(name);
	}
	public GameObject getPetLb() {
		if(petLb.Count > 0) {
			GameObject gameObject = petLb[0];
			gameObject.SetActive(true);
			petLb.Remove(gameObject);
			return gameObject;
		}
		return null;
	}
	public void removePetLb(GameObject name) {
		if(name == null) return;
		name.SetActive(false);
		petLb.Add(name);
	}

	/// <summary>
	/// Destroys only the UI labels tracked in uiGameObjs. The pooled effects and drops are parented
	/// under m_BattleObjsParent and are not destroyed here.
	/// </summary>
	void OnDestroy() {
		for (int i = uiGameObjs.Count-1; i >= 0; i--) {
			Destroy(uiGameObjs[i]);
		}
	}
}
