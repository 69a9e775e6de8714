using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.IcePak.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultSummaryDataObjectEntityReader
    {
        public const string TypeString = "ResultSummaryDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Constructs a new reader object that can read properties from a ResultSummaryDataObject object.
        /// </summary>
        public ResultSummaryDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ResultSummaryDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        public string SolutionID => (string)_project.GetProperty(_entity, "SolutionID");
        public double Time => (double)_project.GetProperty(_entity, "Time");
        public string Object => (string)_project.GetProperty(_entity, "Object");
        public string Section => (string)_project.GetProperty(_entity, "Section");
        public string Sides => (string)_project.GetProperty(_entity, "Sides");
        public string Value => (string)_project.GetProperty(_entity, "Value");
        public double Min => (double)_project.GetProperty(_entity, "Min");
        public double Max => (double)_project.GetProperty(_entity, "Max");
        public double Mean => (double)_project.GetProperty(_entity, "Mean");
        public double Stdev => (double)_project.GetProperty(_entity, "Stdev");
        public double Total => (double)_project.GetProperty(_entity, "Total");
        public string AreaRVolume => (string)_project.GetProperty(_entity, "AreaRVolume");
        public string Mesh => (string)_project.GetProperty(_entity, "Mesh");

        public static string GetSolutionID(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).SolutionID;
        public static void SetSolutionID(DataReference entity, string SolutionID, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).SolutionID = SolutionID;
        public static double GetTime(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Time;
        public static void SetTime(DataReference entity, double Time, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Time = Time;
        public static string GetObject(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Object;
        public static void SetObject(DataReference entity, string Object, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Object = Object;
        public static string GetSection(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Section;
        public static void SetSection(DataReference entity, string Section, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Section = Section;
        public static string GetSides(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Sides;
        public static void SetSides(DataReference entity, string Sides, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Sides = Sides;
        public static string GetValue(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Value;
        public static void SetValue(DataReference entity, string Value, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Value = Value;
        public static double GetMin(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Min;
        public static void SetMin(DataReference entity, double Min, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Min = Min;
        public static double GetMax(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Max;
        public static void SetMax(DataReference entity, double Max, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Max = Max;
        public static double GetMean(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Mean;
        public static void SetMean(DataReference entity, double Mean, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Mean = Mean;
        public static double GetStdev(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Stdev;
        public static void SetStdev(DataReference entity, double Stdev, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Stdev = Stdev;
        public static double GetTotal(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Total;
        public static void SetTotal(DataReference entity, double Total, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Total = Total;
        public static string GetAreaRVolume(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).AreaRVolume;
        public static void SetAreaRVolume(DataReference entity, string AreaRVolume, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).AreaRVolume = AreaRVolume;
        public static string GetMesh(DataReference entity, IReadDataModel project)
            => new ResultSummaryDataObjectEntityReader(entity, project).Mesh;
        public static void SetMesh(DataReference entity, string Mesh, Project project)
            => new ResultSummaryDataObjectEntityWriter(entity, project).Mesh = Mesh;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultSummaryDataObjectEntityWriter : ResultSummaryDataObjectEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Constructs a new writer object that can read AND write properties from a ResultSummaryDataObject object.
        /// </summary>
        public ResultSummaryDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new string SolutionID
        {
            get => base.SolutionID;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"SolutionID", value}});
        }
        public new double Time
        {
            get => base.Time;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Time", value}});
        }
        public new string Object
        {
            get => base.Object;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Object", value}});
        }
        public new string Section
        {
            get => base.Section;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Section", value}});
        }
        public new string Sides
        {
            get => base.Sides;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Sides", value}});
        }
        public new string Value
        {
            get => base.Value;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Value", value}});
        }
        public new double Min
        {
            get => base.Min;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Min", value}});
        }
        public new double Max
        {
            get => base.Max;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Max", value}});
        }
        public new double Mean
        {
            get => base.Mean;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Mean", value}});
        }
        public new double Stdev
        {
            get => base.Stdev;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Stdev", value}});
        }
        public new double Total
        {
            get => base.Total;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Total", value}});
        }
        public new string AreaRVolume
        {
            get => base.AreaRVolume;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"AreaRVolume", value}});
        }
        public new string Mesh
        {
            get => base.Mesh;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"Mesh", value}});
        }
    }
}
namespace Melmedex.IcePak.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupDataObjectEntityReader
    {
        public const string TypeString = "SetupDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Constructs a new reader object that can read properties from a SetupDataObject object.
        /// </summary>
        public SetupDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SetupDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        public string StandaloneStatusQuery => (string)_project.GetProperty(_entity, "StandaloneStatusQuery");
        public string WorkingDirectory => (string)_project.GetProperty(_entity, "WorkingDirectory");
        public DataReference XmlFile => (DataReference)_project.GetProperty(_entity, "XmlFile");
        public object ConnectionGuid => _project.GetProperty(_entity, "ConnectionGuid");
        public string InputType => (string)_project.GetProperty(_entity, "InputType");
        public object State => _project.GetProperty(_entity, "State");
        public object WorkbenchColorScheme => _project.GetProperty(_entity, "WorkbenchColorScheme");

        public static string GetStandaloneStatusQuery(DataReference entity, IReadDataModel project)
            => new SetupDataObjectEntityReader(entity, project).StandaloneStatusQuery;
        public static void SetStandaloneStatusQuery(DataReference entity, string StandaloneStatusQuery, Project project)
            => new SetupDataObjectEntityWriter(entity, project).StandaloneStatusQuery = StandaloneStatusQuery;
        public static string GetWorkingDirectory(DataReference entity, IReadDataModel project)
            => new SetupDataObjectEntityReader(entity, project).WorkingDirectory;
        public static void SetWorkingDirectory(DataReference entity, string WorkingDirectory, Project project)
            => new SetupDataObjectEntityWriter(entity, project).WorkingDirectory = WorkingDirectory;
        public static DataReference GetXmlFile(DataReference entity, IReadDataModel project)
            => new SetupDataObjectEntityReader(entity, project).XmlFile;
        public static void SetXmlFile(DataReference entity, DataReference XmlFile, Project project)
            => new SetupDataObjectEntityWriter(entity, project).XmlFile = XmlFile;
        public static object GetConnectionGuid(DataReference entity, IReadDataModel project)
            => new SetupDataObjectEntityReader(entity, project).ConnectionGuid;
        public static void SetConnectionGuid(DataReference entity, object ConnectionGuid, Project project)
            => new SetupDataObjectEntityWriter(entity, project).ConnectionGuid = ConnectionGuid;
        public static string GetInputType(DataReference entity, IReadDataModel project)
            => new SetupDataObjectEntityReader(entity, project).InputType;
        public static void SetInputType(DataReference entity, string InputType, Project project)
            => new SetupDataObjectEntityWriter(entity, project).InputType = InputType;
        public static object GetState(DataReference entity, IReadDataModel project)
            => new SetupDataObjectEntityReader(entity, project).State;
        public static void SetState(DataReference entity, object State, Project project)
            => new SetupDataObjectEntityWriter(entity, project).State = State;
        public static object GetWorkbenchColorScheme(DataReference entity, IReadDataModel project)
            => new SetupDataObjectEntityReader(entity, project).WorkbenchColorScheme;
        public static void SetWorkbenchColorScheme(DataReference entity, object WorkbenchColorScheme, Project project)
            => new SetupDataObjectEntityWriter(entity, project).WorkbenchColorScheme = WorkbenchColorScheme;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupDataObjectEntityWriter : SetupDataObjectEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Constructs a new writer object that can read AND write properties from a SetupDataObject object.
        /// </summary>
        public SetupDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new string StandaloneStatusQuery
        {
            get => base.StandaloneStatusQuery;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"StandaloneStatusQuery", value}});
        }
        public new string WorkingDirectory
        {
            get => base.WorkingDirectory;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"WorkingDirectory", value}});
        }
        public new DataReference XmlFile
        {
            get => base.XmlFile;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"XmlFile", value}});
        }
        public new object ConnectionGuid
        {
            get => base.ConnectionGuid;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"ConnectionGuid", value}});
        }
        public new string InputType
        {
            get => base.InputType;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"InputType", value}});
        }
        public new object State
        {
            get => base.State;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"State", value}});
        }
        public new object WorkbenchColorScheme
        {
            get => base.WorkbenchColorScheme;
            set => _project.SetProperties(_entity, new Dictionary<string, object>{{"WorkbenchColorScheme", value}});
        }
    }
}
