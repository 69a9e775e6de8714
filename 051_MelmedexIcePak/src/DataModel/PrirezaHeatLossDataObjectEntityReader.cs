namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PrirezaHeatLossDataObjectEntityReader
    {
        public const string TypeString = "PrirezaHeatLossDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public PrirezaHeatLossDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type PrirezaHeatLossDataObject, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }

        public static DataReference GetData(DataReference entity, IReadDataModel project)
        {
            return new PrirezaHeatLossDataObjectEntityReader(entity, project).Data;
        }

        public static DataContainerReference GetHeatLossContainer(DataReference entity, IReadDataModel project)
        {
            return new PrirezaHeatLossDataObjectEntityReader(entity, project).HeatLossContainer;
        }

        public static object GetKey(DataReference entity, IReadDataModel project)
        {
            return new PrirezaHeatLossDataObjectEntityReader(entity, project).Key;
        }

        public static void SetData(DataReference entity, DataReference Data, Project project)
        {
            new PrirezaHeatLossDataObjectEntityWriter(entity, project).Data = Data;
        }

        public static void SetHeatLossContainer(DataReference entity, DataContainerReference HeatLossContainer, Project project)
        {
            new PrirezaHeatLossDataObjectEntityWriter(entity, project).HeatLossContainer = HeatLossContainer;
        }

        public static void SetKey(DataReference entity, object Key, Project project)
        {
            new PrirezaHeatLossDataObjectEntityWriter(entity, project).Key = Key;
        }

        public DataReference Data
        {
            get
            {
                return (DataReference) this._project.GetProperty(this._entity, "Data");
            }
        }

        public DataContainerReference HeatLossContainer
        {
            get
            {
                return (DataContainerReference) this._project.GetProperty(this._entity, "HeatLossContainer");
            }
        }

        public object Key
        {
            get
            {
                return this._project.GetProperty(this._entity, "Key");
            }
        }
    }
}
