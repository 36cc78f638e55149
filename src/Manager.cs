/*
 * Base IManager whose lifecycle hooks are empty virtuals for subclasses to override; the
 * constructor sets name from the runtime type, so a subclass reports its own class name.
 */
using UnityEngine;

public class Manager: IManager
{
	#region IManager implementation


	public Manager ()
	{
		name = this.GetType().Name;
	}

    public string name { get; private set; }

	public virtual void onInit ()
	{
		
	}

    public virtual void onFixedUpdate()
    {
    }

    public virtual void onUpdate ()
	{
        
    }
    public virtual void onLateUpdate()
    {
    }

	public virtual void onRemove ()
	{

	}

    #endregion
}
