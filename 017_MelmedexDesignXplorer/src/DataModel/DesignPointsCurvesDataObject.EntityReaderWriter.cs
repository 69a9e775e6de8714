using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// A wrapper class that exposes only getter methods for the entity's properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointsCurvesDataObjectEntityReader
    {
        public const string TypeString = "DesignPointsCurvesDataObject";
        
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public DesignPointsCurvesDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type DesignPointsCurvesDataObject, got " + entityReference.Type, "entityReference");
            this._entity = entityReference;
            this._project = project;
        }

        public object Axes { get { return _project.GetProperty(_entity, "Axes"); } }
        public DataReference XBottomAxis { get { return (DataReference)_project.GetProperty(_entity, "XBottomAxis"); } }
        public DataReference YLeftAxis { get { return (DataReference)_project.GetProperty(_entity, "YLeftAxis"); } }
        public DataReference XTopAxis { get { return (DataReference)_project.GetProperty(_entity, "XTopAxis"); } }
        public DataReference YRightAxis { get { return (DataReference)_project.GetProperty(_entity, "YRightAxis"); } }
        public List<DataReference> Variables { get { return (List<DataReference>)_project.GetProperty(_entity, "Variables"); } }
        public List<DataReference> DataVariables { get { return (List<DataReference>)_project.GetProperty(_entity, "DataVariables"); } }
        public List<DataReference> XAxesLabels { get { return (List<DataReference>)_project.GetProperty(_entity, "XAxesLabels"); } }

        public static object GetAxes(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).Axes; }
        public static void SetAxes(DataReference entity, object Axes, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).Axes = Axes; }
        public static DataReference GetXBottomAxis(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).XBottomAxis; }
        public static void SetXBottomAxis(DataReference entity, DataReference XBottomAxis, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).XBottomAxis = XBottomAxis; }
        public static DataReference GetYLeftAxis(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).YLeftAxis; }
        public static void SetYLeftAxis(DataReference entity, DataReference YLeftAxis, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).YLeftAxis = YLeftAxis; }
        public static DataReference GetXTopAxis(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).XTopAxis; }
        public static void SetXTopAxis(DataReference entity, DataReference XTopAxis, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).XTopAxis = XTopAxis; }
        public static DataReference GetYRightAxis(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).YRightAxis; }
        public static void SetYRightAxis(DataReference entity, DataReference YRightAxis, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).YRightAxis = YRightAxis; }
        public static List<DataReference> GetVariables(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).Variables; }
        public static void SetVariables(DataReference entity, List<DataReference> Variables, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).Variables = Variables; }
        public static List<DataReference> GetDataVariables(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).DataVariables; }
        public static void SetDataVariables(DataReference entity, List<DataReference> DataVariables, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).DataVariables = DataVariables; }
        public static List<DataReference> GetXAxesLabels(DataReference entity, IReadDataModel project) { return new DesignPointsCurvesDataObjectEntityReader(entity, project).XAxesLabels; }
        public static void SetXAxesLabels(DataReference entity, List<DataReference> XAxesLabels, Project project) { new DesignPointsCurvesDataObjectEntityWriter(entity, project).XAxesLabels = XAxesLabels; }
    }

    /// <summary>
    /// A wrapper class that exposes both getter and setter methods for the entity's properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointsCurvesDataObjectEntityWriter : DesignPointsCurvesDataObjectEntityReader
    {
        private readonly Project _project;

        public DesignPointsCurvesDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public new object Axes
        {
            get { return base.Axes; }
            set { var properties = new Dictionary<string, object>(); properties.Add("Axes", value); _project.SetProperties(_entity, properties); }
        }
        
        public new DataReference XBottomAxis
        {
            get { return base.XBottomAxis; }
            set { var properties = new Dictionary<string, object>(); properties.Add("XBottomAxis", value); _project.SetProperties(_entity, properties); }
        }
        
        public new DataReference YLeftAxis
        {
            get { return base.YLeftAxis; }
            set { var properties = new Dictionary<string, object>(); properties.Add("YLeftAxis", value); _project.SetProperties(_entity, properties); }
        }
        
        public new DataReference XTopAxis
        {
            get { return base.XTopAxis; }
            set { var properties = new Dictionary<string, object>(); properties.Add("XTopAxis", value); _project.SetProperties(_entity, properties); }
        }
        
        public new DataReference YRightAxis
        {
            get { return base.YRightAxis; }
            set { var properties = new Dictionary<string, object>(); properties.Add("YRightAxis", value); _project.SetProperties(_entity, properties); }
        }
        
        public new List<DataReference> Variables
        {
            get { return base.Variables; }
            set { var properties = new Dictionary<string, object>(); properties.Add("Variables", value); _project.SetProperties(_entity, properties); }
        }
        
        public new List<DataReference> DataVariables
        {
            get { return base.DataVariables; }
            set { var properties = new Dictionary<string, object>(); properties.Add("DataVariables", value); _project.SetProperties(_entity, properties); }
        }
        
        public new List<DataReference> XAxesLabels
        {
            get { return base.XAxesLabels; }
            set { var properties = new Dictionary<string, object>(); properties.Add("XAxesLabels", value); _project.SetProperties(_entity, properties); }
        }


    }

}
