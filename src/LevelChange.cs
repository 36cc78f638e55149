/*
 * Level exit trigger that stays off until OnLevelChange enables its BoxCollider and spawns an
 * opening effect. Awake reads the value returned by Battle.getConsumeTili through Lua and picks
 * one of two effect prefabs by it. On player entry, a value of 0 plays a sound and calls
 * Battle.doDelivery; any other value opens the showConsumeTiliDialog dialog with it. A 3 s timer
 * then re-arms the trigger.
 */
using UnityEngine;
using BRABEDEX;

public class LevelChange : MonoBehaviour 
{
    public GameObject m_OpenEffect;

    private bool        m_IsTriggered;
    private bool        m_bCreateEff = false;
    private int         _ti = 0;
    void Awake()
    {
        m_IsTriggered = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // The first Lua return value is parsed as an int, so a non-integer string makes int.Parse
        // throw.
        _ti = (int.Parse (LuaFramework.Util.CallMethod ("Battle", "getConsumeTili") [0].ToString ()));
        AssetLoader _assetLoader = LevelBattle.getInstance().m_assetLoader;

        if (_ti == 0) {
            // The load completes in a callback, so OnLevelChange needs it to have run before it
            // can instantiate m_OpenEffect.
            _assetLoader.LoadAssetSub ("Arts/FX/Prefab/map/chuansongmen_02_01", (string assetName, UnityEngine.Object obj) => {
                m_OpenEffect = obj as GameObject;
            });
        }else{
            _assetLoader.LoadAssetSub ("Arts/FX/Prefab/map/shuijingta_chuansongmen", (string assetName, UnityEngine.Object obj) => {
                m_OpenEffect = obj as GameObject;
            });
        }
        
    }

    void OnTriggerEnter(Collider collider)
    {
        // Either the "Player" tag or the "Player" layer is enough.
        if (collider.tag == "Player" || collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (!m_IsTriggered)
            {
                m_IsTriggered = true;
                if (_ti == 0) {
                  
                    LuaFramework.Util.CallMethod ("SoundManager", "PlaySound", 14);
                    GameObject p = GameObject.Find ("player");
                   
                    LuaFramework.Util.CallMethod ("Battle", "doDelivery");
                }else{
                    LuaFramework.Util.CallMethod ("Battle", "showConsumeTiliDialog", _ti);
                }
               
                // The callback checks this, so a destroyed component is not touched when the timer
                // fires.
                TimerManager.self.AddOneTimer (3f, (object[] param) => {
                    if (this) {
                        m_IsTriggered = false;
                    }
                });
            }
        }

    }
    void OnTriggerExit(Collider collider)
    {
        
    }

    public void OnLevelChange()
    {
        // Runs once; later calls return without another effect or collider change.
        if (m_bCreateEff) {
            return;
        }
        gameObject.GetComponent<BoxCollider>().enabled = true;

        GameObject G_effect = GameObject.Instantiate(m_OpenEffect) as GameObject;
        G_effect.transform.parent = this.transform;
        G_effect.transform.position = this.transform.position;
        G_effect.transform.rotation = this.transform.rotation;

        m_bCreateEff = true;
    }
    
}
