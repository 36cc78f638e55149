/*
 * Keeps each child renderer's material one render queue above (FRONT) or below (BACK) the target
 * sprite's NGUI draw call. The queue is rechecked every physics step, and materials are written
 * only when it changes. Renderers are collected once in Start.
 */
using UnityEngine;

public class UIChangeChildrenMatRenderQ : MonoBehaviour
{
    public enum RenderType
    {
        FRONT, 
        BACK,
    }

    private Renderer[] _renderers;
    private int _lastQueue;
    public RenderType type = RenderType.FRONT;
    public UIBasicSprite target;

    void Start()
    {
        _renderers = GetComponentsInChildren<Renderer>();
    }

    void FixedUpdate()
    {
        if (target == null || target.drawCall == null)
            return;

        int queue = target.drawCall.renderQueue;
        queue += type == RenderType.FRONT ? 1 : -1;
        if (_lastQueue != queue)
        {
            _lastQueue = queue;
            foreach (var r in _renderers)
            {
                r.material.renderQueue = _lastQueue;
            }
        }
    }
}
