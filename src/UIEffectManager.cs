/*
 * Tracks UI effect objects in one static list. The Play overloads clone a template, PlayEff uses
 * the given object itself, and both activate the object and add it to effects. Clear destroys
 * every tracked object and empties the list. RemoveEffect only removes the entry from the list and
 * leaves the object in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEffectManager : MonoBehaviour {

	public static List<GameObject> effects = new List<GameObject>();

	public static void Play(GameObject obj)
	{
		GameObject gameObj = Instantiate(obj, obj.transform.position, Quaternion.identity, obj.transform.parent) as GameObject;
		effects.Add(gameObj);
		gameObj.SetActive(true);
	}

	public static void Play(GameObject obj, Vector3 pos)
	{
		GameObject gameObj = Instantiate(obj, pos, Quaternion.identity, obj.transform.parent) as GameObject;
		effects.Add(gameObj);
		// The world position comes from pos, but the local z is copied from the template, so
		// clones keep the template's depth in the parent.
		gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x, gameObj.transform.localPosition.y, obj.transform.localPosition.z);
		gameObj.SetActive(true);
	}

	public static void Play(GameObject obj, Transform parent, Vector3 pos)
	{
		// The clone is created at world pos under the template's parent, then moved under parent;
		// pos is then reused as a local x and y there.
		GameObject gameObj = Instantiate(obj, pos, Quaternion.identity, obj.transform.parent) as GameObject;
		effects.Add(gameObj);
		gameObj.transform.parent = parent;
		gameObj.transform.localPosition = new Vector3(pos.x, pos.y, obj.transform.localPosition.z);
		gameObj.SetActive(true);
	}

	public static void PlayEff(GameObject obj, Transform parent, Vector3 pos)
	{
		// Nothing is cloned: the passed object itself is moved and registered, so a later Clear
		// destroys it.
		GameObject gameObj = obj;
		effects.Add(gameObj);
		gameObj.transform.parent = parent;
		gameObj.transform.localPosition = new Vector3(pos.x, pos.y, obj.transform.localPosition.z);
		gameObj.SetActive(true);
	}

	public static void Clear()
	{
		foreach(GameObject obj in effects)
		{
			Destroy(obj);
		}
		effects.Clear();
	}

	public static void RemoveEffect(GameObject obj)
	{
		int index = 0;
		foreach(GameObject deleteObj in effects)
		{
			// Entries are matched by instance id, and only the first match is removed; the break
			// right after RemoveAt is needed, because continuing a foreach over a changed list
			// throws.
			if(deleteObj.GetInstanceID() == obj.GetInstanceID())
			{
				effects.RemoveAt(index);
				break;
			}
			index++;
		}
	}
}
