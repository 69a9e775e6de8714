using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class PredictedvsObservedScatterChartDataObjectEntityWriter : PredictedvsObservedScatterChartDataObjectEntityReader
	{
		private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

		public PredictedvsObservedScatterChartDataObjectEntityWriter (Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
		{
			_project = project;
		}

		public new Melmedex.Core.DataModel.DataReference GOF
		{
			get
			{
				return base.GOF;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("GOF", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> Outputs
		{
			get
			{
				return base.Outputs;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("Outputs", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new Melmedex.Core.DataModel.DataReference XAxis
		{
			get
			{
				return base.XAxis;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("XAxis", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new Melmedex.Core.DataModel.DataReference YAxis
		{
			get
			{
				return base.YAxis;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("YAxis", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DiagonalLine_DataVariables
		{
			get
			{
				return base.DiagonalLine_DataVariables;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("DiagonalLine_DataVariables", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new Melmedex.Core.DataModel.DataReference DiagonalLine_Variable
		{
			get
			{
				return base.DiagonalLine_Variable;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("DiagonalLine_Variable", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> PredictedSamples_DataVariables
		{
			get
			{
				return base.PredictedSamples_DataVariables;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("PredictedSamples_DataVariables", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> ObservedSamples_DataVariables
		{
			get
			{
				return base.ObservedSamples_DataVariables;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("ObservedSamples_DataVariables", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> Output_Variables
		{
			get
			{
				return base.Output_Variables;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("Output_Variables", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new bool ShowVerificationPoints
		{
			get
			{
				return base.ShowVerificationPoints;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("ShowVerificationPoints", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new bool ShowLearningPoints
		{
			get
			{
				return base.ShowLearningPoints;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("ShowLearningPoints", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> PredictedVerifPoints_DataVariables
		{
			get
			{
				return base.PredictedVerifPoints_DataVariables;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("PredictedVerifPoints_DataVariables", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> ObservedVerifPoints_DataVariables
		{
			get
			{
				return base.ObservedVerifPoints_DataVariables;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("ObservedVerifPoints_DataVariables", value);
				_project.SetProperties(_entity, prop);
			}
		}

		public new System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> OutputVerif_Variables
		{
			get
			{
				return base.OutputVerif_Variables;
			}
			set
			{
				var prop = new System.Collections.Generic.Dictionary<string, object>();
				prop.Add("OutputVerif_Variables", value);
				_project.SetProperties(_entity, prop);
			}
		}
	}
}
