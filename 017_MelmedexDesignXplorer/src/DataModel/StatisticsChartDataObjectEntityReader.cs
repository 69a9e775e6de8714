/* THIS IS AN AUTO-GENERATED FILE. CHANGES TO THIS FILE MAY CAUSE INCORRECT BEHAVIOR AND WILL BE LOST IF THE CODE IS REGENERATED. */

namespace Melmedex.DesignXplorer.DataModel {
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class StatisticsChartDataObjectEntityReader {

        public const string TypeString = "StatisticsChartDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public StatisticsChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type StatisticsChartDataObject, got " + entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public object FittingDistributionType {
            get {
                return _project.GetProperty(_entity, "FittingDistributionType");
            }
        }

        public DataReference Parameter {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "Parameter")));
            }
        }

        public DataReference XAxis {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "XAxis")));
            }
        }

        public DataReference YLeftAxis {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "YLeftAxis")));
            }
        }

        public DataReference YRightAxis {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "YRightAxis")));
            }
        }

        public DataReference PDF_Variable {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "PDF_Variable")));
            }
        }

        public DataReference CDF_Variable {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "CDF_Variable")));
            }
        }

        public DataReference CDFScatter_Variable {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "CDFScatter_Variable")));
            }
        }

        public DataReference PDFApproximate_Variable {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "PDFApproximate_Variable")));
            }
        }

        public DataReference CDFApproximate_Variable {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "CDFApproximate_Variable")));
            }
        }

        public System.Collections.Generic.List<DataReference> PDF_DataVariables {
            get {
                return ((System.Collections.Generic.List<DataReference>)(_project.GetProperty(_entity, "PDF_DataVariables")));
            }
        }

        public System.Collections.Generic.List<DataReference> CDF_DataVariables {
            get {
                return ((System.Collections.Generic.List<DataReference>)(_project.GetProperty(_entity, "CDF_DataVariables")));
            }
        }

        public System.Collections.Generic.List<DataReference> CDFScatter_DataVariables {
            get {
                return ((System.Collections.Generic.List<DataReference>)(_project.GetProperty(_entity, "CDFScatter_DataVariables")));
            }
        }

        public System.Collections.Generic.List<DataReference> PDFApproximate_DataVariables {
            get {
                return ((System.Collections.Generic.List<DataReference>)(_project.GetProperty(_entity, "PDFApproximate_DataVariables")));
            }
        }

        public System.Collections.Generic.List<DataReference> CDFApproximate_DataVariables {
            get {
                return ((System.Collections.Generic.List<DataReference>)(_project.GetProperty(_entity, "CDFApproximate_DataVariables")));
            }
        }

        public static object GetFittingDistributionType(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).FittingDistributionType;
        }

        public static void SetFittingDistributionType(DataReference entity, object FittingDistributionType, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).FittingDistributionType = FittingDistributionType;
        }

        public static DataReference GetParameter(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).Parameter;
        }

        public static void SetParameter(DataReference entity, DataReference Parameter, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).Parameter = Parameter;
        }

        public static DataReference GetXAxis(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).XAxis;
        }

        public static void SetXAxis(DataReference entity, DataReference XAxis, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).XAxis = XAxis;
        }

        public static DataReference GetYLeftAxis(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).YLeftAxis;
        }

        public static void SetYLeftAxis(DataReference entity, DataReference YLeftAxis, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).YLeftAxis = YLeftAxis;
        }

        public static DataReference GetYRightAxis(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).YRightAxis;
        }

        public static void SetYRightAxis(DataReference entity, DataReference YRightAxis, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).YRightAxis = YRightAxis;
        }

        public static DataReference GetPDF_Variable(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).PDF_Variable;
        }

        public static void SetPDF_Variable(DataReference entity, DataReference PDF_Variable, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).PDF_Variable = PDF_Variable;
        }

        public static DataReference GetCDF_Variable(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).CDF_Variable;
        }

        public static void SetCDF_Variable(DataReference entity, DataReference CDF_Variable, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).CDF_Variable = CDF_Variable;
        }

        public static DataReference GetCDFScatter_Variable(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).CDFScatter_Variable;
        }

        public static void SetCDFScatter_Variable(DataReference entity, DataReference CDFScatter_Variable, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).CDFScatter_Variable = CDFScatter_Variable;
        }

        public static DataReference GetPDFApproximate_Variable(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).PDFApproximate_Variable;
        }

        public static void SetPDFApproximate_Variable(DataReference entity, DataReference PDFApproximate_Variable, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).PDFApproximate_Variable = PDFApproximate_Variable;
        }

        public static DataReference GetCDFApproximate_Variable(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).CDFApproximate_Variable;
        }

        public static void SetCDFApproximate_Variable(DataReference entity, DataReference CDFApproximate_Variable, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).CDFApproximate_Variable = CDFApproximate_Variable;
        }

        public static System.Collections.Generic.List<DataReference> GetPDF_DataVariables(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).PDF_DataVariables;
        }

        public static void SetPDF_DataVariables(DataReference entity, System.Collections.Generic.List<DataReference> PDF_DataVariables, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).PDF_DataVariables = PDF_DataVariables;
        }

        public static System.Collections.Generic.List<DataReference> GetCDF_DataVariables(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).CDF_DataVariables;
        }

        public static void SetCDF_DataVariables(DataReference entity, System.Collections.Generic.List<DataReference> CDF_DataVariables, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).CDF_DataVariables = CDF_DataVariables;
        }

        public static System.Collections.Generic.List<DataReference> GetCDFScatter_DataVariables(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).CDFScatter_DataVariables;
        }

        public static void SetCDFScatter_DataVariables(DataReference entity, System.Collections.Generic.List<DataReference> CDFScatter_DataVariables, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).CDFScatter_DataVariables = CDFScatter_DataVariables;
        }

        public static System.Collections.Generic.List<DataReference> GetPDFApproximate_DataVariables(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).PDFApproximate_DataVariables;
        }

        public static void SetPDFApproximate_DataVariables(DataReference entity, System.Collections.Generic.List<DataReference> PDFApproximate_DataVariables, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).PDFApproximate_DataVariables = PDFApproximate_DataVariables;
        }

        public static System.Collections.Generic.List<DataReference> GetCDFApproximate_DataVariables(DataReference entity, IReadDataModel project) {
            return new StatisticsChartDataObjectEntityReader(entity, project).CDFApproximate_DataVariables;
        }

        public static void SetCDFApproximate_DataVariables(DataReference entity, System.Collections.Generic.List<DataReference> CDFApproximate_DataVariables, Project project) {
            new StatisticsChartDataObjectEntityWriter(entity, project).CDFApproximate_DataVariables = CDFApproximate_DataVariables;
        }
    }
}
