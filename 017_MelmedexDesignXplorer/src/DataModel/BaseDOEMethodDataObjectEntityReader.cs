namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseDOEMethodDataObjectEntityReader
    {
        public const string TypeString = "BaseDOEMethodDataObject";

        /// <summary>
        /// Gets a reference to the represented entity.
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public BaseDOEMethodDataObjectEntityReader (DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type BaseDOEMethodDataObject, got " + entityReference.Type, "entityReference");

            _entity = entityReference;
            _project = project;
        }

		#region Static accessor methods.

		#endregion

    }
}
