using System;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Create a backup of all database files
    /// </summary>
    [CommandAttribute("BackupFiles", Namespace = "Meshing")]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Backup")]
    public class BackupFiles : CommandHelper
    {
        /// <summary>
        /// The system's container object of the item that is being backed up 
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference Container;


        /// <summary>
        /// Execution method of the command.
        /// </summary>
        /// <param name="context">The context decribes the configuration in which the command is occuring.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // The null third argument is passed as is; this command supplies only the context and
            // the container to the helper.
            BackupCopyHelper backupHelper = new BackupCopyHelper(context, Container, null);
            backupHelper.BackupMechanicalDatabaseFiles();
        }

        /// <summary>
        /// Validate that container is for the proper addin, more validation for specific contexts (Ribbon and Python) is done automatically
        /// </summary>
        /// <param name="context"></param>
        public override void ValidateArguments(IFullContext context)
        {
            // Comparison is ordinal and case-sensitive, so the type string must match the
            // journaling attribute exactly.
            string containerType = context.Project.GetContainerType(Container);

            if (!containerType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                // Throwing here stops the command before ExecuteCommand runs.
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
