namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultsDataTransferEntityReader
    {
        public const string TypeString = "ResultsDataTransfer";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public ResultsDataTransferEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ResultsDataTransfer, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }
    }
}
