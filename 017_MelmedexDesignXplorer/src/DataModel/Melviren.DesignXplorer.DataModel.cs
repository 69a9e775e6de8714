namespace Melmedex.DesignXplorer.DataModel {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class LocalSensitivityChartDataObjectEntityReader {
        
        public const string TypeString = "LocalSensitivityChartDataObject";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public LocalSensitivityChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != LocalSensitivityChartDataObjectEntityReader.TypeString)) {
                throw new System.ArgumentException(("Expected entity of type LocalSensitivityChartDataObject, got " + entityReference.Type), "entityReference");
            }
            this._entity = entityReference;
            _project = project;
        }
        
        public object AxesRangeMode {
            get {
                return ((object)(this._project.GetProperty(this._entity, "AxesRangeMode")));
            }
        }
        
        public DataReference XAxis {
            get {
                return ((DataReference)(this._project.GetProperty(this._entity, "XAxis")));
            }
        }
        
        public DataReference YAxis {
            get {
                return ((DataReference)(this._project.GetProperty(this._entity, "YAxis")));
            }
        }
        
        public static object GetAxesRangeMode(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityChartDataObjectEntityReader(entity, project).AxesRangeMode;
        }
        
        public static void SetAxesRangeMode(DataReference entity, object AxesRangeMode, Project project) {
            new LocalSensitivityChartDataObjectEntityWriter(entity, project).AxesRangeMode = AxesRangeMode;
        }
        
        public static DataReference GetXAxis(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityChartDataObjectEntityReader(entity, project).XAxis;
        }
        
        public static DataReference GetYAxis(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityChartDataObjectEntityReader(entity, project).YAxis;
        }
        
        public static void SetYAxis(DataReference entity, DataReference YAxis, Project project) {
            new LocalSensitivityChartDataObjectEntityWriter(entity, project).YAxis = YAxis;
        }
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class LocalSensitivityChartDataObjectEntityWriter : LocalSensitivityChartDataObjectEntityReader {
        
        private readonly Project _project;
        
        public LocalSensitivityChartDataObjectEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new object AxesRangeMode {
            get {
                return base.AxesRangeMode;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("AxesRangeMode", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new DataReference YAxis {
            get {
                return base.YAxis;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("YAxis", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class LocalSensitivityCurvesChartDataObjectEntityReader {
        
        public const string TypeString = "LocalSensitivityCurvesChartDataObject";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public LocalSensitivityCurvesChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != LocalSensitivityCurvesChartDataObjectEntityReader.TypeString)) {
                throw new System.ArgumentException(("Expected entity of type LocalSensitivityCurvesChartDataObject, got " + entityReference.Type), "entityReference");
            }
            this._entity = entityReference;
            _project = project;
        }
        
        public object AxesRangeMode {
            get {
                return ((object)(this._project.GetProperty(this._entity, "AxesRangeMode")));
            }
        }
        
        public int ChartResolution {
            get {
                return ((int)(this._project.GetProperty(this._entity, "ChartResolution")));
            }
        }
        
        public object Axes {
            get {
                return ((object)(this._project.GetProperty(this._entity, "Axes")));
            }
        }
        
        public DataReference XAxis {
            get {
                return ((DataReference)(this._project.GetProperty(this._entity, "XAxis")));
            }
        }
        
        public DataReference YAxis {
            get {
                return ((DataReference)(this._project.GetProperty(this._entity, "YAxis")));
            }
        }
        
        public Dictionary<DataReference, DataReference> Curve_Variables {
            get {
                return ((System.Collections.Generic.Dictionary<DataReference, DataReference>)(this._project.GetProperty(this._entity, "Curve_Variables")));
            }
        }
        
        public List<DataReference> Curve_DataVariables {
            get {
                return ((List<DataReference>)(this._project.GetProperty(this._entity, "Curve_DataVariables")));
            }
        }
        
        public Dictionary<DataReference, DataReference> Manuf_Variables {
            get {
                return ((System.Collections.Generic.Dictionary<DataReference, DataReference>)(this._project.GetProperty(this._entity, "Manuf_Variables")));
            }
        }
        
        public List<DataReference> Manuf_DataVariables {
            get {
                return ((List<DataReference>)(this._project.GetProperty(this._entity, "Manuf_DataVariables")));
            }
        }
        
        public DataReference ResponsePoint_Variable {
            get {
                return ((DataReference)(this._project.GetProperty(this._entity, "ResponsePoint_Variable")));
            }
        }
        
        public List<DataReference> ResponsePoint_DataVariables {
            get {
                return ((List<DataReference>)(this._project.GetProperty(this._entity, "ResponsePoint_DataVariables")));
            }
        }
        
        public Dictionary<DataReference, DataReference> StartingPoint_Variables {
            get {
                return ((System.Collections.Generic.Dictionary<DataReference, DataReference>)(this._project.GetProperty(this._entity, "StartingPoint_Variables")));
            }
        }
        
        public List<DataReference> StartingPoint_DataVariables {
            get {
                return ((List<DataReference>)(this._project.GetProperty(this._entity, "StartingPoint_DataVariables")));
            }
        }
        
        public static object GetAxesRangeMode(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).AxesRangeMode;
        }
        
        public static void SetAxesRangeMode(DataReference entity, object AxesRangeMode, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).AxesRangeMode = AxesRangeMode;
        }
        
        public static int GetChartResolution(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).ChartResolution;
        }
        
        public static void SetChartResolution(DataReference entity, int ChartResolution, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).ChartResolution = ChartResolution;
        }
        
        public static object GetAxes(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).Axes;
        }
        
        public static void SetAxes(DataReference entity, object Axes, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).Axes = Axes;
        }
        
        public static DataReference GetXAxis(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).XAxis;
        }
        
        public static void SetXAxis(DataReference entity, DataReference XAxis, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).XAxis = XAxis;
        }
        
        public static DataReference GetYAxis(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).YAxis;
        }
        
        public static void SetYAxis(DataReference entity, DataReference YAxis, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).YAxis = YAxis;
        }
        
        public static Dictionary<DataReference, DataReference> GetCurve_Variables(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).Curve_Variables;
        }
        
        public static void SetCurve_Variables(DataReference entity, Dictionary<DataReference, DataReference> Curve_Variables, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).Curve_Variables = Curve_Variables;
        }
        
        public static List<DataReference> GetCurve_DataVariables(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).Curve_DataVariables;
        }
        
        public static void SetCurve_DataVariables(DataReference entity, List<DataReference> Curve_DataVariables, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).Curve_DataVariables = Curve_DataVariables;
        }
        
        public static Dictionary<DataReference, DataReference> GetManuf_Variables(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).Manuf_Variables;
        }
        
        public static void SetManuf_Variables(DataReference entity, Dictionary<DataReference, DataReference> Manuf_Variables, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).Manuf_Variables = Manuf_Variables;
        }
        
        public static List<DataReference> GetManuf_DataVariables(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).Manuf_DataVariables;
        }
        
        public static void SetManuf_DataVariables(DataReference entity, List<DataReference> Manuf_DataVariables, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).Manuf_DataVariables = Manuf_DataVariables;
        }
        
        public static DataReference GetResponsePoint_Variable(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).ResponsePoint_Variable;
        }
        
        public static void SetResponsePoint_Variable(DataReference entity, DataReference ResponsePoint_Variable, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).ResponsePoint_Variable = ResponsePoint_Variable;
        }
        
        public static List<DataReference> GetResponsePoint_DataVariables(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).ResponsePoint_DataVariables;
        }
        
        public static void SetResponsePoint_DataVariables(DataReference entity, List<DataReference> ResponsePoint_DataVariables, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).ResponsePoint_DataVariables = ResponsePoint_DataVariables;
        }
        
        public static Dictionary<DataReference, DataReference> GetStartingPoint_Variables(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).StartingPoint_Variables;
        }
        
        public static void SetStartingPoint_Variables(DataReference entity, Dictionary<DataReference, DataReference> StartingPoint_Variables, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).StartingPoint_Variables = StartingPoint_Variables;
        }
        
        public static List<DataReference> GetStartingPoint_DataVariables(DataReference entity, IReadDataModel project) {
            return new LocalSensitivityCurvesChartDataObjectEntityReader(entity, project).StartingPoint_DataVariables;
        }
        
        public static void SetStartingPoint_DataVariables(DataReference entity, List<DataReference> StartingPoint_DataVariables, Project project) {
            new LocalSensitivityCurvesChartDataObjectEntityWriter(entity, project).StartingPoint_DataVariables = StartingPoint_DataVariables;
        }
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class LocalSensitivityCurvesChartDataObjectEntityWriter : LocalSensitivityCurvesChartDataObjectEntityReader {
        
        private readonly Project _project;
        
        public LocalSensitivityCurvesChartDataObjectEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new object AxesRangeMode {
            get {
                return base.AxesRangeMode;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("AxesRangeMode", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new int ChartResolution {
            get {
                return base.ChartResolution;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ChartResolution", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new object Axes {
            get {
                return base.Axes;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("Axes", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new DataReference XAxis {
            get {
                return base.XAxis;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("XAxis", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new DataReference YAxis {
            get {
                return base.YAxis;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("YAxis", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new Dictionary<DataReference, DataReference> Curve_Variables {
            get {
                return base.Curve_Variables;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("Curve_Variables", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new List<DataReference> Curve_DataVariables {
            get {
                return base.Curve_DataVariables;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("Curve_DataVariables", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new Dictionary<DataReference, DataReference> Manuf_Variables {
            get {
                return base.Manuf_Variables;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("Manuf_Variables", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new List<DataReference> Manuf_DataVariables {
            get {
                return base.Manuf_DataVariables;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("Manuf_DataVariables", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new DataReference ResponsePoint_Variable {
            get {
                return base.ResponsePoint_Variable;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ResponsePoint_Variable", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new List<DataReference> ResponsePoint_DataVariables {
            get {
                return base.ResponsePoint_DataVariables;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ResponsePoint_DataVariables", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new Dictionary<DataReference, DataReference> StartingPoint_Variables {
            get {
                return base.StartingPoint_Variables;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("StartingPoint_Variables", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        public new List<DataReference> StartingPoint_DataVariables {
            get {
                return base.StartingPoint_DataVariables;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("StartingPoint_DataVariables", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterRelationshipChartDataObjectEntityReader {
        
        public const string TypeString = "ParameterRelationshipChartDataObject";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public ParameterRelationshipChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != ParameterRelationshipChartDataObjectEntityReader.TypeString)) {
                throw new System.ArgumentException(("Expected entity of type ParameterRelationshipChartDataObject, got " + entityReference.Type), "entityReference");
            }
            this._entity = entityReference;
            _project = project;
        }
        
        public DataReference ParameterRelationship {
            get {
                return ((DataReference)(this._project.GetProperty(this._entity, "ParameterRelationship")));
            }
        }
        
        public static DataReference GetParameterRelationship(DataReference entity, IReadDataModel project) {
            return new ParameterRelationshipChartDataObjectEntityReader(entity, project).ParameterRelationship;
        }
        
        public static void SetParameterRelationship(DataReference entity, DataReference ParameterRelationship, Project project) {
            new ParameterRelationshipChartDataObjectEntityWriter(entity, project).ParameterRelationship = ParameterRelationship;
        }
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterRelationshipChartDataObjectEntityWriter : ParameterRelationshipChartDataObjectEntityReader {
        
        private readonly Project _project;
        
        public ParameterRelationshipChartDataObjectEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new DataReference ParameterRelationship {
            get {
                return base.ParameterRelationship;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ParameterRelationship", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
}
