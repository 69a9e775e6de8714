namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SixSigmaModelDataObjectEntityWriter : SixSigmaModelDataObjectEntityReader
    {
        private readonly Project _project;

        public SixSigmaModelDataObjectEntityWriter (DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

		/// <summary>
        /// Gets or sets the value of the SampleGenType property.
        /// </summary>
        public new object SampleGenType
        {
            get { return base.SampleGenType; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "SampleGenType", value as object }});
            }
        }

		/// <summary>
        /// Gets or sets the value of the NumSamp property.
        /// </summary>
        public new int NumSamp
        {
            get { return base.NumSamp; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "NumSamp", value as object }});
            }
        }

    }
}
