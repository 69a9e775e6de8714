namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionConnectionsDataObjectEntityReader
    {
        public const string TypeString = "SolutionConnectionsDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SolutionConnectionsDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SolutionConnectionsDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public string StandaloneStatusQuery
        {
            get { return (string)_project.GetProperty(_entity, "StandaloneStatusQuery"); }
        }

        public string FinalSCLFile
        {
            get { return (string)_project.GetProperty(_entity, "FinalSCLFile"); }
        }

        public string FinalSCRFile
        {
            get { return (string)_project.GetProperty(_entity, "FinalSCRFile"); }
        }

        public DataReference SetupProvider
        {
            get { return (DataReference)_project.GetProperty(_entity, "SetupProvider"); }
        }

        public int ShutdownCode
        {
            get { return (int)_project.GetProperty(_entity, "ShutdownCode"); }
        }

        public string SystemCouplingErrorMessage
        {
            get { return (string)_project.GetProperty(_entity, "SystemCouplingErrorMessage"); }
        }

        public Dictionary<string, string> NameDisplayNameMap
        {
            get { return (Dictionary<string, string>)_project.GetProperty(_entity, "NameDisplayNameMap"); }
        }

        public static string GetStandaloneStatusQuery(DataReference entity, IReadDataModel project)
        {
            return new SolutionConnectionsDataObjectEntityReader(entity, project).StandaloneStatusQuery;
        }

        public static void SetStandaloneStatusQuery(DataReference entity, string StandaloneStatusQuery, Project project)
        {
            new SolutionConnectionsDataObjectEntityWriter(entity, project).StandaloneStatusQuery = StandaloneStatusQuery;
        }

        public static string GetFinalSCLFile(DataReference entity, IReadDataModel project)
        {
            return new SolutionConnectionsDataObjectEntityReader(entity, project).FinalSCLFile;
        }

        public static void SetFinalSCLFile(DataReference entity, string FinalSCLFile, Project project)
        {
            new SolutionConnectionsDataObjectEntityWriter(entity, project).FinalSCLFile = FinalSCLFile;
        }

        public static string GetFinalSCRFile(DataReference entity, IReadDataModel project)
        {
            return new SolutionConnectionsDataObjectEntityReader(entity, project).FinalSCRFile;
        }

        public static void SetFinalSCRFile(DataReference entity, string FinalSCRFile, Project project)
        {
            new SolutionConnectionsDataObjectEntityWriter(entity, project).FinalSCRFile = FinalSCRFile;
        }

        public static DataReference GetSetupProvider(DataReference entity, IReadDataModel project)
        {
            return new SolutionConnectionsDataObjectEntityReader(entity, project).SetupProvider;
        }

        public static void SetSetupProvider(DataReference entity, DataReference SetupProvider, Project project)
        {
            new SolutionConnectionsDataObjectEntityWriter(entity, project).SetupProvider = SetupProvider;
        }

        public static int GetShutdownCode(DataReference entity, IReadDataModel project)
        {
            return new SolutionConnectionsDataObjectEntityReader(entity, project).ShutdownCode;
        }

        public static void SetShutdownCode(DataReference entity, int ShutdownCode, Project project)
        {
            new SolutionConnectionsDataObjectEntityWriter(entity, project).ShutdownCode = ShutdownCode;
        }

        public static string GetSystemCouplingErrorMessage(DataReference entity, IReadDataModel project)
        {
            return new SolutionConnectionsDataObjectEntityReader(entity, project).SystemCouplingErrorMessage;
        }

        public static void SetSystemCouplingErrorMessage(DataReference entity, string SystemCouplingErrorMessage, Project project)
        {
            new SolutionConnectionsDataObjectEntityWriter(entity, project).SystemCouplingErrorMessage = SystemCouplingErrorMessage;
        }

        public static Dictionary<string, string> GetNameDisplayNameMap(DataReference entity, IReadDataModel project)
        {
            return new SolutionConnectionsDataObjectEntityReader(entity, project).NameDisplayNameMap;
        }

        public static void SetNameDisplayNameMap(DataReference entity, Dictionary<string, string> NameDisplayNameMap, Project project)
        {
            new SolutionConnectionsDataObjectEntityWriter(entity, project).NameDisplayNameMap = NameDisplayNameMap;
        }
    }
}
