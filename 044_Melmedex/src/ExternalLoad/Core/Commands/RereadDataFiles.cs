using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.ComponentModel;
using Melmedex.ExternalLoad.Core;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// When you modify an External Data system's data file outside of the Workbench and you need to cause the Workbench to re-read the data file.
    /// </summary>
    [CommandAttribute("RereadDataFiles", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.None)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "RereadDataFiles")]
    public class RereadDataFiles : CommandHelper
    {
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Marks every file of the setup dirty, then runs the scan synchronously, so the command
        /// returns only after the column data has been re-read.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Must come before the scan; a scan alone would not treat files as changed unless
            // their dirty flag is already set.
            ExternalDataHelper.SetAllFileDataDirtyFlag(context, Container);
            ScanForFileChanges.InvokeAndWait(context, Container);
        }

        public override void ValidateArguments(IFullContext context)
        {
            // A null reference is rejected here, before GetContainerType is called with it.
            if(this.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            // The type name must match exactly, since Equals is case- and culture-sensitive with
            // no trimming.
            String containerType = context.Project.GetContainerType(this.Container);            
            if(!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
