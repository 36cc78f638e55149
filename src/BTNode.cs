/*
 * Gives actions an ordered child list for composite subclasses to drive by index. Reset returns
 * this node and every descendant to NONE so that they start again.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTNode : BTAction
{
	protected List<BTNode> _children = new List<BTNode>();

	public virtual void AddChild(BTNode child)
	{
		// Null children are silently skipped, so every stored child can be run.
		if (child != null)
		{
			this._children.Add(child);
		}
	}

	public virtual BTNode GetChild(int index)
	{
		return this._children[index];
	}

	public int GetChildCount()
	{
		return this._children.Count;
	}

	public virtual BTNode RemoveChild(int index)
	{
		BTNode result = this._children[index];
		this._children.RemoveAt(index);
		return result;
	}

	public virtual void Reset()
	{
		this._actionState = BTAction.ActionResult.NONE;
		for (int i = 0; i < this._children.Count; i++)
		{
			this._children[i].Reset();
		}
	}

	public virtual void ResetChildren()
	{
		// Unlike Reset, this leaves the node's own state unchanged.
		for (int i = 0; i < this._children.Count; i++)
		{
			this._children[i].Reset();
		}
	}
}
