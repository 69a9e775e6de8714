using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Commmand to write out a configuration file reflecting the current state
    /// </summary>
    /// <category>Connections</category>
    [Command("WriteCurrentConfiguration", Exposure = ExposureLevel.Protected)]
	public class WriteCurrentConfigurationCommand : ICommand
	{
        /// <summary>
        /// Path to the file to be written
        /// </summary>
        [Parameter]
        public string FilePath;

        /// <summary>
        /// Container whose config should be written
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The command sets no values of its own; FilePath and Container come from the caller's
        /// parameters as given.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // All writing is handed to ConfigFile, which receives the container and target path
            // unchanged.
            ConfigFile conf = new ConfigFile();
            conf.SaveCurrentConfiguration(context, Container, FilePath);
        }
	}
}
