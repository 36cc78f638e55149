/*
 * Keeps child renderers in the same render queue as this widget's draw call, like UIParticleEx,
 * but with CalcRenderQ private. Awake creates a DontSave material for the shader getter. The
 * widget fills an invisible quad so it is drawn through NGUI. CalcRenderQ runs on every OnUpdate
 * and 0.1 seconds of real time after each enable while playing.
 */
using UnityEngine;
using System.Collections;

public class UIParticleExEx : UIWidget {

    protected override void Awake()
    {
        base.Awake();
        material = new Material(Shader.Find("Legacy Shaders/Diffuse"));
        material.hideFlags = HideFlags.DontSave;        
    }

    Material material;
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
    
   protected override void OnEnable()
    {
        base.OnEnable();
       if (Application.isPlaying)
        {
            doDlayExec(); 
        }
        
    }

    protected void doDlayExec()
    {		
        // Logs an error and schedules nothing when the material is missing.
        if (null == material)
        {
            Debug.LogError("UIParticle::OnStart() null == material");
            return;
        }
        if (null == target)
        {
            target = this;
        }
        StartCoroutine(DlayExec());
        MarkAsChanged();
    }
 
    IEnumerator DlayExec() {
        // Waits unscaled time, so a paused time scale does not hold this back.
        yield return new WaitForSecondsRealtime(0.1f);
        CalcRenderQ();
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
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
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        // Nothing changes until the widget has a draw call.
        if (target == null ||  target.drawCall == null) return;
        int baseQ = target.drawCall.renderQueue;
        foreach (var r in renderers) {
			// Reading Renderer.material gives each renderer its own material instance, set to the
			// same queue as the widget.
			r.material.renderQueue = baseQ;
        }
    }
	
	public void ReCalc() { 
        CalcRenderQ();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // Repeating this every update keeps child queues in step with the draw call.
        CalcRenderQ();
    }
}
