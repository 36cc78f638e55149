/*
 * Passes each tick to its first child and returns that child's result. An empty node succeeds, and
 * extra children are only logged as an error.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTNodeLine : BTNode
{
	public override BTAction.ActionResult Execute(BTAI ai)
	{
		if (this._children.Count == 0)
		{
			return BTAction.ActionResult.SUCCESS;
		}
		if (this._children.Count != 1)
		{
			global::UnityEngine.Debug.LogError("error");
		}
		return this.GetChild(0).Run(ai);
	}
}
