/*
 * Declares two private object fields and empty Awake, Start and OnDestroy handlers.
 */
using UnityEngine;

public class AdjustOther : MonoBehaviour
{
	GameObject _topSp;
	GameObject _botSp;

	void Awake()
	{
	}
 
	void Start()
	{
	}
 
	void OnDestroy()
	{
		
	}
}
