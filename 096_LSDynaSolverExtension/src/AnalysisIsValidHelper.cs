/*
 * Runs Core.Initialize once, before this type is first used.
 */
namespace LSDynaSolverExtension
{
	public class AnalysisIsValidHelper
	{
		static AnalysisIsValidHelper()
		{
			Core.Initialize();
		}

		public AnalysisIsValidHelper()
		{
		}
	}
}
