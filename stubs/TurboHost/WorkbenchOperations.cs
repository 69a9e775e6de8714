// Stand-in of the host: the workbench operations a design tool's window is handed (IWorkbenchOperations),
// done plainly over the in-memory project: the entity is a data object in its own container of the project,
// its properties read and written by the project; its parameterized properties, and the parameter manager's
// parameters and design points (the framework's), each design point holding its own parameter expressions.
// Each design entity derives from it and does its own UpdateBladeDesign; the turbomachinery setup does its own
// operating points and performance map.
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.Host
{
    public class WorkbenchOperations : DataObject, IWorkbenchOperations
    {
        private readonly Dictionary<string, string> _expressions = new Dictionary<string, string>();
        /// <summary>Output values of a design point whose inputs have changed since they were set.</summary>
        private readonly HashSet<string> _outOfDate = new HashSet<string>();

        public WorkbenchOperations(Project project, string name) : base(name, NewContainer(project, name))
        {
            Parameterized = new HashSet<string>();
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
            return context.Project.Bind<FluidFlowSystem>(System).Components[ComponentName];
        }

        /// <summary>The parameters that expose properties of the entities in the container.</summary>
        public DataReferenceSet GetResultsParameters(IQueryContext context, DataContainerReference ResultsContainer)
        {
            return new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .FindAll(p => p.Entity != null && p.Entity.Container.Equals(ResultsContainer)).ConvertAll(p => p.GetDataReference()));
        }

        public virtual List<DataReference> ReadPerformanceMapResults(IFullContext context, DataContainerReference Container) { return new List<DataReference>(); }

        public object GetEntityProperty(IQueryContext context, DataReference Entity, string Name) { return context.Project.GetProperty(Entity, Name); }

        /// <summary>The unit of the parameter's value; a number has none.</summary>
        public string GetParameterUnit(IFullContext context, DataReference Parameter)
        {
            ParameterEntity parameter = context.Project.Bind<ParameterEntity>(Parameter);
            Quantity value = (parameter.Entity != null ? context.Project.GetProperty(parameter.Entity, parameter.Property) : parameter.Value) as Quantity;
            return value == null ? "" : value.Unit;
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

        public virtual void WriteOperatingPointsToParameterManager(IFullContext context, DataContainerReference Container) { }

        public virtual void ReadOperatingPointsFromParameterManager(IFullContext context, DataContainerReference Container) { }

        /// <summary>Whether the design point holds a value of the parameter, and, for an output, one set after its inputs last changed.</summary>
        public bool IsParameterInDesignPointUpToDate(IFullContext context, DataReference parameter, DataReference designPoint)
        {
            string key = designPoint + "|" + parameter;
            return _expressions.ContainsKey(key) && !_outOfDate.Contains(key);
        }

        /// <summary>A new design point of the parameter manager, named by the first free number.</summary>
        public DataReference CreateDesignPoint(IFullContext context, bool exported, bool retained)
        {
            DataObjectContainer parameters = ParameterEntity.Parameters(context.Project);
            List<DesignPointEntity> points = parameters.GetDataObjectsByType<DesignPointEntity>();
            int number = 0;
            while (points.Exists(p => p.Name == number.ToString()))
                number++;
            return new DesignPointEntity(number.ToString(), parameters).GetDataReference();
        }

        public List<DataReference> CreateDesignPoints(IFullContext context, int nPoints)
        {
            List<DataReference> points = new List<DataReference>();
            for (int i = 0; i < nPoints; i++)
                points.Add(CreateDesignPoint(context, false, true));
            return points;
        }

        public void DeleteDesignPoint(IFullContext context, DataReference designPoint)
        {
            ParameterEntity.Parameters(context.Project).Remove(context.Project.GetDataObject(designPoint));
            foreach (string key in new List<string>(_expressions.Keys))
                if (key.StartsWith(designPoint + "|"))
                {
                    _expressions.Remove(key);
                    _outOfDate.Remove(key);
                }
        }

        /// <summary>Sets the expression; a changed input puts the design point's output values out of date, a set output is up to date.</summary>
        public void SetParameterInDesignPoint(IFullContext context, DataReference designPoint, DataReference parameter, string expression)
        {
            string key = designPoint + "|" + parameter, old;
            if (context.Project.Bind<ParameterEntity>(parameter).IsOutput)
                _outOfDate.Remove(key);
            else if (_expressions.TryGetValue(key, out old) && old != expression)
                foreach (DataReference output in GetAllParameters(context).FindAll(p => context.Project.Bind<ParameterEntity>(p).IsOutput))
                    if (_expressions.ContainsKey(designPoint + "|" + output))
                        _outOfDate.Add(designPoint + "|" + output);
            _expressions[key] = expression;
        }

        public DataReferenceSet GetAllDesignPoints(IFullContext context)
        {
            return new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<DesignPointEntity>().ConvertAll(p => p.GetDataReference()));
        }

        public DataReferenceSet GetAllParameters(IFullContext context)
        {
            return new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>().ConvertAll(p => p.GetDataReference()));
        }

        public List<DataReference> GetCFXSystems(IFullContext context) { return new List<DataReference>(); }

        public List<DataReference> GetFluentSystems(IFullContext context) { return new List<DataReference>(); }

        /// <summary>The input parameters of the entity's properties.</summary>
        public List<DataReference> GetInputParameters(IFullContext context, DataReference systemRef)
        {
            return GetAllParameters(context).FindAll(p => { ParameterEntity e = context.Project.Bind<ParameterEntity>(p); return !e.IsOutput && systemRef.Equals(e.Entity); });
        }

        public void SetParameter(IFullContext context, DataReference parameter, string expression)
        {
            foreach (DataReference point in GetAllDesignPoints(context))
                SetParameterInDesignPoint(context, point, parameter, expression);
        }

        public string GetQuantityName(IFullContext context, DataReference parameter) { return parameter.Name; }

        public string GetUnit(string unitSystem, string quantityName) { return ""; }
    }
}
