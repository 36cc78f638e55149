/*
 * Turns a buffed actor into a sheep model for the buff's lifetime, on top of the base buff
 * behavior. doStart loads the Pet_05 prefab asynchronously; the load callback moves the prefab's
 * children onto the actor, hidden, stores both animators' avatar and controller, and schedules
 * toSheep through TimerManager. toSheep hides the actor's own children, shows the moved ones and
 * swaps the Animator, and doEnd calls toNormal, which reverses this. The load callback and toSheep
 * both check the _ended flag, so an end that arrives before either of them stops the swap.
 */
using System.Collections.Generic;
using UnityEngine;
using BRABEDEX;

public class PVXBuff2Sheep :PVXBuff
{
    /// <summary>
    /// Captured from the actor's Animator in the load callback; it stays null if the load never
    /// completed, and toNormal then skips restoring.
    /// </summary>
    Avatar _monAvatar;
    RuntimeAnimatorController _monAC;
    Avatar _petAvatar;
    RuntimeAnimatorController _petAC;
    /// <summary>
    /// Children taken from the sheep prefab and reparented under the actor; toNormal destroys them.
    /// </summary>
    List<Transform> _petChild = new List<Transform>();
    /// <summary>
    /// The emptied prefab instance, kept inactive under the actor's parent so its Animator settings
    /// can be read; destroyed by toNormal.
    /// </summary>
    GameObject _sheepModel;
    bool _ended;
    public PVXBuff2Sheep() :base()
    {

    }
    public override void doStart(PVXActor actor, int buffId, float curTime)
    {
        base.doStart(actor, buffId, curTime);
        // Cleared so an earlier doEnd on this object does not block the new load and swap.
        _ended = false;
        loadSheepModel();
    }
    public override void doUpdate(float dt)
    {
        base.doUpdate(dt);
    }

    public override void doEnd()
    {
        base.doEnd();

        // Set before toNormal so a load callback or timer that fires afterwards does nothing.
        _ended = true;
        toNormal();
    }

    void loadSheepModel()
    {
        AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
        loader.LoadAssetSub("Arts/Charactor/Pet/Pet_05", (assetName, obj) =>
        {
            if (_ended)
            {
                return;
            }
            _sheepModel = GameObject.Instantiate(obj) as GameObject;
            _sheepModel.transform.parent = m_master.transform.parent;
            _sheepModel.SetActive(false);

            // Counts down because each reparented child leaves _sheepModel and shifts the indices
            // of those after it; counting up would skip children.
            for (int i = _sheepModel.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = _sheepModel.transform.GetChild(i);

                Quaternion rotation = child.localRotation;
                child.parent = m_master.transform;
                child.transform.localPosition = Vector3.zero;
                // Position is reset to the actor's origin but the prefab's local rotation is kept.
                child.localRotation = rotation;
                child.gameObject.SetActive(false);
                
                _petChild.Add(child);
            }

            Animator anim = m_master.GetComponent<Animator>();
            _monAvatar = anim.avatar;
            _monAC = anim.runtimeAnimatorController;
            Animator petAnim = _sheepModel.GetComponent<Animator>();
            _petAvatar = petAnim.avatar;
            _petAC = petAnim.runtimeAnimatorController;

            // The switch is deferred through the timer. toSheep does nothing if the actor has died
            // or the buff has ended by then.
            TimerManager.self.AddOneTimer(1, (object[] param)=>
            {
                toSheep();
            }, new object[0]);
        });
    }
    
    void toSheep()
    {
        if (m_master.m_death || _ended)
        {
            return;
        }
        
        // Children whose names contain "Show" or "Pet_16@attack_01" stay visible. The moved sheep
        // children are hidden here as well and are then enabled by the next loop.
        for (int i = m_master.transform.childCount-1; i >= 0; i--)
        {
            Transform child = m_master.transform.GetChild(i);
            if (child.name.Contains("Show") || child.name.Contains("Pet_16@attack_01"))
            {
            }
            else
            {
                child.gameObject.SetActive(false);
            }
            
        }
        foreach (Transform t in _petChild)
        {
            t.gameObject.SetActive(true);
        }

        Animator anim = m_master.GetComponent<Animator>();
        anim.avatar = _petAvatar;
        anim.runtimeAnimatorController = _petAC;
        anim.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

        m_master.transSelfAction(PVXActionType.Idle, new object[0]);
    }

    void toNormal()
    {
        // Every child of the actor is enabled, including the sheep children, which are then
        // destroyed below.
        for (int i = m_master.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = m_master.transform.GetChild(i);
            child.gameObject.SetActive(true);
        }

        for (int i = _petChild.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(_petChild[i].gameObject);
        }
        _petChild.Clear();

        if (_sheepModel)
        {
            GameObject.Destroy(_sheepModel);
            _sheepModel = null;
        }

        Animator anim = m_master.GetComponent<Animator>();
        // Restores the Animator only if the load callback captured the originals; when doEnd came
        // before the load finished, the Animator was never swapped.
        if (_monAC != null)
        {
            anim.avatar = _monAvatar;
            anim.runtimeAnimatorController = _monAC;
        }
        anim.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

        m_master.transSelfAction(PVXActionType.Idle, new object[0]);
    }
}
