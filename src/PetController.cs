/*
 * Runs a pet actor. setParam stores speed, follow distance and lifetime, where -1 means the pet
 * stays forever, then starts the birth effect. createAi picks a guide, PvP or normal AI and copies
 * the owner's attributes onto the pet. FixedUpdate counts the lifetime down, drives skills, action
 * and AI, and keeps the speech bubble from showSpeak following the pet on screen for about 2 s.
 */
using UnityEngine;
using System.Collections.Generic;
using Debugger;
using BehaviorTree;

public class PetController : Actor
{
    BaseAI m_ai;            //宠物ai
    public string _birthEff;
    GameObject _birthEffObj;
    public float _birthEffScale = 1.0f;
    public float m_moveSpeed;
    public float m_disForPlayer = 1f;
    float _duration = -1f;
    bool _bForever = true;
    public float m_birthEffTime;

    float _showSpeakTime;
    public float m_performInterval = 10f;
    List<string> m_performDes = new List<string>();
    Transform _petSpeak;
    public bool m_bInSummon;

    public override void Init()
    {
        base.Init();
        m_actorType = ActorType.Pet;
    }

    public void setParam(float speed, float dis, float duration)
    {
        m_moveSpeed = speed;
        setAttrValue("speed", speed);
        m_disForPlayer = dis;
        _duration = duration;
        // Any duration other than exactly -1, including 0, makes the pet temporary, and
        // FixedUpdate calls OnDeath once the countdown reaches 0.
        if (_duration != -1f)
        {
            _bForever = false;
        }
        onBirth();
    }

    //宠物会说的话
    public void addPerformDes(string des)
    {
        m_performDes.Add(des);
    }

    public void createAi(Actor player)
    {
        UIEntitySelectCtrl activeGuide = GetComponent<UIEntitySelectCtrl>();
        if (activeGuide != null)
        {
            m_ai = new GuidePetAI(this, player);
        }
        else if (player is PvpController)
        {
            m_ai = new PvpPetAI(this, player);
        }
        else
        {
            m_ai = new PetAI(this, player);
        }
        // Only permanent pets are registered on the owner through SetPet.
        if (this._bForever)
        {
            player.SetPet(this);
        }
        // Each owner attribute overwrites the pet's value with the same key, and keys only the pet
        // has are kept.
        foreach (KeyValuePair<string, string> attr in player.m_attr)
        {
            this.m_attr[attr.Key] = attr.Value;
        }
    }

    public void createAi4Guide(Actor player, GameObject target)
    {
        m_ai = new GuidePetAI(this, player);
        this.m_target = target;
        player.SetPet(this);
        foreach (KeyValuePair<string, string> attr in player.m_attr)
        {
            this.m_attr[attr.Key] = attr.Value;
        }
    }

    void onBirth()
    {
        AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
        string path = "skillmonster01/" + _birthEff;
        assetLoader.LoadAssetSub("Arts/FX/Prefab/" + path, delegate(string assetName, Object obj)
        {
            this._birthEffObj = Instantiate(obj) as GameObject;
            this._birthEffObj.transform.position = transform.position;
            this._birthEffObj.transform.rotation = transform.rotation;
            this._birthEffObj.transform.localScale = Vector3.one * _birthEffScale;

            float time = this.m_birthEffTime;
            // Both timers start when the effect finishes loading. For example, an m_birthEffTime
            // of 2 shows the pet after 0.6 s and removes the effect after 1 s.
            Invoke("showPet", time * 0.3f);
            Invoke("destoryBirthEffect", time * 0.5f);
        });
    }

    void destoryBirthEffect()
    {
        if (this._birthEffObj)
        {
            Destroy(this._birthEffObj);
        }
    }

    void showPet()
    {
        this.gameObject.SetActive(true);
    }

    public override void OnDeath()
    {
        base.OnDeath();
        transSelfAction(ActionType.Dead);
    }

    /// <summary>
    /// The bubble is parented to the UI camera rather than to the pet, so without this it would
    /// outlive the pet.
    /// </summary>
    private void OnDestroy()
    {
        if (_petSpeak)
        {
            Destroy(_petSpeak.gameObject);
            _petSpeak = null;
        }
    }

    public override void FixedUpdate()
    {
        if (m_bInSummon)
        {
            return;
        }
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so these timers
        // advance once per physics step.
        _showSpeakTime += Time.deltaTime;

        if (!this._bForever)
        {
            _duration -= Time.deltaTime;
            if (_duration <= 0f)
            {
                OnDeath();
                return;
            }
        }

        UpdateSkill();

        if (m_curAction != null)
        {
            m_curAction.doUpdate(Time.deltaTime);
        }
        if (m_ai != null)
        {
            m_ai.doUpdate(Time.deltaTime);
        }

        // The 2 s timer runs all the time and is reset by showSpeak, so a bubble lasts up to 2 s
        // after it was requested.
        if (_showSpeakTime >= 2f)
        {
            _showSpeakTime = 0;
            if (_petSpeak)
            {
                Destroy(_petSpeak.gameObject);
                _petSpeak = null;
            }
        }
        if (_petSpeak)
        {
            _petSpeak.localPosition = getPetPosInUI();
        }
    }

    /// <summary>
    /// Converts the pet's screen position to coordinates centred on the screen, then lifts it by
    /// the local height of child "Point003" times 60, plus 60. For example, on a 1920x1080 screen,
    /// a pet at screen (960, 540) with Point003 at y 1 gives (0, 120).
    /// </summary>
    Vector3 getPetPosInUI()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(this.transform.position);
        screenPos.x = screenPos.x - Screen.width / 2;
        screenPos.y = screenPos.y - Screen.height / 2 + (transform.FindChild("Point003").localPosition).y * 60 + 60;
        return screenPos;
    }

    public void showSpeak()
    {
        if (_petSpeak)
        {
            return;
        }
        _showSpeakTime = 0;

        int minvalue = 0;
        // Random.Range with ints excludes the upper bound and returns 0 for an empty list, which
        // the next check then turns away.
        int rd = Random.Range(minvalue, m_performDes.Count);

        if (m_performDes.Count > rd)
        {
            string des = m_performDes[rd];

            AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
            assetLoader.LoadAssetSub("UI/Battle/PetSpeak", delegate(string assetName, Object obj)
            {
                _petSpeak = (Instantiate(obj) as GameObject).transform;
                _petSpeak.parent = UIController.getInstance().m_camera.transform;
                _petSpeak.localScale = Vector3.one;

                _petSpeak.FindChild("Label").GetComponent<UILabel>().text = des;
                _petSpeak.localPosition = getPetPosInUI();
            });
        }
    }
}
