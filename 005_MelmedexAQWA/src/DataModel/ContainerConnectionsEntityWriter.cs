using System.Collections.Generic;

namespace Melmedex.AQWA.DataModel
{
    /// <summary>Connections</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ContainerConnectionsEntityWriter : Melmedex.AQWA.DataModel.ContainerConnectionsEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public ContainerConnectionsEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        /// <summary>All connections for the containing ContainerNode</summary>
        public new System.Object Connections {
            get { return base.Connections; }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("Connections", value);
                _project.SetProperties(_entity, values);
            }
        }
    }
}
