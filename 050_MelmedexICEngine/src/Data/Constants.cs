using Melmedex.Utilities;

namespace Melmedex.ICEngine.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ICESetupPropertyNames
    {
        #region cold flow tool
        public const string CrankAngleSelector = "CrankAngleSelector";
        public const string SolverSettingEditor = "SolverSettingEditor";
        public const string SolverSettingEditorForte = "SolverSettingEditorForte";
        public const string SetSolverProperies = "SetSolverProperies";
        public const string BoundaryConditions = "BoundaryConditions";
        public const string MonitorSettings = "MonitorSettings";
        public const string PatchSettings = "PatchSettings";
        public const string SpeciesModelSettings = "SpeciesModelSettings";
        public const string SpciesData = "SpciesData";
        public const string PostPlaneImages = "PostPlaneImages";
        public const string Injections = "Injections";
        public const string Sparks = "Sparks";
        public const string BasicSettings = "BasicSettings";
        public const string InitSettings = "InitSettings";
        public const string AdditionalQuanities = "AdditionalQuanities";
        public const string BCSaveFlag = "BCSaveFlag";
        public const string Profiles = "Profiles";
        public const string TransientTableFileNames = "TransientTableFileNames";
        public const string ProfileFileNames = "ProfileFileNames";
        public const string ProfileData = "ProfileData";
        public const string SolutionControl = "SolutionControl";
        public const string FlagTimestepChanged = "FlagTimestepChanged";
        public const string FlagEqnChanged = "FlagEqnChanged";
        public const string TimeStepEvents = "TimeStepEvents";
        public const string IsoSurfaces = "IsoSurfaces";
        public const string SelectedCrankAngles = "SelectedCrankAngles";
        public const string UnUsedCrankAngles = "UnUsedCrankAngles";
        public const string CADescription = "CADescription"; // for cold flow tool, contains the crank angles selected -setupObject
        public const string CAMeshStatus = "CAMeshStatus"; // for Cold flow tool, mesh generation status - setupObject
        public const string CASkewness = "CASkewness"; // value max skewness -setupObject
        public const string CANumElements = "CANumElements"; // value number of elements -setupObject
        public const string CAModelId = "CAModelId"; // for cold flow tool, fluid domain model database- setupObject
        public const string CAMeshFile = "CAMeshFile"; // for Cold flow tool, Directory for generated mesh in form of cas file for each crank angle setupObject
        public const string DefaultAngle = "DefaultAngle"; // default angle for 360 degree mesh setupObject
        public const string CAMeshSettings = "CAMeshSettings"; // Mesh settings
        public const string CAMeshZoneList = "CAMeshZoneList";
        public const string CAMeshTopoType = "CAMeshTopoType";
        #endregion
        public const string PairSystem = "PairSystem";
        public const string KeyGridSytemType = "KeyGridSytemType";

        public const string IsDuplicateSystem = "IsDuplicateSystem";

        #region FORTE Setup
        public const string BasicSettingsForte = "BasicSettingsForte";
        public const string BoundaryConditionsForte = "BoundaryConditionsForte";
        public const string MonitorSettingsForte = "MonitorSettingsForte";
        public const string InjectionSettingsForte = "InjectionSettingsForte";
        public const string SparkSettingsForte = "SparkSettingsForte";
        public const string InitSettingsForte = "InitSettingsForte";

        #endregion

        public const string Connections = "Connections";
        public const string Guids = "Guids";
        public const string ICResetMeshOnFailure = "ICResetMeshOnFailure";
        public const string UserBCProfileFile = "UserBCProfileFile";
        public const string UserSettingsFilePath = "UserSettingsFilePath";
        public const string PreIterationJournal = "PreIterationJournal";
        public const string PreIterationJournalForte = "PreIterationJournalForte";
        public const string PostIterationJournal = "PostIterationJournal";
        public const string ICESetupData = "ICESetupData";
    }


    public enum ICESolverType
    {

        eFluent,
        eForte,
        eNone,
        eICPressureBased = eFluent
    };
    public enum enumICCombustionSimulationType
    {
        eICSector,
        eICFullEngineFullCycle,
        eICFullEngineClosedValves,
        eICPartialEngine = eICSector

    };
    public enum enumICForteSimulationType
    {
        eICAutoMesh,
        eICSMG,
        eICForteNo

    };

    public enum enumICIVCandEVOoption
    {
        eICLiftCurv,
        eICIVCandEVO,
        eICNoIVCandEVO = eICLiftCurv
    };
    public enum enumICSimulationType
    {
        eICSimulationColdFlow,
        eICSimulationPortFLow,
        eICSimulationCombustion,
        eICSimulation1D,
        eICSimulationMotored = eICSimulationColdFlow
    };
    public enum enumYN
    {
        eICYes,
        eICNo,
        eN = eICNo
    };
}
