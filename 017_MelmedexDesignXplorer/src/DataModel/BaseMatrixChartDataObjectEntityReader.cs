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
	public class BaseMatrixChartDataObjectEntityReader
	{
		public const string TypeString = "BaseMatrixChartDataObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public BaseMatrixChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " +
					entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

		/// <see cref="BaseMatrixChartDataObject.DataVariables"/>
		public Dictionary<DataReference, DataReference> DataVariables {
			get { return ((Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, @"DataVariables")); }
		}

		/// <see cref="BaseMatrixChartDataObject.Variables"/>
		public Dictionary<DataReference, DataReference> Variables {
			get { return ((Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, @"Variables")); }
		}

		public static Dictionary<DataReference, DataReference> GetDataVariables(DataReference entity, IReadDataModel project)
		{
			return new BaseMatrixChartDataObjectEntityReader(entity, project).DataVariables;
		}

		public static void SetDataVariables(DataReference entity, Dictionary<DataReference, DataReference> DataVariables, Project project)
		{
			new BaseMatrixChartDataObjectEntityWriter(entity, project).DataVariables = DataVariables;
		}

		public static Dictionary<DataReference, DataReference> GetVariables(DataReference entity, IReadDataModel project)
		{
			return new BaseMatrixChartDataObjectEntityReader(entity, project).Variables;
		}

		public static void SetVariables(DataReference entity, Dictionary<DataReference, DataReference> Variables, Project project)
		{
			new BaseMatrixChartDataObjectEntityWriter(entity, project).Variables = Variables;
		}
	}
}
#pragma warning restore 1591
