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
	public class BaseChartDataObjectEntityWriter : BaseChartDataObjectEntityReader
	{
		private readonly Project _project;
		
		public BaseChartDataObjectEntityWriter(DataReference entityReference, Project project) :
			base(entityReference, project)
		{
			_project = project;
		}
		
		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.Chart"/>. 
		/// </summary>
		public new DataReference Chart { 
			get { return base.Chart; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"Chart", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.ChartType"/>. 
		/// </summary>
		public new object ChartType { 
			get { return base.ChartType; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"ChartType", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.IsInitialized"/>. 
		/// </summary>
		public new bool IsInitialized { 
			get { return base.IsInitialized; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"IsInitialized", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.Icon"/>. 
		/// </summary>
		public new string Icon { 
			get { return base.Icon; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"Icon", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.Model"/>. 
		/// </summary>
		public new DataReference Model { 
			get { return base.Model; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"Model", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.ResponsePoint"/>. 
		/// </summary>
		public new DataReference ResponsePoint { 
			get { return base.ResponsePoint; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"ResponsePoint", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.IsResponsePointDependent"/>. 
		/// </summary>
		public new bool IsResponsePointDependent { 
			get { return base.IsResponsePointDependent; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"IsResponsePointDependent", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.SupportAxes"/>. 
		/// </summary>
		public new bool SupportAxes { 
			get { return base.SupportAxes; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"SupportAxes", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.AxesRestrictions"/>. 
		/// </summary>
		public new object AxesRestrictions { 
			get { return base.AxesRestrictions; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"AxesRestrictions", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.ParameterIsEnabled"/>. 
		/// </summary>
		public new Dictionary<DataReference, bool> ParameterIsEnabled { 
			get { return base.ParameterIsEnabled; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"ParameterIsEnabled", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.VariableIsEnabled"/>. 
		/// </summary>
		public new Dictionary<DataReference, bool> VariableIsEnabled { 
			get { return base.VariableIsEnabled; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"VariableIsEnabled", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.SupportEnablingInput"/>. 
		/// </summary>
		public new bool SupportEnablingInput { 
			get { return base.SupportEnablingInput; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"SupportEnablingInput", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.SupportEnablingOutput"/>. 
		/// </summary>
		public new bool SupportEnablingOutput { 
			get { return base.SupportEnablingOutput; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"SupportEnablingOutput", value } });
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BaseChartDataObject.DisplayParameterFullName"/>. 
		/// </summary>
		public new bool DisplayParameterFullName { 
			get { return base.DisplayParameterFullName; }
			set { 
				_project.SetProperties(_entity, new Dictionary<string, object>() { {@"DisplayParameterFullName", value } });
			}
		}
	}
}
#pragma warning restore 1591
