using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CandidatesChartDataObjectEntityReader
    {
        public const string TypeString = "CandidatesChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CandidatesChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type CandidatesChartDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

        public bool ShowSamples
        {
            get { return (bool)_project.GetProperty(_entity, "ShowSamples"); }
        }

        public bool ShowCandidates
        {
            get { return (bool)_project.GetProperty(_entity, "ShowCandidates"); }
        }

        public bool ShowVerifiedCandidates
        {
            get { return (bool)_project.GetProperty(_entity, "ShowVerifiedCandidates"); }
        }

        public bool ShowStartingPoint
        {
            get { return (bool)_project.GetProperty(_entity, "ShowStartingPoint"); }
        }

        public bool ShowCustomCandidates
        {
            get { return (bool)_project.GetProperty(_entity, "ShowCustomCandidates"); }
        }

        public Object CandidatesColoringMethod
        {
            get { return _project.GetProperty(_entity, "CandidatesColoringMethod"); }
        }

        public bool HasSamples
        {
            get { return (bool)_project.GetProperty(_entity, "HasSamples"); }
        }

        public bool HasCandidates
        {
            get { return (bool)_project.GetProperty(_entity, "HasCandidates"); }
        }

        public bool HasVerifiedCandidates
        {
            get { return (bool)_project.GetProperty(_entity, "HasVerifiedCandidates"); }
        }

        public bool HasStartingPoint
        {
            get { return (bool)_project.GetProperty(_entity, "HasStartingPoint"); }
        }

        public bool HasCustomCandidates
        {
            get { return (bool)_project.GetProperty(_entity, "HasCustomCandidates"); }
        }

        public static bool GetShowSamples(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).ShowSamples; }

        public static void SetShowSamples(DataReference entity, bool ShowSamples, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).ShowSamples = ShowSamples; }

        public static bool GetShowCandidates(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).ShowCandidates; }

        public static void SetShowCandidates(DataReference entity, bool ShowCandidates, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).ShowCandidates = ShowCandidates; }

        public static bool GetShowVerifiedCandidates(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).ShowVerifiedCandidates; }

        public static void SetShowVerifiedCandidates(DataReference entity, bool ShowVerifiedCandidates, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).ShowVerifiedCandidates = ShowVerifiedCandidates; }

        public static bool GetShowStartingPoint(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).ShowStartingPoint; }

        public static void SetShowStartingPoint(DataReference entity, bool ShowStartingPoint, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).ShowStartingPoint = ShowStartingPoint; }

        public static bool GetShowCustomCandidates(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).ShowCustomCandidates; }

        public static void SetShowCustomCandidates(DataReference entity, bool ShowCustomCandidates, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).ShowCustomCandidates = ShowCustomCandidates; }

        public static Object GetCandidatesColoringMethod(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).CandidatesColoringMethod; }

        public static void SetCandidatesColoringMethod(DataReference entity, Object CandidatesColoringMethod, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).CandidatesColoringMethod = CandidatesColoringMethod; }

        public static bool GetHasSamples(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).HasSamples; }

        public static void SetHasSamples(DataReference entity, bool HasSamples, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).HasSamples = HasSamples; }

        public static bool GetHasCandidates(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).HasCandidates; }

        public static void SetHasCandidates(DataReference entity, bool HasCandidates, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).HasCandidates = HasCandidates; }

        public static bool GetHasVerifiedCandidates(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).HasVerifiedCandidates; }

        public static void SetHasVerifiedCandidates(DataReference entity, bool HasVerifiedCandidates, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).HasVerifiedCandidates = HasVerifiedCandidates; }

        public static bool GetHasStartingPoint(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).HasStartingPoint; }

        public static void SetHasStartingPoint(DataReference entity, bool HasStartingPoint, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).HasStartingPoint = HasStartingPoint; }

        public static bool GetHasCustomCandidates(DataReference entity, IReadDataModel project) { return new CandidatesChartDataObjectEntityReader(entity, project).HasCustomCandidates; }

        public static void SetHasCustomCandidates(DataReference entity, bool HasCustomCandidates, Project project) { new CandidatesChartDataObjectEntityWriter(entity, project).HasCustomCandidates = HasCustomCandidates; }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CandidatesChartDataObjectEntityWriter : CandidatesChartDataObjectEntityReader
    {
        private readonly Project _project;

        public CandidatesChartDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new bool ShowSamples
        {
            get { return base.ShowSamples; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "ShowSamples", value } }); }
        }

        public new bool ShowCandidates
        {
            get { return base.ShowCandidates; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "ShowCandidates", value } }); }
        }

        public new bool ShowVerifiedCandidates
        {
            get { return base.ShowVerifiedCandidates; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "ShowVerifiedCandidates", value } }); }
        }

        public new bool ShowStartingPoint
        {
            get { return base.ShowStartingPoint; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "ShowStartingPoint", value } }); }
        }

        public new bool ShowCustomCandidates
        {
            get { return base.ShowCustomCandidates; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "ShowCustomCandidates", value } }); }
        }

        public new Object CandidatesColoringMethod
        {
            get { return base.CandidatesColoringMethod; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "CandidatesColoringMethod", value } }); }
        }

        public new bool HasSamples
        {
            get { return base.HasSamples; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "HasSamples", value } }); }
        }

        public new bool HasCandidates
        {
            get { return base.HasCandidates; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "HasCandidates", value } }); }
        }

        public new bool HasVerifiedCandidates
        {
            get { return base.HasVerifiedCandidates; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "HasVerifiedCandidates", value } }); }
        }

        public new bool HasStartingPoint
        {
            get { return base.HasStartingPoint; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "HasStartingPoint", value } }); }
        }

        public new bool HasCustomCandidates
        {
            get { return base.HasCustomCandidates; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "HasCustomCandidates", value } }); }
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConvergenceCriteriaChartDataObjectEntityReader
    {
        public const string TypeString = "ConvergenceCriteriaChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ConvergenceCriteriaChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type ConvergenceCriteriaChartDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConvergenceCriteriaChartDataObjectEntityWriter : ConvergenceCriteriaChartDataObjectEntityReader
    {
        private readonly Project _project;

        public ConvergenceCriteriaChartDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConvergenceCurvesChartDataObjectEntityReader
    {
        public const string TypeString = "ConvergenceCurvesChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ConvergenceCurvesChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type ConvergenceCurvesChartDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

        public DataReference XAxis
        {
            get { return (DataReference)_project.GetProperty(_entity, "XAxis"); }
        }

        public DataReference YLeftAxis
        {
            get { return (DataReference)_project.GetProperty(_entity, "YLeftAxis"); }
        }

        public List<DataReference> DataVariables
        {
            get { return (List<DataReference>)_project.GetProperty(_entity, "DataVariables"); }
        }

        public Dictionary<DataReference, DataReference> CurveVariables
        {
            get { return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "CurveVariables"); }
        }

        public Dictionary<DataReference, DataReference> ThresholdVariables
        {
            get { return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "ThresholdVariables"); }
        }

        public List<DataReference> AddCurveVariables
        {
            get { return (List<DataReference>)_project.GetProperty(_entity, "AddCurveVariables"); }
        }

        public static DataReference GetXAxis(DataReference entity, IReadDataModel project) { return new ConvergenceCurvesChartDataObjectEntityReader(entity, project).XAxis; }

        public static void SetXAxis(DataReference entity, DataReference XAxis, Project project) { new ConvergenceCurvesChartDataObjectEntityWriter(entity, project).XAxis = XAxis; }

        public static DataReference GetYLeftAxis(DataReference entity, IReadDataModel project) { return new ConvergenceCurvesChartDataObjectEntityReader(entity, project).YLeftAxis; }

        public static void SetYLeftAxis(DataReference entity, DataReference YLeftAxis, Project project) { new ConvergenceCurvesChartDataObjectEntityWriter(entity, project).YLeftAxis = YLeftAxis; }

        public static List<DataReference> GetDataVariables(DataReference entity, IReadDataModel project) { return new ConvergenceCurvesChartDataObjectEntityReader(entity, project).DataVariables; }

        public static void SetDataVariables(DataReference entity, List<DataReference> DataVariables, Project project) { new ConvergenceCurvesChartDataObjectEntityWriter(entity, project).DataVariables = DataVariables; }

        public static Dictionary<DataReference, DataReference> GetCurveVariables(DataReference entity, IReadDataModel project) { return new ConvergenceCurvesChartDataObjectEntityReader(entity, project).CurveVariables; }

        public static void SetCurveVariables(DataReference entity, Dictionary<DataReference, DataReference> CurveVariables, Project project) { new ConvergenceCurvesChartDataObjectEntityWriter(entity, project).CurveVariables = CurveVariables; }

        public static Dictionary<DataReference, DataReference> GetThresholdVariables(DataReference entity, IReadDataModel project) { return new ConvergenceCurvesChartDataObjectEntityReader(entity, project).ThresholdVariables; }

        public static void SetThresholdVariables(DataReference entity, Dictionary<DataReference, DataReference> ThresholdVariables, Project project) { new ConvergenceCurvesChartDataObjectEntityWriter(entity, project).ThresholdVariables = ThresholdVariables; }

        public static List<DataReference> GetAddCurveVariables(DataReference entity, IReadDataModel project) { return new ConvergenceCurvesChartDataObjectEntityReader(entity, project).AddCurveVariables; }

        public static void SetAddCurveVariables(DataReference entity, List<DataReference> AddCurveVariables, Project project) { new ConvergenceCurvesChartDataObjectEntityWriter(entity, project).AddCurveVariables = AddCurveVariables; }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConvergenceCurvesChartDataObjectEntityWriter : ConvergenceCurvesChartDataObjectEntityReader
    {
        private readonly Project _project;

        public ConvergenceCurvesChartDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference XAxis
        {
            get { return base.XAxis; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "XAxis", value } }); }
        }

        public new DataReference YLeftAxis
        {
            get { return base.YLeftAxis; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "YLeftAxis", value } }); }
        }

        public new List<DataReference> DataVariables
        {
            get { return base.DataVariables; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "DataVariables", value } }); }
        }

        public new Dictionary<DataReference, DataReference> CurveVariables
        {
            get { return base.CurveVariables; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "CurveVariables", value } }); }
        }

        public new Dictionary<DataReference, DataReference> ThresholdVariables
        {
            get { return base.ThresholdVariables; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "ThresholdVariables", value } }); }
        }

        public new List<DataReference> AddCurveVariables
        {
            get { return base.AddCurveVariables; }
            set { _project.SetProperties(_entity, new Dictionary<string, Object> { { "AddCurveVariables", value } }); }
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CorrelationChartDataObjectEntityReader
    {
        public const string TypeString = "CorrelationChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CorrelationChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type CorrelationChartDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CorrelationChartDataObjectEntityWriter : CorrelationChartDataObjectEntityReader
    {
        private readonly Project _project;

        public CorrelationChartDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
