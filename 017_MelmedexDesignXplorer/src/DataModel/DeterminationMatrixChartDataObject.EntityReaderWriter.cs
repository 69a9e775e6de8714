/*
 * Typed wrapper for a DeterminationMatrixChartDataObject entity that exposes no properties. The
 * reader only checks the entity's type string and keeps the entity and the project. The writer
 * adds the same project typed as Project.
 */
#pragma warning disable 1591
namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DeterminationMatrixChartDataObjectEntityReader
    {
        public const string TypeString = "DeterminationMatrixChartDataObject";
    
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public DeterminationMatrixChartDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Ordinal comparison against TypeString; a mismatch throws ArgumentException before
            // either field is set.
            if (entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type DeterminationMatrixChartDataObject, got " + entityReference.Type, "entityReference");
            }

            this._entity = entityReference;
            this._project = project;
        }
    }


    /// <summary>
    /// Entity writer for writable properties of DeterminationMatrixChartDataObject.
    /// This is part of an auto-generated typed data model. Do not modify.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class DeterminationMatrixChartDataObjectEntityWriter : DeterminationMatrixChartDataObjectEntityReader
    {
        /// <summary>
        /// The same instance passed to the base constructor, held here typed as Project.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// Constructing a writer runs the base type check first.
        /// </summary>
        public DeterminationMatrixChartDataObjectEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }

}
#pragma warning restore 1591
