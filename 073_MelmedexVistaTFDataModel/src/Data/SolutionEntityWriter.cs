#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    ///  Class that exposes setter access to entity properties
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionEntityWriter : SolutionEntityReader
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SolutionEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public Melmedex.Core.DataModel.DataReference SetupDataConnectionRef
        {
            get
            {
                return base.SetupDataConnectionRef;
            }
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();

                properties.Add("SetupDataConnectionRef", value);

                _project.SetProperties(_entity, properties);
            }
        }

        public object SetupDataConnectionKey
        {
            get
            {
                return base.SetupDataConnectionKey;
            }
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();

                properties.Add("SetupDataConnectionKey", value);

                _project.SetProperties(_entity, properties);
            }
        }

        public Melmedex.Core.DataModel.DataReference RestartDataConnectionRef
        {
            get
            {
                return base.RestartDataConnectionRef;
            }
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();

                properties.Add("RestartDataConnectionRef", value);

                _project.SetProperties(_entity, properties);
            }
        }

        public object RestartDataConnectionKey
        {
            get
            {
                return base.RestartDataConnectionKey;
            }
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();

                properties.Add("RestartDataConnectionKey", value);

                _project.SetProperties(_entity, properties);
            }
        }

        public object DownstreamConnectionKeys
        {
            get
            {
                return base.DownstreamConnectionKeys;
            }
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();

                properties.Add("DownstreamConnectionKeys", value);

                _project.SetProperties(_entity, properties);
            }
        }

        public Melmedex.Core.DataModel.DataReference ResultsFile
        {
            get
            {
                return base.ResultsFile;
            }
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();

                properties.Add("ResultsFile", value);

                _project.SetProperties(_entity, properties);
            }
        }

        public Melmedex.Core.DataModel.DataReference RestartFile
        {
            get
            {
                return base.RestartFile;
            }
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();

                properties.Add("RestartFile", value);

                _project.SetProperties(_entity, properties);
            }
        }

        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
    }
}
