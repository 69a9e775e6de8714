using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    /// <para>
    /// Exits the editor.
    /// </para>
    /// <para>
    /// Any changes made in this editor will be retained on exit.  These changes are made
    /// permanent by a Project Save, and will be discarded in the event of closing the
    /// project without saving.
    /// </para>
    /// <para>
    /// If no editor is open on the component in question, this command will have no effect.
    /// </para>
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "Exit")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "Exit")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer", "Exit")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "Exit")]
    [CommandAttribute("ExitExternalApp", Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class ExitExternalAppCommand : ICommand
    {
        /// <summary>
        /// Data Container with the editor to be exited.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Only the first data object in the container that implements CUESourceDataObject is used;
        /// if none does, or its editor is not open, the command does nothing.
        /// </summary>
        public void Execute(IFullContext context)
        {
            CUESourceDataObject sourceData = null;
            using (context.ContainerReadLock(Container))
            {
                var cellDataObjectRefs = context.Project.GetAllDataReferences(Container);
                foreach (var cellDataObjectRef in cellDataObjectRefs)
                {
                    if (context.Project.Implements<CUESourceDataObject>(cellDataObjectRef))
                    {
                        sourceData = context.Project.Bind<CUESourceDataObject>(cellDataObjectRef);
                        // Stop at the first match, so any later CUESourceDataObject in the same
                        // container is ignored.
                        break;
                    }
                }
            }

            // The read lock is released before saving, because SaveAllData runs outside the locked
            // block.
            if (sourceData != null && sourceData.EditorOpen())
            {
                // Save before releasing the proxy so the editor's changes are kept in the project
                // until a Project Save or a close without saving.
                sourceData.SaveAllData(context);
                sourceData.ForceProxyRelease();
            }
        }
    }
}
