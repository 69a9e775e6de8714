using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverDataDataObjectEntityReader
    {
        /// <summary>Entity Type as string, useful for getting the dataIdentifier.</summary>
        public const string TypeString = "SolverDataDataObject";

        /// <summary>Readonly reference to this entity. All properties are evaluated on this reference.</summary>
        protected readonly DataReference _entity;

        /// <summary>readonly reference to the project this entity is part of.</summary>
        private readonly IReadDataModel _project;

        /// <summary>Constructor which sets the _entity and _project.</summary>
        public SolverDataDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SolverDataDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
        
        #region Properties
        #endregion
        
        #region static methods
        #endregion
    }
}
