using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities.Sdk;

using Melmedex.ACT.Interfaces.System;

using System.Collections.ObjectModel;

namespace Melmedex.ACT.Interfaces.UserInterface
{
	/// <summary>
	/// This is the entry point an extension uses to reach toolbars, the renderer, progress
	/// reporting and the batch-mode flag.
	/// </summary>
	[Published]
    [PublishedApplication("All")]
    public interface IUserInterface
    {
		/// <summary>
		/// MainHandle and MainWindow carry no Published attribute, unlike the other members of this
		/// interface.
		/// </summary>
		IntPtr MainHandle { get; }

        /// <summary>
        /// The main window is typed as Object, so callers must cast it to a concrete type before
        /// use.
        /// </summary>
        Object MainWindow { get; }

        /// <summary>
        /// List of dynamic toolbars
        /// </summary>
        [Published]
        ReadOnlyCollection<IToolbar> Toolbars { get; }

        /// <summary>
        /// List of toolbars specific to  one extension
        /// </summary>
        [Published]
        INamedCollection<IToolbar> GetExtensionToolbars(IExtension extension);

		/// <summary>
		/// Check if ACT is running in Batch or interactive mode
		/// </summary>
		[Published]
		bool IsBatchMode { get;}

		/// <summary>
		/// UIRenderer is the factory for panel, dialog and virtual containers.
		/// </summary>
		[Published]
		IRenderer UIRenderer { get; }

		/// <summary>
		/// ProgressMonitor reports the progress of long operations.
		/// </summary>
		[Published]
		IProgressMonitor ProgressMonitor { get; }
	}
}
