/*
 * Once its shader has loaded, on each physics step it casts a ray from just above this object
 * toward the main camera. If an object on the "Obstruct" layer lies in between, that object's
 * shader is swapped for the loaded transparent one. The original shader is remembered by object
 * name. When nothing blocks the ray, every remembered object gets its shader back and the record
 * is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstructTransparent : MonoBehaviour {

	private class ObstructInfo
	{
		public Shader m_Shader;
		public GameObject m_Obj;
	}
	private Shader m_TransShader;
	private bool m_IsInited = false;
	private LayerMask m_ObstructLayer;

	private Dictionary<string, ObstructInfo> m_StoreObj_Dict;

	void Start () {
		m_StoreObj_Dict = new Dictionary<string, ObstructInfo>();
		// A bit mask holding only the "Obstruct" layer, so the raycast ignores all other layers.
		m_ObstructLayer = 1 << LayerMask.NameToLayer("Obstruct");

		LoadShader();
	}

	private void LoadShader()
	{
		// This needs an AssetLoader on the same GameObject. The shader arrives later through the
		// callback, and FixedUpdate does nothing until then.
		AssetLoader al = GetComponent<AssetLoader>();
		al.LoadAssetSub("Shaders/ObstructTransparent", LoadShader_Callback);
	}

	private void OnPlayerLoadComplete()
	{
		LoadShader();
	}
	
	private void LoadShader_Callback(string name, UnityEngine.Object asset) {
		if(null == asset)
		{
			Debug.LogError("load shader fail, name:" + name);
			return;
		}
		m_TransShader = asset as Shader;
		m_IsInited = true;
	}
	
	void FixedUpdate () {
		if(m_IsInited == false)
		{
			return;
		}

		DetectObstruct();
	}

	private void DetectObstruct()
	{
		Vector3 myPos = this.gameObject.transform.position;
		// The ray starts 0.5 above the pivot but points from the pivot toward the camera, and hits
		// beyond 20 units are ignored.
		Vector3 detect_pos = new Vector3(myPos.x, myPos.y + 0.5f, myPos.z);
		Vector3 main_Pos = Camera.main.transform.position;
		Vector3 dir = main_Pos - myPos;
		RaycastHit hitInfo;
		if( Physics.Raycast(detect_pos, dir, out hitInfo, 20.0f, m_ObstructLayer) )
		{
			ChangeMaterial(hitInfo.collider.gameObject);
		}
		else
		{
			RestoreMaterials();
		}
	}

	private void RestoreMaterials()
	{
		foreach(ObstructInfo oi in m_StoreObj_Dict.Values)
		{
			RestoreOnMat(oi);
		}
		m_StoreObj_Dict.Clear();
	}

	private void RestoreOnMat(ObstructInfo oi)
	{
		MeshRenderer mr = oi.m_Obj.GetComponent<MeshRenderer>();
		if(mr == null)
		{
			return;
		}
		mr.material.shader = oi.m_Shader;
	}

	private void ChangeMaterial(GameObject obj)
	{
		MeshRenderer mr = obj.GetComponent<MeshRenderer>();
		if(mr == null)
		{
			return;
		}

		//如果是已经存储的，就不需要在重复了.
		if(m_StoreObj_Dict.ContainsKey(obj.name))
		{
			return;
		}

		ObstructInfo oi = new ObstructInfo();
		oi.m_Shader = mr.material.shader;
		oi.m_Obj = obj;
		m_StoreObj_Dict[obj.name] = oi;

		mr.material.shader = m_TransShader;
	}
}
