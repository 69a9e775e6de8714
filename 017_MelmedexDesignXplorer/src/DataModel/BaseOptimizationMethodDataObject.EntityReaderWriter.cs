namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseOptimizationMethodDataObjectEntityReader
    {
        public const string TypeString = "BaseOptimizationMethodDataObject";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public BaseOptimizationMethodDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type BaseOptimizationMethodDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public int MaximumNumberOfPermutations
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "MaximumNumberOfPermutations");
            }
        }
        public Melmedex.Core.DataModel.DataReference ConvergenceChart
        {
            get
            {

                 return (Melmedex.Core.DataModel.DataReference) _project.GetProperty(_entity, "ConvergenceChart");
            }
        }
        public static int GetMaximumNumberOfPermutations(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new BaseOptimizationMethodDataObjectEntityReader(entity, project).MaximumNumberOfPermutations;
        }
        public static void SetMaximumNumberOfPermutations(Melmedex.Core.DataModel.DataReference entity, System.Int32 MaximumNumberOfPermutations, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new BaseOptimizationMethodDataObjectEntityWriter(entity, project).MaximumNumberOfPermutations = MaximumNumberOfPermutations;
        }
        public static Melmedex.Core.DataModel.DataReference GetConvergenceChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new BaseOptimizationMethodDataObjectEntityReader(entity, project).ConvergenceChart;
        }
        public static void SetConvergenceChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference ConvergenceChart, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new BaseOptimizationMethodDataObjectEntityWriter(entity, project).ConvergenceChart = ConvergenceChart;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseOptimizationMethodDataObjectEntityWriter : BaseOptimizationMethodDataObjectEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public BaseOptimizationMethodDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        public new int MaximumNumberOfPermutations
        {
            get
            {
                return base.MaximumNumberOfPermutations;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("MaximumNumberOfPermutations", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new Melmedex.Core.DataModel.DataReference ConvergenceChart
        {
            get
            {
                return base.ConvergenceChart;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("ConvergenceChart", value);
                _project.SetProperties(_entity, dict);
            }
        }
    }
}
