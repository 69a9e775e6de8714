using Melmedex.Core.Units;
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.ICEngine.Data
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICEDataEntityReader
    {
        public const string TypeString = "ICEData";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ICEDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type ICEData, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }

    public bool UseSchemeFile { get { return (bool)_project.GetProperty(_entity, "UseSchemeFile"); } }

    public string SchemeFilePath { get { return (string)_project.GetProperty(_entity, "SchemeFilePath"); } }

    public object ICSolver { get { return _project.GetProperty(_entity, "ICSolver"); } }

    public string SetSolverProp { get { return (string)_project.GetProperty(_entity, "SetSolverProp"); } }

    public string LiftCurvePath { get { return (string)_project.GetProperty(_entity, "LiftCurvePath"); } }

    public string IcEngineProfileFile { get { return (string)_project.GetProperty(_entity, "IcEngineProfileFile"); } }

    public string UserBCProfileFile { get { return (string)_project.GetProperty(_entity, "UserBCProfileFile"); } }

    public string UserSettingsFilePath { get { return (string)_project.GetProperty(_entity, "UserSettingsFilePath"); } }

    public string PreIterationJournal { get { return (string)_project.GetProperty(_entity, "PreIterationJournal"); } }

    public string PostIterationJournal { get { return (string)_project.GetProperty(_entity, "PostIterationJournal"); } }

    public string DyMSettingsFilePath { get { return (string)_project.GetProperty(_entity, "DyMSettingsFilePath"); } }

    public string BcSettingsFilePath { get { return (string)_project.GetProperty(_entity, "BcSettingsFilePath"); } }

    public object ICForteSimulation { get { return _project.GetProperty(_entity, "ICForteSimulation"); } }

    public object Connections { get { return _project.GetProperty(_entity, "Connections"); } }

    public string Name { get { return (string)_project.GetProperty(_entity, "Name"); } }

    public object Depth { get { return _project.GetProperty(_entity, "Depth"); } }

    public static bool GetUseSchemeFile(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).UseSchemeFile; }

    public static void SetUseSchemeFile(DataReference entity, bool UseSchemeFile, Project project) { new ICEDataEntityWriter(entity, project).UseSchemeFile = UseSchemeFile; }

    public static string GetSchemeFilePath(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).SchemeFilePath; }

    public static void SetSchemeFilePath(DataReference entity, string SchemeFilePath, Project project) { new ICEDataEntityWriter(entity, project).SchemeFilePath = SchemeFilePath; }

    public static object GetICSolver(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).ICSolver; }

    public static void SetICSolver(DataReference entity, object ICSolver, Project project) { new ICEDataEntityWriter(entity, project).ICSolver = ICSolver; }

    public static string GetSetSolverProp(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).SetSolverProp; }

    public static void SetSetSolverProp(DataReference entity, string SetSolverProp, Project project) { new ICEDataEntityWriter(entity, project).SetSolverProp = SetSolverProp; }

    public static string GetLiftCurvePath(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).LiftCurvePath; }

    public static void SetLiftCurvePath(DataReference entity, string LiftCurvePath, Project project) { new ICEDataEntityWriter(entity, project).LiftCurvePath = LiftCurvePath; }

    public static string GetIcEngineProfileFile(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).IcEngineProfileFile; }

    public static void SetIcEngineProfileFile(DataReference entity, string IcEngineProfileFile, Project project) { new ICEDataEntityWriter(entity, project).IcEngineProfileFile = IcEngineProfileFile; }

    public static string GetUserBCProfileFile(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).UserBCProfileFile; }

    public static void SetUserBCProfileFile(DataReference entity, string UserBCProfileFile, Project project) { new ICEDataEntityWriter(entity, project).UserBCProfileFile = UserBCProfileFile; }

    public static string GetUserSettingsFilePath(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).UserSettingsFilePath; }

    public static void SetUserSettingsFilePath(DataReference entity, string UserSettingsFilePath, Project project) { new ICEDataEntityWriter(entity, project).UserSettingsFilePath = UserSettingsFilePath; }

    public static string GetPreIterationJournal(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).PreIterationJournal; }

    public static void SetPreIterationJournal(DataReference entity, string PreIterationJournal, Project project) { new ICEDataEntityWriter(entity, project).PreIterationJournal = PreIterationJournal; }

    public static string GetPostIterationJournal(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).PostIterationJournal; }

    public static void SetPostIterationJournal(DataReference entity, string PostIterationJournal, Project project) { new ICEDataEntityWriter(entity, project).PostIterationJournal = PostIterationJournal; }

    public static string GetDyMSettingsFilePath(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).DyMSettingsFilePath; }

    public static void SetDyMSettingsFilePath(DataReference entity, string DyMSettingsFilePath, Project project) { new ICEDataEntityWriter(entity, project).DyMSettingsFilePath = DyMSettingsFilePath; }

    public static string GetBcSettingsFilePath(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).BcSettingsFilePath; }

    public static void SetBcSettingsFilePath(DataReference entity, string BcSettingsFilePath, Project project) { new ICEDataEntityWriter(entity, project).BcSettingsFilePath = BcSettingsFilePath; }

    public static object GetICForteSimulation(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).ICForteSimulation; }

    public static void SetICForteSimulation(DataReference entity, object ICForteSimulation, Project project) { new ICEDataEntityWriter(entity, project).ICForteSimulation = ICForteSimulation; }

    public static object GetConnections(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).Connections; }

    public static void SetConnections(DataReference entity, object Connections, Project project) { new ICEDataEntityWriter(entity, project).Connections = Connections; }

    public static string GetName(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).Name; }

    public static void SetName(DataReference entity, string Name, Project project) { new ICEDataEntityWriter(entity, project).Name = Name; }

    public static object GetDepth(DataReference entity, IReadDataModel project) { return new ICEDataEntityReader(entity, project).Depth; }

    public static void SetDepth(DataReference entity, object Depth, Project project) { new ICEDataEntityWriter(entity, project).Depth = Depth; }
    }
}
