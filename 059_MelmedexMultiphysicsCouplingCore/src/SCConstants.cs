/*
 * Holds the shared names, enums and lookup tables of the multiphysics coupling core, and the
 * localized texts reported when a coupling run shuts down. SCConstants groups string identifiers
 * for views, entity types, client commands, file types and default data-model object names, plus
 * enums for shutdown outcomes and physical quantity types. PhysTypeDict maps those quantity types
 * to display names, and the ThermalVariables and MomentumVariables lists are built from it when
 * the class is first initialized. SCEngineMessages produces the shutdown texts through
 * Message.Format each time one is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Core.Locale;

namespace Melmedex.MultiphysicsCoupling.Core
{
    internal static class SCConstants
    {
        /// <summary>The names of the two cells of a coupling system.</summary>
        internal static class ViewType
        {
            internal const string Setup = "Setup";
            internal const string Solution = "Solution";
        }

        /// <summary>The entity types of the coupling data model.</summary>
        internal static class MultiphysicsCouplingEntityTypes
        {
            internal const string ChartVariable = "ChartVariable";
            internal const string ConvergenceChart = "ConvergenceChart";
        }

        /// <summary>The commands the coupling runs on the participants' solution cells.</summary>
        internal static class SystemCouplingClientCommands
        {
            internal const string InvalidateCoupledUpdate = "InvalidateCoupledUpdate";
        }

        //
        // The names that appear on all commands that I register.  If two different
        // modules' commands have the same name, things break in terrible ways.
        public const string CoreCommandNamespace = "MultiphysicsCoupling";

        public const string AddinDirectoryName = "SC";
        public const string AddinCaption = "System Coupling";

        /// <summary>
        /// Built from CoreCommandNamespace, so the key carries the same name that prefixes the
        /// registered commands.
        /// </summary>
        internal static ContainerKey MagicKey = new ContainerKey(CoreCommandNamespace);

        public const string ProgramControlled = "ProgramControlled";
        public const string StartTime = "StartTime";
        public const string Step = "Step";
        public const string Time = "Time";

        internal const string AxisX = "AxisX";
        internal const string AxisY = "AxisY";

        public const string PhysicsStructural = "Structural";
        public const string PhysicsFluids = "Fluids";

        public const string AXDTFileType = "AXDTFileType";
        public const string SCIFileType = "SCIFileType";
        public const string SCLFileType = "SCLFileType";
        public const string SCRFileType = "SCRFileType";
        public const string SCAFileType = "SCAFileType";
        public const string ExternalLoadOuputXmlFileType = "ExternalLoadOuputXmlFileType";

        /// <summary>
        /// Underlying values are implicit: Interrupted is 0, Aborted 1, Error 2, Normal 3, so
        /// reordering the members changes any stored or compared numbers.
        /// </summary>
        internal enum SCServiceShutdownCode
        {
            Interrupted,
            Aborted,
            Error,
            Normal
        }

        internal const string DefaultXAxisQuantityName = "Coupling Iteration";
        internal const string ShutdownCodePropertyName = "ShutdownCode";

        //NOTE: These should be in sync with PhysType definitions in engine.
        internal enum PhysTypeEnum
        {
            Unknown,
            Temperature,
            HeatTransferCoefficient,
            HeatGeneration,
            HeatFlux,
            ForceDensity,
            Pressure,
            Displacements,
            Thickness,
            HeatRate,
            Force
        }

        /// <summary>
        /// Maps only six of the eleven quantity types to display names, and Displacements maps to
        /// the quantity "Length" rather than its own name; indexing with an unmapped type such as
        /// Pressure throws KeyNotFoundException.
        /// </summary>
        internal static Dictionary<PhysTypeEnum, string> PhysTypeDict =
           new Dictionary<PhysTypeEnum, string>() { { PhysTypeEnum.Unknown, "Unknown" },
                        { PhysTypeEnum.Displacements,  "Length" },
                        { PhysTypeEnum.Force, "Force" },
                        { PhysTypeEnum.Temperature, "Temperature" },
                        { PhysTypeEnum.HeatRate, "Heat Rate" },
                        { PhysTypeEnum.HeatTransferCoefficient, "Heat Transfer Coefficient" } };

        /// <summary>
        /// Static field initializers run in textual order, so PhysTypeDict must stay declared above
        /// this list; moved below, it would still be null here and type initialization would fail.
        /// The list holds "Temperature", "Heat Rate" and "Heat Transfer Coefficient".
        /// </summary>
        internal static List<string> ThermalVariables =
           new List<string>() {PhysTypeDict[PhysTypeEnum.Temperature],
                        PhysTypeDict[PhysTypeEnum.HeatRate],
                        PhysTypeDict[PhysTypeEnum.HeatTransferCoefficient]};

        /// <summary>
        /// Holds "Length" and "Force", again taken from PhysTypeDict, so renaming a display name
        /// there changes this list as well.
        /// </summary>
        internal static List<string> MomentumVariables =
         new List<string>() {PhysTypeDict[PhysTypeEnum.Displacements],
                        PhysTypeDict[PhysTypeEnum.Force]};

        internal static Version DataModelVersion = new Version(15, 0, 0, 0);
        internal static string DefaultParticipantConnectionsName = "CouplingParticipantConnections";
        internal static string DefaultCouplingSetupTransferDataName = "CouplingSetupTransferData";
        internal static string DefaultSolutionConnectionsName = "CouplingSolutionConnections";
        internal static string DefaultSolutionComponentPropertiesName = "SolutionComponentProperties";
        internal static string DefaultAnalysisSettingsName = "AnalysisSettings";
        internal static string DefaultSequenceControlsName = "SequenceControls";
        internal static string DefaultDebugOutputControlsName = "DebugOutputControls";
        internal static string DefaultExpertSettingsName = "ExpertSettings";
        internal static string DefaultIntermediateResultFilesOutputControlsName = "IntermediateResultFilesOutputControls";

        /// <summary>
        /// Unlike the other default names above, this one begins with a lowercase letter.
        /// </summary>
        internal static string DefaultSolutionInformationEntityName = "solutionInformation";
    }

    internal static class SCEngineMessages
    {
        /// <summary>
        /// Each read calls Message.Format again, so nothing is cached here and every getter returns
        /// a freshly formatted string.
        /// </summary>
        internal static string ShutdownErrorMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Message.Format("System coupling run completed with errors.");
            }
        }
        internal static string ShutdownSuccessMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Message.Format("System coupling run completed successfully.");
            }
        }
        /// <summary>
        /// Ends with a colon and space, so text a caller appends follows the message directly.
        /// </summary>
        internal static string InterruptMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Message.Format("System coupling run interrupted by user: ");
            }
        }
        /// <summary>
        /// Also ends with ": ", so text appended by a caller continues the message in the same way
        /// as the interrupt message.
        /// </summary>
        internal static string AbortedMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Message.Format("System coupling run aborted by user or due to fatal error: ");
            }
        }
    }
}
