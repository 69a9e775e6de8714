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
	public class BaseChartDataObjectEntityReader
	{
		public const string TypeString = "BaseChartDataObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public BaseChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " +
					entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

		/// <see cref="BaseChartDataObject.Chart"/>
		public DataReference Chart {
			get { return ((DataReference)_project.GetProperty(_entity, @"Chart")); }
		}

		/// <see cref="BaseChartDataObject.ChartType"/>
		public object ChartType {
			get { return _project.GetProperty(_entity, @"ChartType"); }
		}

		/// <see cref="BaseChartDataObject.IsInitialized"/>
		public bool IsInitialized {
			get { return ((bool)_project.GetProperty(_entity, @"IsInitialized")); }
		}

		/// <see cref="BaseChartDataObject.Icon"/>
		public string Icon {
			get { return ((string)_project.GetProperty(_entity, @"Icon")); }
		}

		/// <see cref="BaseChartDataObject.Model"/>
		public DataReference Model {
			get { return ((DataReference)_project.GetProperty(_entity, @"Model")); }
		}

		/// <see cref="BaseChartDataObject.ResponsePoint"/>
		public DataReference ResponsePoint {
			get { return ((DataReference)_project.GetProperty(_entity, @"ResponsePoint")); }
		}

		/// <see cref="BaseChartDataObject.IsResponsePointDependent"/>
		public bool IsResponsePointDependent {
			get { return ((bool)_project.GetProperty(_entity, @"IsResponsePointDependent")); }
		}

		/// <see cref="BaseChartDataObject.SupportAxes"/>
		public bool SupportAxes {
			get { return ((bool)_project.GetProperty(_entity, @"SupportAxes")); }
		}

		/// <see cref="BaseChartDataObject.AxesRestrictions"/>
		public object AxesRestrictions {
			get { return _project.GetProperty(_entity, @"AxesRestrictions"); }
		}

		/// <see cref="BaseChartDataObject.ParameterIsEnabled"/>
		public Dictionary<DataReference, bool> ParameterIsEnabled {
			get { return ((Dictionary<DataReference, bool>)_project.GetProperty(_entity, @"ParameterIsEnabled")); }
		}

		/// <see cref="BaseChartDataObject.VariableIsEnabled"/>
		public Dictionary<DataReference, bool> VariableIsEnabled {
			get { return ((Dictionary<DataReference, bool>)_project.GetProperty(_entity, @"VariableIsEnabled")); }
		}

		/// <see cref="BaseChartDataObject.SupportEnablingInput"/>
		public bool SupportEnablingInput {
			get { return ((bool)_project.GetProperty(_entity, @"SupportEnablingInput")); }
		}

		/// <see cref="BaseChartDataObject.SupportEnablingOutput"/>
		public bool SupportEnablingOutput {
			get { return ((bool)_project.GetProperty(_entity, @"SupportEnablingOutput")); }
		}

		/// <see cref="BaseChartDataObject.DisplayParameterFullName"/>
		public bool DisplayParameterFullName {
			get { return ((bool)_project.GetProperty(_entity, @"DisplayParameterFullName")); }
		}

		public static DataReference GetChart(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).Chart;
		}

		public static void SetChart(DataReference entity, DataReference Chart, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).Chart = Chart;
		}

		public static object GetChartType(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).ChartType;
		}

		public static void SetChartType(DataReference entity, object ChartType, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).ChartType = ChartType;
		}

		public static bool GetIsInitialized(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).IsInitialized;
		}

		public static void SetIsInitialized(DataReference entity, bool IsInitialized, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).IsInitialized = IsInitialized;
		}

		public static string GetIcon(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).Icon;
		}

		public static void SetIcon(DataReference entity, string Icon, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).Icon = Icon;
		}

		public static DataReference GetModel(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).Model;
		}

		public static void SetModel(DataReference entity, DataReference Model, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).Model = Model;
		}

		public static DataReference GetResponsePoint(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).ResponsePoint;
		}

		public static void SetResponsePoint(DataReference entity, DataReference ResponsePoint, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).ResponsePoint = ResponsePoint;
		}

		public static bool GetIsResponsePointDependent(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).IsResponsePointDependent;
		}

		public static void SetIsResponsePointDependent(DataReference entity, bool IsResponsePointDependent, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).IsResponsePointDependent = IsResponsePointDependent;
		}

		public static bool GetSupportAxes(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).SupportAxes;
		}

		public static void SetSupportAxes(DataReference entity, bool SupportAxes, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).SupportAxes = SupportAxes;
		}

		public static object GetAxesRestrictions(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).AxesRestrictions;
		}

		public static void SetAxesRestrictions(DataReference entity, object AxesRestrictions, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).AxesRestrictions = AxesRestrictions;
		}

		public static Dictionary<DataReference, bool> GetParameterIsEnabled(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).ParameterIsEnabled;
		}

		public static void SetParameterIsEnabled(DataReference entity, Dictionary<DataReference, bool> ParameterIsEnabled, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).ParameterIsEnabled = ParameterIsEnabled;
		}

		public static Dictionary<DataReference, bool> GetVariableIsEnabled(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).VariableIsEnabled;
		}

		public static void SetVariableIsEnabled(DataReference entity, Dictionary<DataReference, bool> VariableIsEnabled, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).VariableIsEnabled = VariableIsEnabled;
		}

		public static bool GetSupportEnablingInput(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).SupportEnablingInput;
		}

		public static void SetSupportEnablingInput(DataReference entity, bool SupportEnablingInput, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).SupportEnablingInput = SupportEnablingInput;
		}

		public static bool GetSupportEnablingOutput(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).SupportEnablingOutput;
		}

		public static void SetSupportEnablingOutput(DataReference entity, bool SupportEnablingOutput, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).SupportEnablingOutput = SupportEnablingOutput;
		}

		public static bool GetDisplayParameterFullName(DataReference entity, IReadDataModel project)
		{
			return new BaseChartDataObjectEntityReader(entity, project).DisplayParameterFullName;
		}

		public static void SetDisplayParameterFullName(DataReference entity, bool DisplayParameterFullName, Project project)
		{
			new BaseChartDataObjectEntityWriter(entity, project).DisplayParameterFullName = DisplayParameterFullName;
		}
	}
}
#pragma warning restore 1591
