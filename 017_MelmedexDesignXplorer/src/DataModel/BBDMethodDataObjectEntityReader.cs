namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BBDMethodDataObjectEntityReader
    {
        public const string TypeString = "BBDMethodDataObject";

        /// <summary>
        /// Gets a reference to the represented entity.
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public BBDMethodDataObjectEntityReader (DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type BBDMethodDataObject, got " + entityReference.Type, "entityReference");

            _entity = entityReference;
            _project = project;
        }

		#region Static accessor methods.

		#endregion

    }
}
