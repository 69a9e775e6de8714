namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{

    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class AnalysisSettingsEntityProperties
    {
        public const string AnalysisType = "AnalysisType";
        public const string Initialization = "Initialization";
        public const string StartTime = "StartTime";
        public const string StepSize = "StepSize";
        public const string DurationDefinedBy = "DurationDefinedBy";
        public const string NumberOfSteps = "NumberOfSteps";
        public const string EndTime = "EndTime";
        public const string MinimumIteration = "MinimumIteration";
        public const string MaximumIteration = "MaximumIteration";
        public const string RestartStep = "RestartStep";
        public const string RestartTime = "RestartTime";
        public const string ObjectState = "ObjectState";
        public const string Messages = "Messages";
        public const string Errors = "Errors";
        public const string RestartStepTime = "RestartStepTime";
        public const string RestartStepFile = "RestartStepFile";
        public const string DisableSolutionUpdate = "DisableSolutionUpdate";
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ChartVariableEntityProperties
    {
        public const string QualifiedName = "QualifiedName";
        public const string RefinementLevel = "RefinementLevel";
        public const string ContainingChart = "ContainingChart";
        public const string ChartVariable = "ChartVariable";
        public const string MinX = "MinX";
        public const string MaxX = "MaxX";
        public const string MinY = "MinY";
        public const string MaxY = "MaxY";
        public const string LineWidth = "LineWidth";
        public const string Color = "Color";
        public const string SymbolSize = "SymbolSize";
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ConvergenceChartEntityProperties
    {
        public const string ObjectState = "ObjectState";
        public const string Errors = "Errors";
        public const string Warnings = "Warnings";
        public const string XAxis = "XAxis";
        public const string Variables = "Variables";
        public const string Chart = "Chart";
        public const string IsDefault = "IsDefault";
        public const string IsUserTouched = "IsUserTouched";
        public const string AxisX = "AxisX";
        public const string AxisY = "AxisY";
    }

    public enum CoupledAnalysisType
    {
        Undefined = 0,
        General = 0,
        Transient = 1,
        Harmonic = 2,
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CouplingConnectionsDataObjectEntityProperties
    {
        public const string InputConnections = "InputConnections";
        public const string InputConnectionsToRemove = "InputConnectionsToRemove";
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DataTransferEntityProperties
    {
        public const string SourceParticipant = "SourceParticipant";
        public const string TargetParticipant = "TargetParticipant";
        public const string SourceRegion = "SourceRegion";
        public const string TargetRegion = "TargetRegion";
        public const string SourceVariable = "SourceVariable";
        public const string TargetVariable = "TargetVariable";
        public const string TransferSettings = "TransferSettings";
        public const string IsSuppressed = "IsSuppressed";
        public const string ObjectState = "ObjectState";
        public const string Messages = "Messages";
        public const string Errors = "Errors";
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DataTransferSettingsEntityProperties
    {
        public const string TransferAt = "TransferAt";
        public const string Ramping = "Ramping";
        public const string UnderRelaxationFactor = "UnderRelaxationFactor";
        public const string ConvergenceTarget = "ConvergenceTarget";
        public const string ObjectState = "ObjectState";
        public const string Messages = "Messages";
        public const string Errors = "Errors";
    }

    public enum DebugLevel
    {
        Default = -1,

        None = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DebugOutputControlsEntityProperties
    {
        public const string GlobalLevel = "GlobalLevel";
        public const string Startup = "Startup";
        public const string ParticipantConnection = "ParticipantConnection";
        public const string AnalysisInitialization = "AnalysisInitialization";
        public const string SolutionInitialization = "SolutionInitialization";
        public const string DataTransfersLevel = "DataTransfersLevel";
        public const string SourceMeshCoordinates = "SourceMeshCoordinates";
        public const string SourceMeshTopology = "SourceMeshTopology";
        public const string SourceData = "SourceData";
        public const string TargetMeshCoordinates = "TargetMeshCoordinates";
        public const string TargetMeshTopology = "TargetMeshTopology";
        public const string TargetData = "TargetData";
        public const string ConvergenceChecks = "ConvergenceChecks";
        public const string Shutdown = "Shutdown";
    }

    public enum DurationType
    {
        NumberOfSteps = 0,
        EndTime = 1
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ExpertSettingsEntityProperties
    {
        public const string Settings = "Settings";
    }

    public enum InitializationType
    {
        ProgramControlled = 0,
        StartTime = 1,
        RestartStepTime = 2
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class IntermediateResultFilesOutputControlsEntityProperties
    {
        public const string OutputFrequency = "OutputFrequency";
        public const string StepInterval = "StepInterval";
        public const string ObjectState = "ObjectState";
        public const string Messages = "Messages";
        public const string Errors = "Errors";
    }

    public enum MappingControl
    {
        ProgramControlled = 0,
        Manual = 1
    }

    public enum MappingProfile
    {
        ProfilePreserving = 0
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MappingSettingsEntityProperties
    {
        public const string Control = "Control";
        public const string Profile = "Profile";
        public const string Weighing = "Weighing";
    }

    public enum MappingWeighing
    {
        RadialBasisFunction = 0,
        ClosestPoint = 1
    }

    public enum OutputFrequencyType
    {
        None = 0,
        EveryStep = 1,
        StepInterval = 2
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ParticipantConnectionsDataObjectEntityProperties
    {
        public const string UpstreamMpcParticipantData = "UpstreamMpcParticipantData";
        public const string CouplingServiceInputFile = "CouplingServiceInputFile";
        public const string HighlightLinkedNodes = "HighlightLinkedNodes";
        public const string SetupAttributes = "SetupAttributes";
        public const string RefreshResult = "RefreshResult";
    }

    public enum RampingType
    {
        None = 0,
        Linear = 1
    }

    public enum RefreshOperationResult
    {
        RefreshSuccessful = 0,
        RefreshFailedNonAXDTFile = 1,
        RefreshFailedUnknownReason = 2
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SequenceControlEntityProperties
    {
        public const string Sequence = "Sequence";
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SolutionComponentPropertiesEntityProperties
    {
        public const string UpdateOption = "UpdateOption";
        public const string CommandLineOptions = "CommandLineOptions";
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SolutionConnectionsDataObjectEntityProperties
    {
        public const string StandaloneStatusQuery = "StandaloneStatusQuery";
        public const string FinalSCLFile = "FinalSCLFile";
        public const string FinalSCRFile = "FinalSCRFile";
        public const string SetupProvider = "SetupProvider";
        public const string ShutdownCode = "ShutdownCode";
        public const string SystemCouplingErrorMessage = "SystemCouplingErrorMessage";
        public const string NameDisplayNameMap = "NameDisplayNameMap";
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SolutionInformationEntityProperties
    {
        public const string FilePath = "FilePath";
        public const string RelativePath = "RelativePath";
        public const string IsDefault = "IsDefault";
        public const string Participant = "Participant";
    }

    public enum SolutionUpdateOption
    {
        Foreground = 0
    }

    public enum TransferAtType
    {
        StartOfIteration = 2,
        StartOfStep = 1
    }
}
