namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SpiderChartDataObjectEntityReader
    {
        public const string TypeString = "SpiderChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SpiderChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != "SpiderChartDataObject")
            {
                throw new ArgumentException("Expected entity of type SpiderChartDataObject, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }

        public DataReference Labels
        {
            get
            {
                return (DataReference) this._project.GetProperty(this._entity, "Labels");
            }
        }

        public Dictionary<DataReference, DataReference> DataVariables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>) this._project.GetProperty(this._entity, "DataVariables");
            }
        }

        public Dictionary<DataReference, DataReference> Variables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>) this._project.GetProperty(this._entity, "Variables");
            }
        }

        public static DataReference GetLabels(DataReference entity, IReadDataModel project)
        {
            return new SpiderChartDataObjectEntityReader(entity, project).Labels;
        }

        public static void SetLabels(DataReference entity, DataReference Labels, Project project)
        {
            SpiderChartDataObjectEntityWriter writer = new SpiderChartDataObjectEntityWriter(entity, project);
            writer.Labels = Labels;
        }

        public static Dictionary<DataReference, DataReference> GetDataVariables(DataReference entity, IReadDataModel project)
        {
            return new SpiderChartDataObjectEntityReader(entity, project).DataVariables;
        }

        public static void SetDataVariables(DataReference entity, Dictionary<DataReference, DataReference> DataVariables, Project project)
        {
            SpiderChartDataObjectEntityWriter writer = new SpiderChartDataObjectEntityWriter(entity, project);
            writer.DataVariables = DataVariables;
        }

        public static Dictionary<DataReference, DataReference> GetVariables(DataReference entity, IReadDataModel project)
        {
            return new SpiderChartDataObjectEntityReader(entity, project).Variables;
        }

        public static void SetVariables(DataReference entity, Dictionary<DataReference, DataReference> Variables, Project project)
        {
            SpiderChartDataObjectEntityWriter writer = new SpiderChartDataObjectEntityWriter(entity, project);
            writer.Variables = Variables;
        }
    }
}
