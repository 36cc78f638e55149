/*
 * Ticks every unfinished child on each call and succeeds only once all children have succeeded.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTNodeParallel : BTNode
{
	public override BTAction.ActionResult Execute(BTAI ai)
	{
		if (this._children.Count == 0)
		{
			return BTAction.ActionResult.SUCCESS;
		}
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		for (int i = 0; i < this._children.Count; i++)
		{
			// Finished children are not run again, so their stored result is counted as it is.
			if (this._children[i].ActionState == BTAction.ActionResult.NONE || this._children[i].ActionState == BTAction.ActionResult.RUNNING)
			{
				this._children[i].Run(ai);
			}
			if (this._children[i].ActionState == BTAction.ActionResult.SUCCESS)
			{
				num++;
			}
			else if (this._children[i].ActionState == BTAction.ActionResult.FAILURE)
			{
				num2++;
			}
			else
			{
				num3++;
			}
		}
		if (num == this.GetChildCount())
		{
			return BTAction.ActionResult.SUCCESS;
		}
		// A running child also yields FAILURE, so RUNNING is never returned. For example, 2
		// SUCCESS and 1 RUNNING out of 3 children returns FAILURE.
		return BTAction.ActionResult.FAILURE;
	}
}
