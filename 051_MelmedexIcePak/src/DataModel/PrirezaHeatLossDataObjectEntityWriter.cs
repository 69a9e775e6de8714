namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PrirezaHeatLossDataObjectEntityWriter : PrirezaHeatLossDataObjectEntityReader
    {
        private readonly Project _project;

        public PrirezaHeatLossDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public DataReference Data
        {
            get
            {
                return base.Data;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("Data", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public DataContainerReference HeatLossContainer
        {
            get
            {
                return base.HeatLossContainer;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("HeatLossContainer", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public object Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("Key", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
}
