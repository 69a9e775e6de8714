namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultsDataTransferEntityWriter : ResultsDataTransferEntityReader
    {
        private readonly Project _project;

        public ResultsDataTransferEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }
    }
}
