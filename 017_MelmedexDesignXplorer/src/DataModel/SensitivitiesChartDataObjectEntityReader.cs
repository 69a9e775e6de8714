namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SensitivitiesChartDataObjectEntityReader
    {
        public const string TypeString = "SensitivitiesChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SensitivitiesChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != "SensitivitiesChartDataObject")
            {
                throw new ArgumentException("Expected entity of type SensitivitiesChartDataObject, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }
    }
}
