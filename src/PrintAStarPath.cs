/*
 * Draws a path with a pool of sphere objects. Start loads a sphere asset asynchronously and clones
 * it m_SphereTotal times under one parent. PrintPath puts one free sphere on each path point, and
 * ResetAllSphere frees them all. The pool fills only when the load callback runs, so a PrintPath
 * call before then finds no sphere and logs an error. Each sphere is tracked through its
 * SphereIdent component.
 */
using UnityEngine;
using Pathfinding;
using System.Collections.Generic;

public class PrintAStarPath : MonoBehaviour {

	/// <summary>
	/// Static, so one switch covers every instance; when it is false, PrintPath and ResetAllSphere
	/// return at once.
	/// </summary>
	public static bool m_IsPrintPath=true;
	private List<GameObject> m_SphereList;
	public int m_SphereTotal=30;

	// Use this for initialization
	void Start () {
		m_SphereList = new List<GameObject>();

		AssetLoader loader = gameObject.GetComponent<AssetLoader>();
		if (null == loader) {
			loader = gameObject.AddComponent<AssetLoader>();
		}

		loader.LoadAssetSub ("Test/Sphere", (string assetName, UnityEngine.Object obj) => {
			// This first instance serves only as the template and never joins the pool.
			GameObject m_Sphere=Instantiate(obj) as GameObject;
			if(null==m_Sphere){
				return ;
			}
			GameObject parent=new GameObject();
			parent.transform.position=Vector3.zero;
			parent.transform.eulerAngles=Vector3.zero;
			parent.transform.localScale=new Vector3(1,1,1);
			parent.name="path_find";

			for(int i=0;i<m_SphereTotal;++i)
			{
				GameObject sphere=Instantiate(m_Sphere) as GameObject;
				sphere.transform.parent=parent.transform;
				m_SphereList.Add(sphere);
			}
			return ;
		});

	}

	public void PrintPath(ABPath p=null)
	{
		if(!m_IsPrintPath)
		{
			return ;
		}

		if(p==null)
		{
			return ;
		}

		// With 30 spheres and a 40-point path, points 31 to 40 are skipped, because GetOneSphere
		// returns null and the loop stops.
		foreach(Vector3 v in p.vectorPath)
		{
			GameObject sphere=GetOneSphere();
			if(null==sphere)
			{
				return ;
			}
			sphere.transform.position=v;
		}
	}

	public void PrintPath(List<Vector3> p=null)
	{
		if(!m_IsPrintPath)
		{
			return ;
		}

		if(p==null)
		{
			return ;
		}

		foreach(Vector3 v in p)
		{
			GameObject sphere=GetOneSphere();
			if(null==sphere)
			{
				return ;
			}
			sphere.transform.position=v;
		}
	}

	/// <summary>
	/// Returns the first sphere not marked in use. Spheres are never freed one at a time, only all
	/// together by ResetAllSphere.
	/// </summary>
	private GameObject GetOneSphere()
	{
		foreach(GameObject sp in m_SphereList)
		{
			SphereIdent ident=sp.GetComponent<SphereIdent>();
			if(ident.m_IsUsing==false)
			{
				ident.m_IsUsing=true;
				return sp;
			}
		}

		Debug.LogError("not enough sphere!");
		return null;
	}

	public void ResetAllSphere()
	{
		if(!m_IsPrintPath)
		{
			return ;
		}

		// Spheres are moved far above the origin rather than deactivated.
		Vector3 hidePos=new Vector3(0,10000,0);
		foreach(GameObject sp in m_SphereList)
		{
			sp.transform.position=hidePos;
			SphereIdent ident=sp.GetComponent<SphereIdent>();
			ident.m_IsUsing=false;
		}

	}

	void Update2(){

	}

}
