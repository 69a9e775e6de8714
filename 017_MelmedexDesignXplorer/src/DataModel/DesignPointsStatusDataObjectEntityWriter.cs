namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointsStatusDataObjectEntityWriter : DesignPointsStatusDataObjectEntityReader
    {
        private readonly Project _project;

        public DesignPointsStatusDataObjectEntityWriter (DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

		/// <summary>
        /// Gets or sets the value of the Model property.
        /// </summary>
        public new DataReference Model
        {
            get { return base.Model; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "Model", value as object }});
            }
        }

		/// <summary>
        /// Gets or sets the value of the DesignPointsCount property.
        /// </summary>
        public new int DesignPointsCount
        {
            get { return base.DesignPointsCount; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "DesignPointsCount", value as object }});
            }
        }

		/// <summary>
        /// Gets or sets the value of the OutOfDateCount property.
        /// </summary>
        public new int OutOfDateCount
        {
            get { return base.OutOfDateCount; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "OutOfDateCount", value as object }});
            }
        }

		/// <summary>
        /// Gets or sets the value of the UpToDateReusedCount property.
        /// </summary>
        public new int UpToDateReusedCount
        {
            get { return base.UpToDateReusedCount; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "UpToDateReusedCount", value as object }});
            }
        }

		/// <summary>
        /// Gets or sets the value of the UpToDateSubmittedCount property.
        /// </summary>
        public new int UpToDateSubmittedCount
        {
            get { return base.UpToDateSubmittedCount; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "UpToDateSubmittedCount", value as object }});
            }
        }

		/// <summary>
        /// Gets or sets the value of the FailedSubmittedCount property.
        /// </summary>
        public new int FailedSubmittedCount
        {
            get { return base.FailedSubmittedCount; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "FailedSubmittedCount", value as object }});
            }
        }

		/// <summary>
        /// Gets or sets the value of the Failure property.
        /// </summary>
        public new string Failure
        {
            get { return base.Failure; }
            set {
                _project.SetProperties(_entity, new Dictionary<string, object> {{ "Failure", value as object }});
            }
        }

    }
}
