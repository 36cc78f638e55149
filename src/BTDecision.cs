/*
 * Adds nothing to BTNode; it is a plain node with children.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BTDecision : BTNode
{
}
