using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// <para>
    /// Sets the location of the user created executable to be used when the editor is opened.
    /// </para>
    /// </summary>
    [Command("SetUserExecutable", Namespace = "Autodyn", Exposure = ExposureLevel.Normal)]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "SetUserExecutable")]
    public class SetUserExecutable : ICommand
    {

        /// <summary>
        /// This is the reference to the AUTODYN solution component that will receive the executable
        /// path.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The full path and name of the executable to use when pre-processing, solving and post-processing.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec), Exposure = ExposureLevel.Normal, DeprecatedAlias = "Executable")]
        public string ExecutablePath;

        /// <summary>
        /// Stores the executable path on the solution data object and marks its container as modified.
        /// </summary>
        /// <param name="context">The context to use.</param>

        public void Execute(IFullContext context)
        {
            // Get the AUTODYN_Solution data object.

            DataObjectContainer container = context.Project.GetContainerObject(
                Container, "AUTODYN internal string constant") as DataObjectContainer;

            // Cache the data object.
            AUTODYNSolutionDataObject AutodynData = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
            // Debug.Assert disappears in release builds, and the null check that follows is what
            // stops the assignment from happening when there is no data object.
            Debug.Assert(AutodynData != null);

            // Set the user executable path.

            if (AutodynData != null)
            {
                // The path is stored exactly as given, with no check of its format or whether it
                // exists, and a null value is accepted.
                AutodynData.strUserExecutable = ExecutablePath;

                // Mark the data container as modified.

                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    // The container is dereferenced here without any null check, and signalling
                    // the output spec as modified lets dependents see the change.
                    container.SignalModified(SpecUsage.OutputSpec);
                }
            }
        }
    }
}
