namespace Melmedex.DesignXplorer.DataModel {
    
    // Melmedex.DesignXplorer.DataModel.ParameterStatisticsDataObject
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterStatisticsDataObjectEntityReader {
        
        public const string TypeString = "ParameterStatisticsDataObject";
        
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        public ParameterStatisticsDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(string.Format("Expected entity of type ParameterStatisticsDataObject, got {0}", entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public Melmedex.Core.DataModel.DataReference Parameter {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "Parameter")));
            }
        }
        
        public Melmedex.Core.DataModel.DataReference Model {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "Model")));
            }
        }
        
        public object TableType {
            get {
                return _project.GetProperty(_entity, "TableType");
            }
        }
        
        public double Mean {
            get {
                return ((double)(_project.GetProperty(_entity, "Mean")));
            }
        }
        
        public double StandardDeviation {
            get {
                return ((double)(_project.GetProperty(_entity, "StandardDeviation")));
            }
        }
        
        public double Skewness {
            get {
                return ((double)(_project.GetProperty(_entity, "Skewness")));
            }
        }
        
        public double Kurtosis {
            get {
                return ((double)(_project.GetProperty(_entity, "Kurtosis")));
            }
        }
        
        public double Entropy {
            get {
                return ((double)(_project.GetProperty(_entity, "Entropy")));
            }
        }
        
        public double SignalNoiseSmall {
            get {
                return ((double)(_project.GetProperty(_entity, "SignalNoiseSmall")));
            }
        }
        
        public double SignalNoiseNominal {
            get {
                return ((double)(_project.GetProperty(_entity, "SignalNoiseNominal")));
            }
        }
        
        public double SignalNoiseLarge {
            get {
                return ((double)(_project.GetProperty(_entity, "SignalNoiseLarge")));
            }
        }
        
        public double SigmaMinimum {
            get {
                return ((double)(_project.GetProperty(_entity, "SigmaMinimum")));
            }
        }
        
        public double SigmaMaximum {
            get {
                return ((double)(_project.GetProperty(_entity, "SigmaMaximum")));
            }
        }
        
        public double QuantileMinimum {
            get {
                return ((double)(_project.GetProperty(_entity, "QuantileMinimum")));
            }
        }
        
        public double QuantileMaximum {
            get {
                return ((double)(_project.GetProperty(_entity, "QuantileMaximum")));
            }
        }
        
        public double ProbabilityMinimum {
            get {
                return ((double)(_project.GetProperty(_entity, "ProbabilityMinimum")));
            }
        }
        
        public double ProbabilityMaximum {
            get {
                return ((double)(_project.GetProperty(_entity, "ProbabilityMaximum")));
            }
        }
        
        public Melmedex.Core.DataModel.DataReference ProbabilityTable {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "ProbabilityTable")));
            }
        }
        
        public Melmedex.Core.DataModel.DataReference InvProbabilityTable {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "InvProbabilityTable")));
            }
        }
        
        public Melmedex.Core.DataModel.DataReference StatisticsChart {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "StatisticsChart")));
            }
        }
        
        public static Melmedex.Core.DataModel.DataReference GetParameter(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).Parameter;
        }
        
        public static void SetParameter(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference Parameter, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).Parameter = Parameter;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetModel(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).Model;
        }
        
        public static void SetModel(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).Model = Model;
        }
        
        public static object GetTableType(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).TableType;
        }
        
        public static void SetTableType(Melmedex.Core.DataModel.DataReference entity, object TableType, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).TableType = TableType;
        }
        
        public static double GetMean(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).Mean;
        }
        
        public static void SetMean(Melmedex.Core.DataModel.DataReference entity, double Mean, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).Mean = Mean;
        }
        
        public static double GetStandardDeviation(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).StandardDeviation;
        }
        
        public static void SetStandardDeviation(Melmedex.Core.DataModel.DataReference entity, double StandardDeviation, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).StandardDeviation = StandardDeviation;
        }
        
        public static double GetSkewness(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).Skewness;
        }
        
        public static void SetSkewness(Melmedex.Core.DataModel.DataReference entity, double Skewness, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).Skewness = Skewness;
        }
        
        public static double GetKurtosis(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).Kurtosis;
        }
        
        public static void SetKurtosis(Melmedex.Core.DataModel.DataReference entity, double Kurtosis, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).Kurtosis = Kurtosis;
        }
        
        public static double GetEntropy(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).Entropy;
        }
        
        public static void SetEntropy(Melmedex.Core.DataModel.DataReference entity, double Entropy, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).Entropy = Entropy;
        }
        
        public static double GetSignalNoiseSmall(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).SignalNoiseSmall;
        }
        
        public static void SetSignalNoiseSmall(Melmedex.Core.DataModel.DataReference entity, double SignalNoiseSmall, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).SignalNoiseSmall = SignalNoiseSmall;
        }
        
        public static double GetSignalNoiseNominal(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).SignalNoiseNominal;
        }
        
        public static void SetSignalNoiseNominal(Melmedex.Core.DataModel.DataReference entity, double SignalNoiseNominal, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).SignalNoiseNominal = SignalNoiseNominal;
        }
        
        public static double GetSignalNoiseLarge(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).SignalNoiseLarge;
        }
        
        public static void SetSignalNoiseLarge(Melmedex.Core.DataModel.DataReference entity, double SignalNoiseLarge, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).SignalNoiseLarge = SignalNoiseLarge;
        }
        
        public static double GetSigmaMinimum(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).SigmaMinimum;
        }
        
        public static void SetSigmaMinimum(Melmedex.Core.DataModel.DataReference entity, double SigmaMinimum, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).SigmaMinimum = SigmaMinimum;
        }
        
        public static double GetSigmaMaximum(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).SigmaMaximum;
        }
        
        public static void SetSigmaMaximum(Melmedex.Core.DataModel.DataReference entity, double SigmaMaximum, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).SigmaMaximum = SigmaMaximum;
        }
        
        public static double GetQuantileMinimum(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).QuantileMinimum;
        }
        
        public static void SetQuantileMinimum(Melmedex.Core.DataModel.DataReference entity, double QuantileMinimum, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).QuantileMinimum = QuantileMinimum;
        }
        
        public static double GetQuantileMaximum(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).QuantileMaximum;
        }
        
        public static void SetQuantileMaximum(Melmedex.Core.DataModel.DataReference entity, double QuantileMaximum, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).QuantileMaximum = QuantileMaximum;
        }
        
        public static double GetProbabilityMinimum(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).ProbabilityMinimum;
        }
        
        public static void SetProbabilityMinimum(Melmedex.Core.DataModel.DataReference entity, double ProbabilityMinimum, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).ProbabilityMinimum = ProbabilityMinimum;
        }
        
        public static double GetProbabilityMaximum(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).ProbabilityMaximum;
        }
        
        public static void SetProbabilityMaximum(Melmedex.Core.DataModel.DataReference entity, double ProbabilityMaximum, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).ProbabilityMaximum = ProbabilityMaximum;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetProbabilityTable(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).ProbabilityTable;
        }
        
        public static void SetProbabilityTable(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference ProbabilityTable, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).ProbabilityTable = ProbabilityTable;
        }

        public static Melmedex.Core.DataModel.DataReference GetInvProbabilityTable(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).InvProbabilityTable;
        }
        
        public static void SetInvProbabilityTable(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference InvProbabilityTable, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).InvProbabilityTable = InvProbabilityTable;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetStatisticsChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParameterStatisticsDataObjectEntityReader(entity, project).StatisticsChart;
        }
        
        public static void SetStatisticsChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference StatisticsChart, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParameterStatisticsDataObjectEntityWriter(entity, project).StatisticsChart = StatisticsChart;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterStatisticsDataObjectEntityWriter : ParameterStatisticsDataObjectEntityReader {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        public ParameterStatisticsDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new Melmedex.Core.DataModel.DataReference Parameter {
            get {
                return base.Parameter;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Parameter", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new Melmedex.Core.DataModel.DataReference Model {
            get {
                return base.Model;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Model", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object TableType {
            get {
                return base.TableType;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("TableType", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double Mean {
            get {
                return base.Mean;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Mean", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double StandardDeviation {
            get {
                return base.StandardDeviation;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("StandardDeviation", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double Skewness {
            get {
                return base.Skewness;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Skewness", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double Kurtosis {
            get {
                return base.Kurtosis;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Kurtosis", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double Entropy {
            get {
                return base.Entropy;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Entropy", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double SignalNoiseSmall {
            get {
                return base.SignalNoiseSmall;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("SignalNoiseSmall", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double SignalNoiseNominal {
            get {
                return base.SignalNoiseNominal;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("SignalNoiseNominal", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double SignalNoiseLarge {
            get {
                return base.SignalNoiseLarge;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("SignalNoiseLarge", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double SigmaMinimum {
            get {
                return base.SigmaMinimum;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("SigmaMinimum", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double SigmaMaximum {
            get {
                return base.SigmaMaximum;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("SigmaMaximum", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double QuantileMinimum {
            get {
                return base.QuantileMinimum;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("QuantileMinimum", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double QuantileMaximum {
            get {
                return base.QuantileMaximum;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("QuantileMaximum", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double ProbabilityMinimum {
            get {
                return base.ProbabilityMinimum;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ProbabilityMinimum", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double ProbabilityMaximum {
            get {
                return base.ProbabilityMaximum;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ProbabilityMaximum", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new Melmedex.Core.DataModel.DataReference ProbabilityTable {
            get {
                return base.ProbabilityTable;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ProbabilityTable", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new Melmedex.Core.DataModel.DataReference InvProbabilityTable {
            get {
                return base.InvProbabilityTable;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("InvProbabilityTable", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new Melmedex.Core.DataModel.DataReference StatisticsChart {
            get {
                return base.StatisticsChart;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("StatisticsChart", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
