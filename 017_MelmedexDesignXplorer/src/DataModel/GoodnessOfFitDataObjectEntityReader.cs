using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
    public class GoodnessOfFitDataObjectEntityReader
    {
        public const string TypeString = "GoodnessOfFitDataObject";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public GoodnessOfFitDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type!=TypeString)
            {
                throw new ArgumentException("Expected entity of type GoodnessOfFitDataObject, got "+entityReference.Type,"entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public DataReference Model
        {
            get { return (DataReference)_project.GetProperty(_entity, "Model"); }
        }

        public Dictionary<DataReference, object> DiscreteExpressions
        {
            get { return (Dictionary<DataReference, object>)_project.GetProperty(_entity, "DiscreteExpressions"); }
        }

        public DataReference GOFTable
        {
            get { return (DataReference)_project.GetProperty(_entity, "GOFTable"); }
        }

        public DataReference ScatterChart
        {
            get { return (DataReference)_project.GetProperty(_entity, "ScatterChart"); }
        }

        public bool AdvancedGoodnessOfFitAvailable
        {
            get { return (bool)_project.GetProperty(_entity, "AdvancedGoodnessOfFitAvailable"); }
        }

        public DataReference VPGOFTable
        {
            get { return (DataReference)_project.GetProperty(_entity, "VPGOFTable"); }
        }

        public DataReference CVGOFTable
        {
            get { return (DataReference)_project.GetProperty(_entity, "CVGOFTable"); }
        }

        //Readers for properties
        public static DataReference GetModel(DataReference entity, IReadDataModel project)
        {
            return new GoodnessOfFitDataObjectEntityReader(entity, project).Model;
        }

        //Setters for properties
        public static void SetModel(DataReference entity, DataReference Model, Project project)
        {
            new GoodnessOfFitDataObjectEntityWriter(entity, project).Model = Model;
        }

        //Readers for properties
        public static Dictionary<DataReference, object> GetDiscreteExpressions(DataReference entity, IReadDataModel project)
        {
            return new GoodnessOfFitDataObjectEntityReader(entity, project).DiscreteExpressions;
        }

        //Setters for properties
        public static void SetDiscreteExpressions(DataReference entity, Dictionary<DataReference, object> DiscreteExpressions, Project project)
        {
            new GoodnessOfFitDataObjectEntityWriter(entity, project).DiscreteExpressions = DiscreteExpressions;
        }

        //Readers for properties
        public static DataReference GetGOFTable(DataReference entity, IReadDataModel project)
        {
            return new GoodnessOfFitDataObjectEntityReader(entity, project).GOFTable;
        }

        //Setters for properties
        public static void SetGOFTable(DataReference entity, DataReference GOFTable, Project project)
        {
            new GoodnessOfFitDataObjectEntityWriter(entity, project).GOFTable = GOFTable;
        }

        //Readers for properties
        public static DataReference GetScatterChart(DataReference entity, IReadDataModel project)
        {
            return new GoodnessOfFitDataObjectEntityReader(entity, project).ScatterChart;
        }

        //Setters for properties
        public static void SetScatterChart(DataReference entity, DataReference ScatterChart, Project project)
        {
            new GoodnessOfFitDataObjectEntityWriter(entity, project).ScatterChart = ScatterChart;
        }

        //Readers for properties
        public static bool GetAdvancedGoodnessOfFitAvailable(DataReference entity, IReadDataModel project)
        {
            return new GoodnessOfFitDataObjectEntityReader(entity, project).AdvancedGoodnessOfFitAvailable;
        }

        //Setters for properties
        public static void SetAdvancedGoodnessOfFitAvailable(DataReference entity, bool AdvancedGoodnessOfFitAvailable, Project project)
        {
            new GoodnessOfFitDataObjectEntityWriter(entity, project).AdvancedGoodnessOfFitAvailable = AdvancedGoodnessOfFitAvailable;
        }

        //Readers for properties
        public static DataReference GetVPGOFTable(DataReference entity, IReadDataModel project)
        {
            return new GoodnessOfFitDataObjectEntityReader(entity, project).VPGOFTable;
        }

        //Setters for properties
        public static void SetVPGOFTable(DataReference entity, DataReference VPGOFTable, Project project)
        {
            new GoodnessOfFitDataObjectEntityWriter(entity, project).VPGOFTable = VPGOFTable;
        }

        //Readers for properties
        public static DataReference GetCVGOFTable(DataReference entity, IReadDataModel project)
        {
            return new GoodnessOfFitDataObjectEntityReader(entity, project).CVGOFTable;
        }

        //Setters for properties
        public static void SetCVGOFTable(DataReference entity, DataReference CVGOFTable, Project project)
        {
            new GoodnessOfFitDataObjectEntityWriter(entity, project).CVGOFTable = CVGOFTable;
        }
    }
}
