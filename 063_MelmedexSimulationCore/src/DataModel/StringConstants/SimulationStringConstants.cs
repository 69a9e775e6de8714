using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class SimulationStringConstants
    {
        /// <summary>
        /// The key used to create a magic empty key
        /// </summary>
        public static readonly ContainerKey szMagicKey = new ContainerKey();

        /// <summary>
        /// Used to associate the container with the extension.
        /// </summary>
        public const string AddinDirectoryName = "MECH";

        /// <summary>
        /// Same value as AddinDirectoryName, but the two are kept as separate names.
        /// </summary>
        public const string AddinMech = "MECH";

        public const string MechanicalTransferFile = "Mechanical_Transfer_File";

        /// <summary>
        /// Extra taskinfo from addin to be saved in DS
        /// </summary>
        public const string AddinTaskInfoJobIdKey = "JobId";

        /// <summary>
        /// The old Addin GUID, used to indicate whether SimulationExt was migrated from an old project
        /// </summary>
        public const string AddinMigrated = "Simulation";

        public const string ContactToolDirectory = "Contact Tool";

        public const string CondensedGeometryDirectory = "Condensed Geometry";

        public const string szSimulationSetupContainerType = "Melmedex.Simulation.Core.Addin:SimulationSetup";
        public const string szDesignAssessmentSetupSettingsType = DataEntityInternal.DesignAssessmentSetupSettings;
        public const string szSolverTypeMelmedex = "MELMEDEX";
        public const string szPhysicsTypeCustomizable = "Customizable";
        public const string szAnalysisTypeDesignAssessment = "DesignAssessment";
        public const string szEnvironmentId = "EnvironmentId";
        public const string szSolveHandlerName = "SolveHandlerName";
        public const string szDataContainer = "DataContainer";
    }
}
