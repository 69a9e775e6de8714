// Stand-in of the host: the workbench operations a design tool's window is handed (IWorkbenchOperations),
// done plainly over the in-memory project: the entity is a data object in its own container of the project,
// its properties read and written by the project; its parameterized properties, and a parameter manager of
// design points holding parameter expressions. Each design entity derives from it and does its own UpdateBladeDesign.
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.Host
{
    public class WorkbenchOperations : DataObject, IWorkbenchOperations
    {
        private readonly List<DataReference> _designPoints = new List<DataReference>();
        private readonly Dictionary<string, string> _expressions = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _units = new Dictionary<string, string>();
        private int _nextDesignPoint;

        public WorkbenchOperations(Project project, string name) : base(name, NewContainer(project, name))
        {
            Parameters = new DataReferenceSet();
            Parameterized = new HashSet<string>();
            DesignPoints = new DataReferenceSet();
        }

        /// <summary>The design entity's own container, added to the project.</summary>
        private static DataObjectContainer NewContainer(Project project, string name)
        {
            DataObjectContainer container = new DataObjectContainer(name);
            project.AddContainer(container, name, "design");
            return container;
        }

        /// <summary>Whether the last update ran on the current inputs.</summary>
        public bool UpToDate { get; protected set; }

        public IntPtr WindowHandle { get; private set; }

        /// <summary>Properties the user has made parameters; the form locks their inputs.</summary>
        public HashSet<string> Parameterized { get; }

        public DataReferenceSet Parameters { get; }

        public DataReferenceSet DesignPoints { get; }

        public virtual void UpdateBladeDesign(IFullContext context, DataContainerReference dcref) { UpToDate = true; }

        public void RefreshBladeDesign(IFullContext context, DataContainerReference dcref) { UpToDate = false; }

        public bool IsPropertyParameterized(IFullContext context, DataReference dref, string property) { return Parameterized.Contains(property); }

        public void SetWindowHandle(IntPtr handle) { WindowHandle = handle; }

        public void SetProperty(IFullContext context, string property, object value)
        {
            context.Project.SetProperty(GetDataReference(), property, value);
            UpToDate = false;
        }

        public void SetProperties(IFullContext context, Dictionary<string, object> propertyValues)
        {
            foreach (KeyValuePair<string, object> pair in propertyValues)
                SetProperty(context, pair.Key, pair.Value);
        }

        public bool WillBeUpdated(IFullContext context) { return !UpToDate; }

        public bool BetaOptionsEnabled(IQueryContext context) { return false; }

        public DataContainerReference GetContainerForSystemComponent(IQueryContext context, DataReference System, string ComponentName)
        {
            return new DataContainerReference(System.Name + "/" + ComponentName, ComponentName);
        }

        public DataReferenceSet GetResultsParameters(IQueryContext context, DataContainerReference ResultsContainer)
        {
            return new DataReferenceSet(Parameters.FindAll(p => p.Container.Name == ResultsContainer.Name));
        }

        public List<DataReference> ReadPerformanceMapResults(IFullContext context, DataContainerReference Container) { return new List<DataReference>(); }

        public object GetEntityProperty(IQueryContext context, DataReference Entity, string Name) { return context.Project.GetProperty(Entity, Name); }

        public string GetParameterUnit(IFullContext context, DataReference Parameter)
        {
            string unit;
            return _units.TryGetValue(Parameter.ToString(), out unit) ? unit : "";
        }

        /// <summary>A parameter's value in a design point: its expression there, as a number where it is one.</summary>
        public object GetParameterValue(IFullContext context, DataReference DesignPoint, DataReference Parameter)
        {
            string expression;
            if (!_expressions.TryGetValue(DesignPoint + "|" + Parameter, out expression))
                return null;
            double number;
            return double.TryParse(expression, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : expression;
        }

        public void WriteOperatingPointsToParameterManager(IFullContext context, DataContainerReference Container) { }

        public void ReadOperatingPointsFromParameterManager(IFullContext context, DataContainerReference Container) { }

        public bool IsParameterInDesignPointUpToDate(IFullContext context, DataReference parameter, DataReference designPoint)
        {
            return _expressions.ContainsKey(designPoint + "|" + parameter);
        }

        public DataReference CreateDesignPoint(IFullContext context, bool exported, bool retained)
        {
            DataReference point = new DataReference(new DataContainerReference("DesignPoints", "DesignPoints"), "DP" + _nextDesignPoint, "DesignPoint", "DP" + _nextDesignPoint++);
            DesignPoints.Add(point);
            return point;
        }

        public List<DataReference> CreateDesignPoints(IFullContext context, int nPoints)
        {
            List<DataReference> points = new List<DataReference>();
            for (int i = 0; i < nPoints; i++)
                points.Add(CreateDesignPoint(context, false, true));
            return points;
        }

        public void DeleteDesignPoint(IFullContext context, DataReference designPoint) { DesignPoints.Remove(designPoint); }

        public void SetParameterInDesignPoint(IFullContext context, DataReference designPoint, DataReference parameter, string expression)
        {
            _expressions[designPoint + "|" + parameter] = expression;
        }

        public DataReferenceSet GetAllDesignPoints(IFullContext context) { return new DataReferenceSet(DesignPoints); }

        public DataReferenceSet GetAllParameters(IFullContext context) { return new DataReferenceSet(Parameters); }

        public List<DataReference> GetCFXSystems(IFullContext context) { return new List<DataReference>(); }

        public List<DataReference> GetFluentSystems(IFullContext context) { return new List<DataReference>(); }

        public List<DataReference> GetInputParameters(IFullContext context, DataReference systemRef)
        {
            return Parameters.FindAll(p => p.Container.Name == systemRef.Name);
        }

        public void SetParameter(IFullContext context, DataReference parameter, string expression)
        {
            foreach (DataReference point in DesignPoints)
                _expressions[point + "|" + parameter] = expression;
        }

        public string GetQuantityName(IFullContext context, DataReference parameter) { return parameter.Name; }

        public string GetUnit(string unitSystem, string quantityName) { return ""; }
    }
}
