/*
 * doStart sends the actor to Idle at once and asks for the sheep model, but the swap itself
 * happens in toSheep when the load calls back, which can be after the buff has ended or the actor
 * has died. toSheep writes down in the fields what it hid, moved and replaced, and doEnd undoes
 * exactly what was written, so the two methods must stay paired.
 */
using System.Collections.Generic;
using UnityEngine;

// Turns the actor into a sheep, as PVXBuff2Sheep does in PvP: the actor stops what it is doing,
// its own children (but the "Show" shadow) are hidden, the children of the sheep model
// "Arts/Charactor/Pet/Pet_05" take their place and its Animator takes the sheep's avatar and
// controller. doEnd puts all back. While it lasts the actor cannot use skills or chase
// (Actor.isSheepBuff, isSilentBuff).
public class CSBuffSheep : CSBuffBase
{
    /// <summary>
    /// Only children that are active at swap time go in here, so a child that was already hidden
    /// stays hidden after doEnd.
    /// </summary>
    private List<GameObject> m_hidden = new List<GameObject>();
    private List<Transform> m_sheepParts = new List<Transform>();
    /// <summary>
    /// Kept inactive and emptied of its children; doEnd tests it to know whether the swap ever
    /// happened.
    /// </summary>
    private GameObject m_sheep;
    /// <summary>
    /// Saved only when both Animators exist; a null m_controller tells doEnd there is nothing to
    /// restore.
    /// </summary>
    private Avatar m_avatar;
    private RuntimeAnimatorController m_controller;

    public CSBuffSheep(Actor actor, int iBuffId, string path, string point) : base(actor, iBuffId, path, point)
    {
    }

    public override void doStart(string path, string point)
    {
        base.doStart(path, point);
        m_actor.cleanSkill();
        m_actor.transSelfAction(ActionType.Idle);
        LevelBattle battle = LevelBattle.getInstance();
        if (battle != null)
        {
            battle.m_assetLoader.LoadAssetSub("Arts/Charactor/Pet/Pet_05", toSheep);
        }
    }

    private void toSheep(string assetName, Object obj)
    {
        // A late callback, after the end or the death, changes nothing, and doEnd then finds
        // m_sheep null.
        if (m_bEnd || m_actor == null || m_actor.m_death)
        {
            return;
        }
        m_sheep = Object.Instantiate(obj) as GameObject;
        m_sheep.SetActive(false);
        foreach (Transform child in m_actor.transform)
        {
            if (child.gameObject.activeSelf && !child.name.Contains("Show"))
            {
                m_hidden.Add(child.gameObject);
            }
        }
        foreach (GameObject go in m_hidden)
        {
            go.SetActive(false);
        }
        // Runs from the last child down because SetParent takes each child out of the sheep; with
        // 3 children it reads indices 2, 1, 0, and each is still valid when read.
        for (int i = m_sheep.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = m_sheep.transform.GetChild(i);
            // Kept before SetParent, which preserves world rotation, so the part keeps its own
            // rotation relative to the actor.
            Quaternion rotation = child.localRotation;
            child.SetParent(m_actor.transform);
            child.localPosition = Vector3.zero;
            child.localRotation = rotation;
            m_sheepParts.Add(child);
        }
        Animator anim = m_actor.GetComponent<Animator>();
        Animator sheepAnim = m_sheep.GetComponent<Animator>();
        if (anim && sheepAnim)
        {
            m_avatar = anim.avatar;
            m_controller = anim.runtimeAnimatorController;
            anim.avatar = sheepAnim.avatar;
            anim.runtimeAnimatorController = sheepAnim.runtimeAnimatorController;
        }
    }

    public override void doEnd()
    {
        // Read before base.doEnd sets m_bEnd, so a second call returns here and nothing is
        // restored twice.
        bool wasSheep = !m_bEnd && m_sheep != null;
        base.doEnd();
        if (!wasSheep)
        {
            return;
        }
        foreach (Transform part in m_sheepParts)
        {
            if (part)
            {
                Object.Destroy(part.gameObject);
            }
        }
        foreach (GameObject go in m_hidden)
        {
            if (go)
            {
                go.SetActive(true);
            }
        }
        Object.Destroy(m_sheep);
        m_sheep = null;
        m_sheepParts.Clear();
        m_hidden.Clear();
        Animator anim = m_actor ? m_actor.GetComponent<Animator>() : null;
        if (anim && m_controller != null)
        {
            anim.avatar = m_avatar;
            anim.runtimeAnimatorController = m_controller;
        }
        if (m_actor && !m_actor.m_death)
        {
            m_actor.transSelfAction(ActionType.Idle);
        }
    }
}
