namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SpiderChartDataObjectEntityWriter : SpiderChartDataObjectEntityReader
    {
        private readonly Project _project;

        public SpiderChartDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public DataReference Labels
        {
            get
            {
                return base.Labels;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("Labels", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public Dictionary<DataReference, DataReference> DataVariables
        {
            get
            {
                return base.DataVariables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("DataVariables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }

        public Dictionary<DataReference, DataReference> Variables
        {
            get
            {
                return base.Variables;
            }
            set
            {
                Dictionary<string, object> propertyMap = new Dictionary<string, object>();
                propertyMap.Add("Variables", value);
                this._project.SetProperties(this._entity, propertyMap);
            }
        }
    }
}
