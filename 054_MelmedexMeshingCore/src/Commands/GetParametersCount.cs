/*
 * Workbench command that reports how many simulation parameters the meshing application holds for
 * a SimulationModel container. ValidateArguments rejects any other container type. ExecuteCommand
 * then finds the container's SimulationConnection entity and asks the meshing application for the
 * count only while the connection is running. A missing connection or a stopped application gives
 * zero rather than an error.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.DataModel;
using System;
using System.CodeDom.Compiler;


namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Returns the number of parameters used
    /// </summary>
    [Command("GetParametersCount", Namespace="Meshing", Exposure=ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "GetParametersCount")]
    public class GetParametersCount : CommandHelper
    {
        #region Public Parameters

        /// <summary>
        /// The system's container object to be queried
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The number of parameters
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<int> ParametersCount;
        #endregion Public Parameters
        #region Logic

        /// <param name="context">The given context, with methods to work with Melmedex Workbench</param>
        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper dataSource = new DataSourceHelper(context);

            // The entity is looked up by its type name inside the given container.
            DataReference conDataRef = dataSource.GetEntity(Container, "SimulationConnection");
            // No connection entity means there is nothing to ask, so zero is reported and the
            // command ends without throwing.
            if (conDataRef == null)
            {
                Output.SetIfNotNull(ParametersCount, 0);
                return;
            }

            SimulationConnection simCon = Addin.GetSimulationConnectionObject(context, conDataRef);

            // A stopped application is never started here, so asking for the count cannot launch
            // the meshing process.
            if (simCon.IsRunning())
            {
                int count = simCon.MeshingApplicationApi.GetSimulationParametersCount();
                Output.SetIfNotNull(ParametersCount, count);
            }
            else
            {
                // Zero is reported here as well, so a caller cannot tell a stopped application
                // from one that has no parameters.
                Output.SetIfNotNull(ParametersCount, 0);
                return;
            }
            
        }

        /// <param name="context">The given context, with methods to work with Melmedex Workbench</param>
        public override void ValidateArguments(IFullContext context)
        {
            string type = context.Project.GetContainerType(Container);
            // The comparison is exact and case-sensitive against the full add-in qualified type
            // name.
            if (!type.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type.", new object[0]));
        }
        #endregion Logic
    }
}
