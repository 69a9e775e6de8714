using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.EKM.Models;


namespace Melmedex.EKM.Commands
{

	/// <summary>
	/// Command to generate repository preferences system - exports RepositoryPreferences.XML file into user's Temp location
	/// </summary>
	[Command("GenerateRepositoryPreferences", Exposure = ExposureLevel.None, Namespace = "EKM")]
	public class GenerateRepositoryPreferencesCommand : ICommand
	{
        /// <summary>
        /// Executes this command.
        /// </summary>
        /// <param name="context">The context in which the command is executed.</param>
        public void Execute(IFullContext context)
		{
			// Exposure is None, so this command is not offered to scripts; the export work is done
			// by RepositoryPreferenceSystem.
			RepositoryPreferenceSystem.DefineAndExport(context);
		}
	}
} // namespace Melmedex.EKM.Commands
