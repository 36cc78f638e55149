/*
 * Tries children in order from the remembered cursor and returns the first result that is not
 * FAILURE, returning FAILURE only when all of them fail.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTNodeSelector : BTNodePriority
{
	public override BTAction.ActionResult Execute(BTAI ai)
	{
		if (this._children.Count == 0)
		{
			return BTAction.ActionResult.SUCCESS;
		}
		BTAction.ActionResult actionResult = BTAction.ActionResult.FAILURE;
		if (this._lastRunning == -1)
		{
			this._lastRunning = 0;
		}
		while (this._lastRunning < this.GetChildCount())
		{
			BTNode child = this.GetChild(this._lastRunning);
			actionResult = child.Run(ai);
			// RUNNING leaves the cursor on this child, so the next tick resumes here without
			// rechecking earlier children.
			if (actionResult != BTAction.ActionResult.FAILURE)
			{
				break;
			}
			this._lastRunning++;
		}
		return actionResult;
	}
}
