namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SamplesChartDataObjectEntityReader
    {
        public const string TypeString = "SamplesChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SamplesChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != "SamplesChartDataObject")
            {
                throw new ArgumentException("Expected entity of type SamplesChartDataObject, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }

        public object Mode
        {
            get
            {
                return this._project.GetProperty(this._entity, "Mode");
            }
        }

        public object NumberOfParetoFront
        {
            get
            {
                return this._project.GetProperty(this._entity, "NumberOfParetoFront");
            }
        }

        public object ColoringMethod
        {
            get
            {
                return this._project.GetProperty(this._entity, "ColoringMethod");
            }
        }

        public bool ShowInfeasiblePoints
        {
            get
            {
                return (bool) this._project.GetProperty(this._entity, "ShowInfeasiblePoints");
            }
        }

        public static object GetMode(DataReference entity, IReadDataModel project)
        {
            return new SamplesChartDataObjectEntityReader(entity, project).Mode;
        }

        public static void SetMode(DataReference entity, object Mode, Project project)
        {
            SamplesChartDataObjectEntityWriter writer = new SamplesChartDataObjectEntityWriter(entity, project);
            writer.Mode = Mode;
        }

        public static object GetNumberOfParetoFront(DataReference entity, IReadDataModel project)
        {
            return new SamplesChartDataObjectEntityReader(entity, project).NumberOfParetoFront;
        }

        public static void SetNumberOfParetoFront(DataReference entity, object NumberOfParetoFront, Project project)
        {
            SamplesChartDataObjectEntityWriter writer = new SamplesChartDataObjectEntityWriter(entity, project);
            writer.NumberOfParetoFront = NumberOfParetoFront;
        }

        public static object GetColoringMethod(DataReference entity, IReadDataModel project)
        {
            return new SamplesChartDataObjectEntityReader(entity, project).ColoringMethod;
        }

        public static void SetColoringMethod(DataReference entity, object ColoringMethod, Project project)
        {
            SamplesChartDataObjectEntityWriter writer = new SamplesChartDataObjectEntityWriter(entity, project);
            writer.ColoringMethod = ColoringMethod;
        }

        public static bool GetShowInfeasiblePoints(DataReference entity, IReadDataModel project)
        {
            return new SamplesChartDataObjectEntityReader(entity, project).ShowInfeasiblePoints;
        }

        public static void SetShowInfeasiblePoints(DataReference entity, bool ShowInfeasiblePoints, Project project)
        {
            SamplesChartDataObjectEntityWriter writer = new SamplesChartDataObjectEntityWriter(entity, project);
            writer.ShowInfeasiblePoints = ShowInfeasiblePoints;
        }
    }
}
