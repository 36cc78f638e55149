/*
 * Base unit of a behaviour tree. Run calls Start when the state is NONE, stores Execute's result,
 * and calls Stop whenever that result is not RUNNING.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTAction
{
	public enum ActionResult
	{
		SUCCESS,
		RUNNING,
		FAILURE,
		NONE
	}

	protected BTAction.ActionResult _actionState = BTAction.ActionResult.NONE;

	public BTAction.ActionResult ActionState
	{
		get
		{
			return this._actionState;
		}
		set
		{
			this._actionState = value;
		}
	}

	public virtual void Start(BTAI ai)
	{
	}

	public virtual void Stop(BTAI ai)
	{
	}

	public BTAction.ActionResult Run(BTAI ai)
	{
		// Start runs again only after Reset sets the state back to NONE; a finished action keeps
		// its SUCCESS or FAILURE result.
		if (this._actionState == BTAction.ActionResult.NONE)
		{
			this.Start(ai);
		}
		this._actionState = this.Execute(ai);
		if (this._actionState != BTAction.ActionResult.RUNNING)
		{
			this.Stop(ai);
		}
		return this._actionState;
	}

	public virtual BTAction.ActionResult Execute(BTAI ai)
	{
		return BTAction.ActionResult.SUCCESS;
	}
}
