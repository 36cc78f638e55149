/*
 * Orders child renderers such as particles against NGUI widgets. The widget emits an invisible
 * quad so it is drawn by NGUI. CalcRenderQ then sets the shared materials of its child renderers
 * one queue above or below the widget's draw call. On start, and on every enable while playing,
 * the work is delayed 0.3 seconds of real time through a coroutine. ReCalc and DirectExec repeat
 * it on demand.
 */
using UnityEngine;
using System.Collections;

public class UIParticle : UIWidget {
    public enum RenderTypeEx {
        FRONT = 0,
        BACK = 1,
    }

    public RenderTypeEx renderType;
    public Material material; 
    UIWidget target;

    /// <summary>
    /// Material used by the widget.
    /// </summary>
    public override Shader shader
    {
        get
        {
            Material mat = material;
            return (mat != null) ? mat.shader : null;
        }
		set
		{
			throw new System.NotImplementedException(GetType() + " has no shader setter");
		}
    }

    protected override void OnStart () {
        base.OnStart();
        doDlayExec();
    }

    protected override void OnEnable()
    {
        // Unity's overloaded equality reports a destroyed component as null.
        if (this == null)
        {
            return;
        }
        
                
        base.OnEnable();
       if (Application.isPlaying)
        {
            doDlayExec(); 
        }
        
    }

    protected void doDlayExec()
    {		           
        if (null == material)
        {
            // A fallback material is created when none is assigned, so the shader getter has a
            // value.
            material = new Material(Shader.Find("Legacy Shaders/Diffuse"));
        }
        if (null == target)
        {
            target = this;
        }
        StartCoroutine(DlayExec());
    }

    public void DirectExec()
    {
        OnEnable();
    }

    IEnumerator DlayExec() {
        // If the draw call is still null at this point, CalcRenderQ changes nothing.
        yield return new WaitForSecondsRealtime(0.3f);
        CalcRenderQ(); 
        MarkAsChanged();
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
        // Four vertices at the origin with an all-zero Color32 (alpha 0) make a quad that draws
        // nothing visible.
        verts.Add(new Vector3(0, 0));
        verts.Add(new Vector3(0, 0));
        verts.Add(new Vector3(0, 0));
        verts.Add(new Vector3(0, 0));

        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(0, 0));
        Color32 c;
        c = new Color32();
        cols.Add(c);
        cols.Add(c);
        cols.Add(c);
        cols.Add(c);
    }

    void CalcRenderQ () {
        if (!Application.isPlaying)
        {
            return;
        }

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        if (target == null ||  target.drawCall == null) return;
        int baseQ = target.drawCall.renderQueue;

        // Example: a draw call queue of 3000 gives 3001 for FRONT and 2999 for BACK.
        baseQ += (int)renderType == (int)RenderTypeEx.FRONT ? 1 : -1;

        foreach (var r in renderers) {
            if (r != null && r.sharedMaterial != null)
            {
                // Setting sharedMaterial changes every renderer that uses that material.
                r.sharedMaterial.renderQueue = baseQ;
            }
        }
    }
	
	public void ReCalc() { 
        CalcRenderQ();
    }
 
}
