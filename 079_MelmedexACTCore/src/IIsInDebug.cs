/*
 * Declares a single parameterless boolean query named IsInDebug.
 */
namespace Melmedex.ACT.Core
{
	public interface IIsInDebug
	{
		bool IsInDebug();
	}
}
