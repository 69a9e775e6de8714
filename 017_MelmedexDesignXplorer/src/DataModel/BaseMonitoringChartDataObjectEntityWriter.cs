using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseMonitoringChartDataObjectEntityWriter : BaseMonitoringChartDataObjectEntityReader
    {
        private readonly Project _project;
        public BaseMonitoringChartDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference XAxis
        {
            get
            {
                return base.XAxis;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"XAxis", value}});
            }
        }
        public new DataReference XUpperAxis
        {
            get
            {
                return base.XUpperAxis;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"XUpperAxis", value}});
            }
        }
        public new DataReference YLeftAxis
        {
            get
            {
                return base.YLeftAxis;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"YLeftAxis", value}});
            }
        }
        public new DataReference YRightAxis
        {
            get
            {
                return base.YRightAxis;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"YRightAxis", value}});
            }
        }
        public new List<DataReference> DataVariables
        {
            get
            {
                return base.DataVariables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"DataVariables", value}});
            }
        }
        public new List<DataReference> CurveVariables
        {
            get
            {
                return base.CurveVariables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"CurveVariables", value}});
            }
        }
        public new Dictionary<DataReference, List<DataReference>> GroupCurve
        {
            get
            {
                return base.GroupCurve;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"GroupCurve", value}});
            }
        }
        public new Dictionary<int, string> PropertiesDisplayed
        {
            get
            {
                return base.PropertiesDisplayed;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"PropertiesDisplayed", value}});
            }
        }
        public new List<int> IdxFeasibilityCurves
        {
            get
            {
                return base.IdxFeasibilityCurves;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"IdxFeasibilityCurves", value}});
            }
        }
        public new List<string> Units
        {
            get
            {
                return base.Units;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Units", value}});
            }
        }
        public new List<string> Quantities
        {
            get
            {
                return base.Quantities;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Quantities", value}});
            }
        }
    }
}
