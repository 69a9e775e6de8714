using System;
using System.Linq;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// <para>Exit the Meshing editor</para>
    /// 
    /// </summary>
    [CommandAttribute("CloseMeshingEditor", Namespace = "Meshing")]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Close")]
    public class CloseMeshingEditor : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The system's container object that is being exited
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference Container;

        /// <summary>
        /// Execution method of the command.
        /// </summary>
        /// <param name="context">The context decribes the configuration in which the command is occuring.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            var connectionRefs = ProjectSchematicHelper.GetDataReferencesByType(context, Container,
                "SimulationConnection");
            // Only the first SimulationConnection reference is used; when the container has none,
            // the command does nothing.
            var firstConnection = ListOperations.First(connectionRefs);
            if (firstConnection != null)
            {
                // The connection object can be null even when a reference exists, so both are
                // checked before use.
                var simConnectionObject = Addin.GetSimulationConnectionObject(context, firstConnection);
                // Closing is attempted only while the editor reports it is running, so calling
                // this on an already closed editor does nothing.
                if (simConnectionObject != null && simConnectionObject.IsRunning())
                {
                    ExternalProcessHandlers.CloseSimulationEditor(context, Container, simConnectionObject);
                }
            }
        }

        /// <summary>
        /// Validate that container is for the proper addin, more validation for specific contexts (Ribbon and Python) is done automatically
        /// </summary>
        /// <param name="context"></param>
        public override void ValidateArguments(IFullContext context)
        {
            // This must be the same type string named in the DataContainerMethodForJournaling
            // attribute, or journaled calls would fail validation.
            string containerType = context.Project.GetContainerType(Container);

            // Any other container type is rejected, as is a type that differs only by letter case.
            if (!containerType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
