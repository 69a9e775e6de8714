// Stand-in of the Simulation editor's remoting contract Melviren.Simulation.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;

namespace Melviren.Simulation.RemoteItf
{
    /// <summary>The kind of cell an editor object id is registered for.</summary>
    public enum WB2CellType
    {
        DSCell,
        Model,
        Mesh,
        eModelType,
        UCT_INVALID,
        GenerateMesh,
        Unknown,
        CONNECTION_SIM_CELL,
        CellType_Model,
        CellType_Results,
        CellType_Setup,
        CellType_Solution,
        CellType_Unknown,
        Component,
        Container,
        ExpDesignSet,
        MELVIRENComp_DatabaseSetup,
        Setup,
        Simulation,
        SimulationSetup,
        Solution,
        SolverCell,
        Undefined,
        WB2CELL_RESULT,
        WB2ResultsCellType,
        WB2SetupCellType,
        WB2SolutionCellType,
        WB2_GEOMETRY,
        WB_MECHANICAL_MODEL,
        WB_SUMMATION_MECH,
        eWB2ST_Model,
        eWB2ST_Setup,
        model,
        results,
        setup,
        solution
    }

    public enum WB2CellState
    {
        UpToDate,
        RefreshRequired,
        UpdateRequired,
        Unfulfilled,
        AttentionRequired,
        UpdatePending,
        ProcessingGenerate,
        NeedsAction,
        CellState_ErrorInValue,
        CellState_NeedsRefresh_OutputsGenerated,
        CellState_OutputsGenerated,
        CellState_Warning,
        WB2_CLEAN,
        WB2_DIRTY,
        WB2_SHRUNKEN_CLEAN,
        WB2_SHRUNKEN_DIRTY,
        WB2_UPDATE_FAILED
    }

    public enum CellUpdateStatus
    {
        ESS_UPDATE_SUCCEEDED,
        ESS_UPDATE_FAILED,
        Error,
        Failure
    }

    public enum MessageLevel
    {
        Info,
        Warning,
        Error
    }

    public enum SimulationParameterAccess
    {
        Input,
        Output,
        eSimulationParameterInput,
        eSimulationParameterOutput
    }

    public enum SimulationParameterType
    {
        Boolean,
        Double,
        Integer,
        String,
        eSimulationParameterBool,
        eSimulationParameterDouble,
        eSimulationParameterInteger,
        eSimulationParameterString
    }

    /// <summary>A parameter the editor publishes (sent with OnCreateParameter and kept by ExportDB).</summary>
    [Serializable]
    public class CreateParameterArgs : EventArgs, IComparable<CreateParameterArgs>
    {
        public string Name;
        public string id;
        public int folderDSId;
        public SimulationParameterAccess access;
        public SimulationParameterType type;
        public object Value;
        public string Unit;
        public string QuantityName;
        public string UnitSystemName;
        public string ExpressionID;
        public string Expression;

        public int CompareTo(CreateParameterArgs other)
        {
            return string.CompareOrdinal(id, other == null ? null : other.id);
        }
    }

    [Serializable]
    public class GlobalPreferencesUpdateEventArgs : EventArgs
    {
        public Dictionary<string, object> Preferences = new Dictionary<string, object>();
    }

    [Serializable]
    public class AnalysisFilteringEventArgs : EventArgs
    {
        /// <summary>The analyses the editor's tree shows, by environment (0: all).</summary>
        public List<string[]> Filters = new List<string[]>();

        public void AddFilter(int environmentId, string analysisType, string physicsType, string solverType)
        {
            Filters.Add(new[] { environmentId.ToString(), analysisType, physicsType, solverType });
        }
    }

    [Serializable]
    public class WB2ExportDBArgs
    {
        public WB2ExportDBArgs(string simFileName, string destModelDirectory, string destProjectDirectory, int dbFileType, bool meshOnly, bool volumeNames)
        {
            SimFileName = simFileName;
            DestModelDirectory = destModelDirectory;
            DestProjectDirectory = destProjectDirectory;
            DBFileType = dbFileType;
            MeshOnly = meshOnly;
            VolumeNames = volumeNames;
        }

