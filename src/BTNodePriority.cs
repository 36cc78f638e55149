/*
 * Holds the child cursor that selectors and sequences resume from; Start rewinds it to -1.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTNodePriority : BTNode
{
	protected int _lastRunning;

	public override void Start(BTAI ai)
	{
		base.Start(ai);
		this._lastRunning = -1;
	}
}
