/* THIS IS AN AUTO-GENERATED FILE. CHANGES TO THIS FILE MAY CAUSE INCORRECT BEHAVIOR AND WILL BE LOST IF THE CODE IS REGENERATED. */

namespace Melmedex.DesignXplorer.DataModel {
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class StatisticsChartDataObjectEntityWriter : StatisticsChartDataObjectEntityReader {

        private readonly Project _project;

        public StatisticsChartDataObjectEntityWriter(DataReference entityReference, Project project) :
                base(entityReference, project) {
            _project = project;
        }

        public new object FittingDistributionType {
            get {
                return base.FittingDistributionType;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "FittingDistributionType", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference Parameter {
            get {
                return base.Parameter;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "Parameter", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference XAxis {
            get {
                return base.XAxis;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "XAxis", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference YLeftAxis {
            get {
                return base.YLeftAxis;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "YLeftAxis", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference YRightAxis {
            get {
                return base.YRightAxis;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "YRightAxis", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference PDF_Variable {
            get {
                return base.PDF_Variable;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "PDF_Variable", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference CDF_Variable {
            get {
                return base.CDF_Variable;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "CDF_Variable", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference CDFScatter_Variable {
            get {
                return base.CDFScatter_Variable;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "CDFScatter_Variable", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference PDFApproximate_Variable {
            get {
                return base.PDFApproximate_Variable;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "PDFApproximate_Variable", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new DataReference CDFApproximate_Variable {
            get {
                return base.CDFApproximate_Variable;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "CDFApproximate_Variable", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new System.Collections.Generic.List<DataReference> PDF_DataVariables {
            get {
                return base.PDF_DataVariables;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "PDF_DataVariables", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new System.Collections.Generic.List<DataReference> CDF_DataVariables {
            get {
                return base.CDF_DataVariables;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "CDF_DataVariables", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new System.Collections.Generic.List<DataReference> CDFScatter_DataVariables {
            get {
                return base.CDFScatter_DataVariables;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "CDFScatter_DataVariables", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new System.Collections.Generic.List<DataReference> PDFApproximate_DataVariables {
            get {
                return base.PDFApproximate_DataVariables;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "PDFApproximate_DataVariables", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }

        public new System.Collections.Generic.List<DataReference> CDFApproximate_DataVariables {
            get {
                return base.CDFApproximate_DataVariables;
            }
            set {
                Dictionary<string, object> dictionary = new Dictionary<string, object> {
                    { "CDFApproximate_DataVariables", value }
                };
                _project.SetProperties(_entity, dictionary);
            }
        }
    }
}
