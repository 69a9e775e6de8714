using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseSamplesChartDataObjectEntityReader
    {
        public const string TypeString = "BaseSamplesChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public BaseSamplesChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type BaseSamplesChartDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public DataReference Labels
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "Labels");
            }
        }
        public Dictionary<DataReference, DataReference> Variables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "Variables");
            }
        }
        public Dictionary<DataReference, DataReference> DataVariables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "DataVariables");
            }
        }
        public object Colors
        {
            get
            {
                return _project.GetProperty(_entity, "Colors");
            }
        }
        public bool HasInfeasible
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "HasInfeasible");
            }
        }
        public Dictionary<DataReference, string> ParameterUnits
        {
            get
            {
                return (Dictionary<DataReference, string>)_project.GetProperty(_entity, "ParameterUnits");
            }
        }
        public object ParetoFrontsTimeStamp
        {
            get
            {
                return _project.GetProperty(_entity, "ParetoFrontsTimeStamp");
            }
        }

        public static DataReference GetLabels(DataReference entity, IReadDataModel project)
        {
            return new BaseSamplesChartDataObjectEntityReader(entity, project).Labels;
        }
        public static void SetLabels(DataReference entity, DataReference Labels, Project project)
        {
            new BaseSamplesChartDataObjectEntityWriter(entity, project).Labels = Labels;
        }
        public static Dictionary<DataReference, DataReference> GetVariables(DataReference entity, IReadDataModel project)
        {
            return new BaseSamplesChartDataObjectEntityReader(entity, project).Variables;
        }
        public static void SetVariables(DataReference entity, Dictionary<DataReference, DataReference> Variables, Project project)
        {
            new BaseSamplesChartDataObjectEntityWriter(entity, project).Variables = Variables;
        }
        public static Dictionary<DataReference, DataReference> GetDataVariables(DataReference entity, IReadDataModel project)
        {
            return new BaseSamplesChartDataObjectEntityReader(entity, project).DataVariables;
        }
        public static void SetDataVariables(DataReference entity, Dictionary<DataReference, DataReference> DataVariables, Project project)
        {
            new BaseSamplesChartDataObjectEntityWriter(entity, project).DataVariables = DataVariables;
        }
        public static object GetColors(DataReference entity, IReadDataModel project)
        {
            return new BaseSamplesChartDataObjectEntityReader(entity, project).Colors;
        }
        public static void SetColors(DataReference entity, object Colors, Project project)
        {
            new BaseSamplesChartDataObjectEntityWriter(entity, project).Colors = Colors;
        }
        public static bool GetHasInfeasible(DataReference entity, IReadDataModel project)
        {
            return new BaseSamplesChartDataObjectEntityReader(entity, project).HasInfeasible;
        }
        public static void SetHasInfeasible(DataReference entity, bool HasInfeasible, Project project)
        {
            new BaseSamplesChartDataObjectEntityWriter(entity, project).HasInfeasible = HasInfeasible;
        }
        public static Dictionary<DataReference, string> GetParameterUnits(DataReference entity, IReadDataModel project)
        {
            return new BaseSamplesChartDataObjectEntityReader(entity, project).ParameterUnits;
        }
        public static void SetParameterUnits(DataReference entity, Dictionary<DataReference, string> ParameterUnits, Project project)
        {
            new BaseSamplesChartDataObjectEntityWriter(entity, project).ParameterUnits = ParameterUnits;
        }
        public static object GetParetoFrontsTimeStamp(DataReference entity, IReadDataModel project)
        {
            return new BaseSamplesChartDataObjectEntityReader(entity, project).ParetoFrontsTimeStamp;
        }
        public static void SetParetoFrontsTimeStamp(DataReference entity, object ParetoFrontsTimeStamp, Project project)
        {
            new BaseSamplesChartDataObjectEntityWriter(entity, project).ParetoFrontsTimeStamp = ParetoFrontsTimeStamp;
        }
    }
}