        public string SimFileName;
        public string DestModelDirectory;
        public string DestProjectDirectory;
        public int DBFileType;
        public bool MeshOnly;
        public bool VolumeNames;
        /// <summary>The environment the export keeps (the others are dropped from the copy).</summary>
        public int EnvironmentIdToKeep;
    }

    [Serializable]
    public class WB2ExportDBResult
    {
        public List<CreateParameterArgs> ListCreateParameterArgs = new List<CreateParameterArgs>();
    }

    /// <summary>One analysis of a legacy database, as SplitDatabase returns it.</summary>
    [Serializable]
    public class LegacyDSDBData
    {
        public LegacyDSDBData()
        {
        }

        public LegacyDSDBData(string modelName, string analysisType, string physicsType, string modelID, string prototypeID, string meshID,
            string envID, string answerSetID, string answerSetName, string legacyDSDBPath, string cadFilePath, string envName,
            string engineeringDataPath, string materialPropertySuppressionPath, List<string> linkedEnvironments, List<string> modelStates,
            string solverFilesDir, string solverTarget, bool futureIntent, string imagesDirName, string contactToolName,
            string thermalResultFile, bool multiphysics, List<string> physicsList, List<CreateParameterArgs> parameterListModel,
            List<CreateParameterArgs> parameterListEnv, List<CreateParameterArgs> parameterListDM, List<object> geometryPreferences,
            List<string> figuresAndImagesList)
        {
            ModelName = modelName;
            AnalysisType = analysisType;
            PhysicsType = physicsType;
            ModelID = modelID;
            PrototypeID = prototypeID;
            MeshID = meshID;
            EnvID = envID;
            AnswerSetID = answerSetID;
            AnswerSetName = answerSetName;
            LegacyDSDBPath = legacyDSDBPath;
            CadFilePath = cadFilePath;
            EnvName = envName;
            EngineeringDataPath = engineeringDataPath;
            MaterialPropertySuppressionPath = materialPropertySuppressionPath;
            LinkedEnvironments = linkedEnvironments;
            ModelStates = modelStates;
            SolverFilesDir = solverFilesDir;
            SolverTarget = solverTarget;
            FutureIntent = futureIntent;
            ImagesDirName = imagesDirName;
            ContactToolName = contactToolName;
            ThermalResultFile = thermalResultFile;
            Multiphysics = multiphysics;
            PhysicsList = physicsList;
            ParameterListModel = parameterListModel;
            ParameterListEnv = parameterListEnv;
            ParameterListDM = parameterListDM;
            GeometryPreferences = geometryPreferences;
            FiguresAndImagesList = figuresAndImagesList;
        }

        public string ModelName;
        public string AnalysisType;
        public string PhysicsType;
        public string SolverTarget;
        public string ModelID;
        public string PrototypeID;
        public string MeshID;
        public string EnvID;
        public string EnvName;
        public string AnswerSetID;
        public string AnswerSetName;
        /// <summary>The analysis's own database, as the editor wrote it.</summary>
        public string LegacyDSDBPath;
        public string CadFilePath;
        public string EngineeringDataPath;
        public string MaterialPropertySuppressionPath;
        public string SolverFilesDir;
        public bool FutureIntent;
        public string ImagesDirName;
        public string ContactToolName;
        public string ThermalResultFile;
        public bool Multiphysics;
        public List<string> PhysicsList = new List<string>();
        public List<string> LinkedEnvironments = new List<string>();
        /// <summary>The cell states (WB2CellState numbers, as text) of the model and its mesh.</summary>
        public List<string> ModelStates = new List<string>();
        public List<CreateParameterArgs> ParameterListModel = new List<CreateParameterArgs>();
        public List<CreateParameterArgs> ParameterListEnv = new List<CreateParameterArgs>();
        public List<CreateParameterArgs> ParameterListDM = new List<CreateParameterArgs>();
        /// <summary>The editor's geometry preferences of the analysis (a List&lt;object&gt;).</summary>
        public object GeometryPreferences = new List<object>();
        public List<string> FiguresAndImagesList = new List<string>();
    }
}
