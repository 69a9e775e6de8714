#pragma warning disable 1591
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// Provides strongly types access to the data model.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class BaseMonitoringChartDataObjectEntityReader
	{
		public const string TypeString = "BaseMonitoringChartDataObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public BaseMonitoringChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " +
					entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

		/// <see cref="BaseMonitoringChartDataObject.XAxis"/>
		public DataReference XAxis {
			get { return ((DataReference)_project.GetProperty(_entity, @"XAxis")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.XUpperAxis"/>
		public DataReference XUpperAxis {
			get { return ((DataReference)_project.GetProperty(_entity, @"XUpperAxis")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.YLeftAxis"/>
		public DataReference YLeftAxis {
			get { return ((DataReference)_project.GetProperty(_entity, @"YLeftAxis")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.YRightAxis"/>
		public DataReference YRightAxis {
			get { return ((DataReference)_project.GetProperty(_entity, @"YRightAxis")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.DataVariables"/>
		public List<DataReference> DataVariables {
			get { return ((List<DataReference>)_project.GetProperty(_entity, @"DataVariables")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.CurveVariables"/>
		public List<DataReference> CurveVariables {
			get { return ((List<DataReference>)_project.GetProperty(_entity, @"CurveVariables")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.GroupCurve"/>
		public Dictionary<DataReference, List<DataReference>> GroupCurve {
			get { return ((Dictionary<DataReference, List<DataReference>>)_project.GetProperty(_entity, @"GroupCurve")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.PropertiesDisplayed"/>
		public Dictionary<int, string> PropertiesDisplayed {
			get { return ((Dictionary<int, string>)_project.GetProperty(_entity, @"PropertiesDisplayed")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.IdxFeasibilityCurves"/>
		public List<int> IdxFeasibilityCurves {
			get { return ((List<int>)_project.GetProperty(_entity, @"IdxFeasibilityCurves")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.Units"/>
		public List<string> Units {
			get { return ((List<string>)_project.GetProperty(_entity, @"Units")); }
		}

		/// <see cref="BaseMonitoringChartDataObject.Quantities"/>
		public List<string> Quantities {
			get { return ((List<string>)_project.GetProperty(_entity, @"Quantities")); }
		}

		public static DataReference GetXAxis(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).XAxis;
		}

		public static void SetXAxis(DataReference entity, DataReference XAxis, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).XAxis = XAxis;
		}

		public static DataReference GetXUpperAxis(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).XUpperAxis;
		}

		public static void SetXUpperAxis(DataReference entity, DataReference XUpperAxis, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).XUpperAxis = XUpperAxis;
		}

		public static DataReference GetYLeftAxis(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).YLeftAxis;
		}

		public static void SetYLeftAxis(DataReference entity, DataReference YLeftAxis, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).YLeftAxis = YLeftAxis;
		}

		public static DataReference GetYRightAxis(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).YRightAxis;
		}

		public static void SetYRightAxis(DataReference entity, DataReference YRightAxis, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).YRightAxis = YRightAxis;
		}

		public static List<DataReference> GetDataVariables(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).DataVariables;
		}

		public static void SetDataVariables(DataReference entity, List<DataReference> DataVariables, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).DataVariables = DataVariables;
		}

		public static List<DataReference> GetCurveVariables(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).CurveVariables;
		}

		public static void SetCurveVariables(DataReference entity, List<DataReference> CurveVariables, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).CurveVariables = CurveVariables;
		}

		public static Dictionary<DataReference, List<DataReference>> GetGroupCurve(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).GroupCurve;
		}

		public static void SetGroupCurve(DataReference entity, Dictionary<DataReference, List<DataReference>> GroupCurve, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).GroupCurve = GroupCurve;
		}

		public static Dictionary<int, string> GetPropertiesDisplayed(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).PropertiesDisplayed;
		}

		public static void SetPropertiesDisplayed(DataReference entity, Dictionary<int, string> PropertiesDisplayed, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).PropertiesDisplayed = PropertiesDisplayed;
		}

		public static List<int> GetIdxFeasibilityCurves(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).IdxFeasibilityCurves;
		}

		public static void SetIdxFeasibilityCurves(DataReference entity, List<int> IdxFeasibilityCurves, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).IdxFeasibilityCurves = IdxFeasibilityCurves;
		}

		public static List<string> GetUnits(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).Units;
		}

		public static void SetUnits(DataReference entity, List<string> Units, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).Units = Units;
		}

		public static List<string> GetQuantities(DataReference entity, IReadDataModel project)
		{
			return new BaseMonitoringChartDataObjectEntityReader(entity, project).Quantities;
		}

		public static void SetQuantities(DataReference entity, List<string> Quantities, Project project)
		{
			new BaseMonitoringChartDataObjectEntityWriter(entity, project).Quantities = Quantities;
		}
	}
}
#pragma warning restore 1591
