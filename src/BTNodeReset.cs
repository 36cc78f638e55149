/*
 * Resets its whole subtree each tick and reports NONE, so Start runs again on the next tick.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTNodeReset : BTNode
{
	public override BTAction.ActionResult Execute(BTAI ai)
	{
		this.Reset();
		return BTAction.ActionResult.NONE;
	}
}
