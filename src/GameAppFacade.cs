/*
 * Owns a TimerManager that is created in onInit, ticked in onUpdate and terminated in onRemove;
 * onInit must run first because tm stays null until then.
 */
using UnityEngine;

public class GameAppFacade: IManager
{
	public string name {
		get {
			return "GameAppFacade";
		}
	}


	private BRABEDEX.TimerManager tm;

	public void onInit ()
	{

        tm = new BRABEDEX.TimerManager();
    }

    public void onFixedUpdate()
    {
    }

	public void onUpdate ()
	{
		tm.Update();
	}

    public void onLateUpdate()
    {
    }



    public void onRemove ()
    {
        tm.Terminate();
    }
}
