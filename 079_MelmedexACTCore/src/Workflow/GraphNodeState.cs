/*
 * Lists workflow graph node states, with Undefined first as the default.
 */
namespace Melmedex.ACT.Core.Workflow
{
	public enum GraphNodeState
	{
		Undefined,
		NeedUpdate,
		Interrupted,
		Completed
	}
}
