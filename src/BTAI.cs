/*
 * Base for tree owners; Run receives the owner and returns an action result.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public abstract class BTAI
{
	public abstract BTAction.ActionResult Run(BTAI ai);
}
