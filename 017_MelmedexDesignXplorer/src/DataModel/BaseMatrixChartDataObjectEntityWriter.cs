#pragma warning disable 1591
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// Provides strongly types access to modify the data model.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class BaseMatrixChartDataObjectEntityWriter : BaseMatrixChartDataObjectEntityReader
	{
		private readonly Project _project;
		
		public BaseMatrixChartDataObjectEntityWriter(DataReference entityReference, Project project) :
			base(entityReference, project)
		{
			_project = project;
		}
		
		/// <summary>
		/// Gets or sets the <see cref="BaseMatrixChartDataObject.DataVariables"/>. 
		/// </summary>
		public new Dictionary<DataReference, DataReference> DataVariables { 
			get { return base.DataVariables; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"DataVariables", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseMatrixChartDataObject.Variables"/>. 
		/// </summary>
		public new Dictionary<DataReference, DataReference> Variables { 
			get { return base.Variables; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"Variables", value } });
			}
		}
	}
}
#pragma warning restore 1591
