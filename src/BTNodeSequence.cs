/*
 * Runs children in order from the remembered cursor, stopping at the first result that is not
 * SUCCESS. It succeeds only when every child succeeds.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTNodeSequence : BTNodePriority
{
	public override BTAction.ActionResult Execute(BTAI ai)
	{
		if (this._children.Count == 0)
		{
			return BTAction.ActionResult.SUCCESS;
		}
		BTAction.ActionResult actionResult = BTAction.ActionResult.SUCCESS;
		if (this._lastRunning == -1)
		{
			this._lastRunning = 0;
		}
		while (this._lastRunning < this.GetChildCount())
		{
			BTNode child = this.GetChild(this._lastRunning);
			actionResult = child.Run(ai);
			// For example, with children SUCCESS and RUNNING the cursor stays at 1, so the next
			// tick reruns only the second child.
			if (actionResult != BTAction.ActionResult.SUCCESS)
			{
				break;
			}
			this._lastRunning++;
		}
		return actionResult;
	}
}
