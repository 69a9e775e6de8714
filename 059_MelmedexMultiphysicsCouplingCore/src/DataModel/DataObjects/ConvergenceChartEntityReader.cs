namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Entity reader for "ConvergenceChart"
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConvergenceChartEntityReader
    {
        /// <summary>
        /// Entity type string
        /// </summary>
        public const string TypeString = "ConvergenceChart";

        /// <summary>
        /// Entity reader
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ConvergenceChartEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type ConvergenceChart, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }
        
        #region "Properties"
        /// <summary>
        /// This object state
        /// </summary>
        public object ObjectState
        {
            get { return this._project.GetProperty(this._entity, "ObjectState"); }
            
        }

        /// <summary>
        /// Errors
        /// </summary>
        public System.Collections.Generic.Dictionary<string,string> Errors
        {
            get { return (System.Collections.Generic.Dictionary<string,string>)this._project.GetProperty(this._entity, "Errors"); }
            
        }

        /// <summary>
        /// Warnings
        /// </summary>
        public System.Collections.Generic.Dictionary<string,string> Warnings
        {
            get { return (System.Collections.Generic.Dictionary<string,string>)this._project.GetProperty(this._entity, "Warnings"); }
            
        }

        /// <summary>
        /// Variable used for x axis
        /// </summary>
        public string XAxis
        {
            get { return (string)this._project.GetProperty(this._entity, "XAxis"); }
            
        }

        /// <summary>
        /// Values to plot
        /// </summary>
        public Melmedex.Core.DataModel.DataReferenceSet Variables
        {
            get { return (Melmedex.Core.DataModel.DataReferenceSet)this._project.GetProperty(this._entity, "Variables"); }
            
        }

        /// <summary>
        /// ConvergenceData or TransientData
        /// </summary>
        public Melmedex.Core.DataModel.DataReference Chart
        {
            get { return (Melmedex.Core.DataModel.DataReference)this._project.GetProperty(this._entity, "Chart"); }
            
        }

        /// <summary>
        /// Is this a default scheme
        /// </summary>
        public bool IsDefault
        {
            get { return (bool)this._project.GetProperty(this._entity, "IsDefault"); }
            
        }

        /// <summary>
        /// Is user touched
        /// </summary>
        public bool IsUserTouched
        {
            get { return (bool)this._project.GetProperty(this._entity, "IsUserTouched"); }
            
        }

        public Melmedex.Core.DataModel.DataReference AxisX
        {
            get { return (Melmedex.Core.DataModel.DataReference)this._project.GetProperty(this._entity, "AxisX"); }
            
        }

        public Melmedex.Core.DataModel.DataReference AxisY
        {
            get { return (Melmedex.Core.DataModel.DataReference)this._project.GetProperty(this._entity, "AxisY"); }
            
        }

        #region Static Methods
        /// <summary>
        /// This object state
        /// </summary>
        public static object GetObjectState(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).ObjectState;
        }

        /// <summary>
        /// Sets This object state
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="ObjectState">ObjectState</param>
        /// <param name="project">Project</param>
        public static void SetObjectState(Melmedex.Core.DataModel.DataReference entity, object ObjectState, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).ObjectState = ObjectState;
        }

        /// <summary>
        /// Errors
        /// </summary>
        public static System.Collections.Generic.Dictionary<string,string> GetErrors(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).Errors;
        }

        /// <summary>
        /// Sets Errors
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="Errors">Errors</param>
        /// <param name="project">Project</param>
        public static void SetErrors(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<string,string> Errors, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).Errors = Errors;
        }

        /// <summary>
        /// Warnings
        /// </summary>
        public static System.Collections.Generic.Dictionary<string,string> GetWarnings(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).Warnings;
        }

        /// <summary>
        /// Sets Warnings
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="Warnings">Warnings</param>
        /// <param name="project">Project</param>
        public static void SetWarnings(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<string,string> Warnings, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).Warnings = Warnings;
        }

        /// <summary>
        /// Variable used for x axis
        /// </summary>
        public static string GetXAxis(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).XAxis;
        }

        /// <summary>
        /// Sets Variable used for x axis
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="XAxis">XAxis</param>
        /// <param name="project">Project</param>
        public static void SetXAxis(Melmedex.Core.DataModel.DataReference entity, string XAxis, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).XAxis = XAxis;
        }

        /// <summary>
        /// Values to plot
        /// </summary>
        public static Melmedex.Core.DataModel.DataReferenceSet GetVariables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).Variables;
        }

        /// <summary>
        /// Sets Values to plot
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="Variables">Variables</param>
        /// <param name="project">Project</param>
        public static void SetVariables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReferenceSet Variables, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).Variables = Variables;
        }

        /// <summary>
        /// ConvergenceData or TransientData
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference GetChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).Chart;
        }

        /// <summary>
        /// Sets ConvergenceData or TransientData
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="Chart">Chart</param>
        /// <param name="project">Project</param>
        public static void SetChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference Chart, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).Chart = Chart;
        }

        /// <summary>
        /// Is this a default scheme
        /// </summary>
        public static bool GetIsDefault(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).IsDefault;
        }

        /// <summary>
        /// Sets Is this a default scheme
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="IsDefault">IsDefault</param>
        /// <param name="project">Project</param>
        public static void SetIsDefault(Melmedex.Core.DataModel.DataReference entity, bool IsDefault, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).IsDefault = IsDefault;
        }

        /// <summary>
        /// Is user touched
        /// </summary>
        public static bool GetIsUserTouched(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).IsUserTouched;
        }

        /// <summary>
        /// Sets Is user touched
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="IsUserTouched">IsUserTouched</param>
        /// <param name="project">Project</param>
        public static void SetIsUserTouched(Melmedex.Core.DataModel.DataReference entity, bool IsUserTouched, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).IsUserTouched = IsUserTouched;
        }

        public static Melmedex.Core.DataModel.DataReference GetAxisX(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).AxisX;
        }

        /// <param name="entity">Entity</param>
        /// <param name="AxisX">AxisX</param>
        /// <param name="project">Project</param>
        public static void SetAxisX(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference AxisX, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).AxisX = AxisX;
        }

        public static Melmedex.Core.DataModel.DataReference GetAxisY(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ConvergenceChartEntityReader(entity, project).AxisY;
        }

        /// <param name="entity">Entity</param>
        /// <param name="AxisY">AxisY</param>
        /// <param name="project">Project</param>
        public static void SetAxisY(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference AxisY, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ConvergenceChartEntityWriter(entity, project).AxisY = AxisY;
        }
        #endregion

        #endregion
    }
}
