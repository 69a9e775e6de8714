/*
 * Exports a simulation setup in one of two forms, selected by SetupDataType: a solver input file,
 * or a mesh written under the "CAERepresentation" label. Both writers follow the same steps. They
 * find the setup's "MechanicalModel" entity, then the "SimulationConnection" in that model's
 * container, and then the connection object. Inside a batch-mode session opened on the model
 * container, they read the setup entity's EnvironmentId and pass it to the connection's
 * application API. For an input file, Path is a full file path. For the CAE representation, Path
 * is a directory that is created first if it does not exist.
 */
using System;
using System.IO;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("ExportSetupData", Namespace = "Mechanical", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "Export")]
    public class ExportSetupData : CommandHelper
    {

        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup;

        [Parameter]
        public string SetupDataType;

        [Parameter(SpecType = typeof(FilePathSpec))]
        public string Path;

        /// <summary>
        /// Executes the Command.
        /// </summary>
        /// <param name="context">The full simulation process context</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Values are compared exactly and case-sensitively; any other value, null included,
            // throws.
            if (SetupDataType == "InputFile")
            {
                // Here Path names a file and no directory is created, so its parent folder must
                // already exist.
                WriteInputFile(context);
            }
            else if (SetupDataType == "CAERepresentation")
            {
                DirectoryInfo directory = new DirectoryInfo(Path);
                if (!directory.Exists)
                {
                    directory.Create();
                }

                WriteCAERepresentationFile(context);
            }
            else
            {
                throw new InvalidOperationException(Message.Format("Invalid Setup Data Type: {0}", SetupDataType));
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Setup);

            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Each lookup that returns null stops the export with an exception before any file is
        /// written.
        /// </summary>
        private void WriteInputFile(IFullContext context)
        {
            string path = Path;

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

            DataReference modelReference = dataSourceHelper.GetEntity(Setup, "MechanicalModel");

            if (modelReference == null)
            {
                throw new Exception("Exception encountered: model reference could not be found.");
            }

            // The connection is looked up on the model's container, not on the setup.
            DataReference connectionReference = dataSourceHelper.GetEntity(modelReference.Container, "SimulationConnection");

            if (connectionReference == null)
            {
                throw new Exception("Exception encountered: connection reference could not be found.");
            }


            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionReference);

            // The write call happens inside this using block, so the batch-mode helper stays alive
            // during the export and is disposed afterwards, even if the write throws.
            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, modelReference.Container, true))
            {
                // The entity type to fetch is not fixed; it is worked out from the setup container
                // itself.
                DataReference setupReference = dataSourceHelper.GetEntity(Setup, dataSourceHelper.GetSimulationSetupEntityType(Setup));
                if (setupReference == null)
                {
                    throw new Exception("Exception encountered: setup reference could not be found.");
                }

                // EnvironmentId tells the external application which environment to write.
                int environmentId = DataModelHelper.GetProperty<int>(context, setupReference, "EnvironmentId");

                // For example, "C:\work\model.dat" splits into the directory "C:\work" and the
                // file name "model.dat", which the API takes as two separate arguments.
                string directory = System.IO.Path.GetDirectoryName(path);
                string file = System.IO.Path.GetFileName(path);

                connection.MechanicalApplicationApi.WriteMELMEDEXInputFile(environmentId, directory, file);
            }
        }

        /// <summary>
        /// Performs the same lookups and session as WriteInputFile and differs only in the final
        /// API call.
        /// </summary>
        private void WriteCAERepresentationFile(IFullContext context)
        {
            string path = Path;

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

            DataReference modelReference = dataSourceHelper.GetEntity(Setup, "MechanicalModel");

            if (modelReference == null)
            {
                throw new Exception("Exception encountered: model reference could not be found.");
            }

            DataReference connectionReference = dataSourceHelper.GetEntity(modelReference.Container, "SimulationConnection");

            if (connectionReference == null)
            {
                throw new Exception("Exception encountered: connection reference could not be found.");
            }


            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionReference);

            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, modelReference.Container,
                true))
            {
                DataReference setupReference = dataSourceHelper.GetEntity(Setup, dataSourceHelper.GetSimulationSetupEntityType(Setup));
                if (setupReference == null)
                {
                    throw new Exception("Exception encountered: setup reference could not be found.");
                }

                int environmentId = DataModelHelper.GetProperty<int>(context, setupReference, "EnvironmentId");
                
                // The whole Path is passed unchanged, after ExecuteCommand has made sure the
                // directory exists.
                connection.MechanicalApplicationApi.WriteMeshFile2(environmentId, "CAERepresentation", path);
            }
        }
    }
}
