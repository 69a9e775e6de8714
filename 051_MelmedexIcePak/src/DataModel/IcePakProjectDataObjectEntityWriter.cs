namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IcePakProjectDataObjectEntityWriter : IcePakProjectDataObjectEntityReader
    {
        private readonly Project _project;

        public IcePakProjectDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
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

        public string ExistingProject
        {
            get
            {
                return base.ExistingProject;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ExistingProject", value);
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

        public string Project
        {
            get
            {
                return base.Project;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("Project", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
}
