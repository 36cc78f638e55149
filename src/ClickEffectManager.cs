/*
 * Spawns a click feedback effect where the pointer hits the scene, through one lazily created
 * shared instance. Callers register GameObjects whose colliders should suppress the effect.
 * ShowClickEffect raycasts from the UI camera and passes a position to ShowEffect, which
 * instantiates the prefab under the camera, restarts its particles and attaches
 * DestroySelfDelayTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClickEffectManager
{
    private ClickEffectManager()
    {
        NeedntGameObject = new List<GameObject>();
    }
    private static ClickEffectManager _instance = null;

    List<GameObject> NeedntGameObject;
    // 适用于需要屏蔽特效药出现的go ，如摄像头控制的模型,3dlive2d
    public void RegisterNeedntGameObject(GameObject go)
    {
        // Duplicates are refused with a warning, so each object is in the list at most once and
        // one UnRegister call removes it.
        if (!NeedntGameObject.Contains(go))
        {
            NeedntGameObject.Add(go);
        }
        else
        {
            Debug.LogWarning("ClickEffectManager already contains " + go.name);
        }
    }
    public void UnRegisterNeedntGameObject(GameObject go)
    {
        if (NeedntGameObject.Contains(go))
        {
            NeedntGameObject.Remove(go);
        }
        else
        {
            Debug.LogWarning("ClickEffectManager doesnt contains " + go.name);
        }

    }
    public void ClearNeedntGameObject()
    {
        NeedntGameObject.Clear();
    }

    public static ClickEffectManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ClickEffectManager();
            }
            return _instance;
        }
    }

    public void ShowClickEffect(Camera uiCamera, GameObject m_clickEffect)
    {

        if (uiCamera == null)
        {
            Debug.Log("uicamera null");
            return;
        }
        Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Only the collider's own GameObject is compared, so registering a parent does not hide
        // clicks on a child collider.
        if (Physics.Raycast(ray, out hit, 1000.0f))
        {
            if (!NeedntGameObject.Contains(hit.collider.gameObject))
            {
                ShowEffect(m_clickEffect, uiCamera, new Vector3(hit.point.x, hit.point.y, hit.point.z));
            }
        }
        //碰撞器可能在Pet标签下，或者没找到碰撞器。在这个批量预设场景中一定会进入这里
        else if (LevelBattle._instance == null)//战斗中的点击特效不在这里显示
        {
            // With nothing hit, the effect is placed 10 units in front of the camera at the
            // pointer's screen position.
            ShowEffect(m_clickEffect, uiCamera, uiCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f)));
        }
    }

    private void ShowEffect(GameObject m_clickEffect, Camera uiCamera, Vector3 pos)
    {
        if (m_clickEffect != null)
        {
            GameObject clickEffect = GameObject.Instantiate(m_clickEffect, pos, Quaternion.identity) as GameObject;
            clickEffect.transform.parent = uiCamera.transform;


            // The prefab must have its particle system on the first child of its first child;
            // casting Ticks to uint keeps only the low 32 bits.
            ParticleSystem p = clickEffect.transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
            p.randomSeed = (uint)System.DateTime.Now.Ticks;
            if (!p.isStopped)
                p.Stop();
            p.Play();
            DestroySelfDelayTime des = clickEffect.AddComponent<DestroySelfDelayTime>();
            des.delayTime = 1.3f;
        }

    }
}
