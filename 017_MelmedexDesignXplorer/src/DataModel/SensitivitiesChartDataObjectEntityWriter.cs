namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SensitivitiesChartDataObjectEntityWriter : SensitivitiesChartDataObjectEntityReader
    {
        private readonly Project _project;

        public SensitivitiesChartDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }
    }
}
