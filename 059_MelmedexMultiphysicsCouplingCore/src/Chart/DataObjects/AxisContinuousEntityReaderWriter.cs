using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex;

namespace Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects
{
    /// <summary>
    /// Auto-generated class that provides easy read-only access to a AxisContinuous entity from the Project or SolutionTree.
    /// 
    /// The "read" methods are exposed in the base class; the derived "write" class adds utilities to modify the entity.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AxisContinuousEntityReader
    {
        public const string TypeString = "AxisContinuous";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public AxisContinuousEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type AxisContinuous, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public string QuantityName
        {
            get { return (string)_project.GetProperty(_entity, "QuantityName"); }
        }
        public string Title
        {
            get { return (string)_project.GetProperty(_entity, "Title"); }
        }
        public object Scale
        {
            get { return _project.GetProperty(_entity, "Scale"); }
        }
        public bool AutomaticRange
        {
            get { return (bool)_project.GetProperty(_entity, "AutomaticRange"); }
        }
        public double RangeMinimum
        {
            get { return (double)_project.GetProperty(_entity, "RangeMinimum"); }
        }
        public double RangeMaximum
        {
            get { return (double)_project.GetProperty(_entity, "RangeMaximum"); }
        }

        public static string GetQuantityName(DataReference entity, IReadDataModel project)
        {
            return new AxisContinuousEntityReader(entity, project).QuantityName;
        }

        public static void SetQuantityName(DataReference entity, string QuantityName, Project project)
        {
            new AxisContinuousEntityWriter(entity, project).QuantityName = QuantityName;
        }

        public static string GetTitle(DataReference entity, IReadDataModel project)
        {
            return new AxisContinuousEntityReader(entity, project).Title;
        }

        public static void SetTitle(DataReference entity, string Title, Project project)
        {
            new AxisContinuousEntityWriter(entity, project).Title = Title;
        }

        public static object GetScale(DataReference entity, IReadDataModel project)
        {
            return new AxisContinuousEntityReader(entity, project).Scale;
        }

        public static void SetScale(DataReference entity, object Scale, Project project)
        {
            new AxisContinuousEntityWriter(entity, project).Scale = Scale;
        }

        public static bool GetAutomaticRange(DataReference entity, IReadDataModel project)
        {
            return new AxisContinuousEntityReader(entity, project).AutomaticRange;
        }

        public static void SetAutomaticRange(DataReference entity, bool AutomaticRange, Project project)
        {
            new AxisContinuousEntityWriter(entity, project).AutomaticRange = AutomaticRange;
        }

        public static double GetRangeMinimum(DataReference entity, IReadDataModel project)
        {
            return new AxisContinuousEntityReader(entity, project).RangeMinimum;
        }

        public static void SetRangeMinimum(DataReference entity, double RangeMinimum, Project project)
        {
            new AxisContinuousEntityWriter(entity, project).RangeMinimum = RangeMinimum;
        }

        public static double GetRangeMaximum(DataReference entity, IReadDataModel project)
        {
            return new AxisContinuousEntityReader(entity, project).RangeMaximum;
        }

        public static void SetRangeMaximum(DataReference entity, double RangeMaximum, Project project)
        {
            new AxisContinuousEntityWriter(entity, project).RangeMaximum = RangeMaximum;
        }
    }

    /// <summary>
    /// Auto-generated class that provides easy read/write access to a AxisContinuous entity from the Project or SolutionTree.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AxisContinuousEntityWriter : AxisContinuousEntityReader
    {
        private readonly Project _project;

        public AxisContinuousEntityWriter(DataReference entityReference, Project project) 
            : base(entityReference, project)
        {
            _project = project;
        }
         
        public new string QuantityName
        {
            get { return base.QuantityName; }
            set { this._project.SetProperties(_entity, new Dictionary<string,object>() { { "QuantityName", value } }); }
        }
        public new string Title
        {
            get { return base.Title; }
            set { this._project.SetProperties(_entity, new Dictionary<string,object>() { { "Title", value } }); }
        }
        public new object Scale
        {
            get { return base.Scale; }
            set { this._project.SetProperties(_entity, new Dictionary<string,object>() { { "Scale", value } }); }
        }
        public new bool AutomaticRange
        {
            get { return base.AutomaticRange; }
            set { this._project.SetProperties(_entity, new Dictionary<string,object>() { { "AutomaticRange", value } }); }
        }
        public new double RangeMinimum
        {
            get { return base.RangeMinimum; }
            set { this._project.SetProperties(_entity, new Dictionary<string,object>() { { "RangeMinimum", value } }); }
        }
        public new double RangeMaximum
        {
            get { return base.RangeMaximum; }
            set { this._project.SetProperties(_entity, new Dictionary<string,object>() { { "RangeMaximum", value } }); }
        }
    }
}
