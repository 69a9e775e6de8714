namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SamplesChartDataObjectEntityWriter : SamplesChartDataObjectEntityReader
    {
        private readonly Project _project;

        public SamplesChartDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public object Mode
        {
            get
            {
                return base.Mode;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("Mode", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public object NumberOfParetoFront
        {
            get
            {
                return base.NumberOfParetoFront;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("NumberOfParetoFront", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public object ColoringMethod
        {
            get
            {
                return base.ColoringMethod;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ColoringMethod", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public bool ShowInfeasiblePoints
        {
            get
            {
                return base.ShowInfeasiblePoints;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("ShowInfeasiblePoints", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }
    }
}
