namespace Melmedex.DesignXplorer.DataModel
{

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class PredictedvsObservedScatterChartDataObjectEntityReader
	{
		public const string TypeString = "PredictedvsObservedScatterChartDataObject";

		protected readonly Melmedex.Core.DataModel.DataReference _entity;
		private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public PredictedvsObservedScatterChartDataObjectEntityReader (Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}

			_entity = entityReference;
			_project = project;
		}

		public Melmedex.Core.DataModel.DataReference GOF
		{
			get
			{
				return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "GOF");
			}
		}

		public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> Outputs
		{
			get
			{
				return (System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "Outputs");
			}
		}

		public Melmedex.Core.DataModel.DataReference XAxis
		{
			get
			{
				return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "XAxis");
			}
		}

		public Melmedex.Core.DataModel.DataReference YAxis
		{
			get
			{
				return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "YAxis");
			}
		}

		public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DiagonalLine_DataVariables
		{
			get
			{
				return (System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "DiagonalLine_DataVariables");
			}
		}

		public Melmedex.Core.DataModel.DataReference DiagonalLine_Variable
		{
			get
			{
				return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "DiagonalLine_Variable");
			}
		}

		public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> PredictedSamples_DataVariables
		{
			get
			{
				return (System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "PredictedSamples_DataVariables");
			}
		}

		public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> ObservedSamples_DataVariables
		{
			get
			{
				return (System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "ObservedSamples_DataVariables");
			}
		}

		public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> Output_Variables
		{
			get
			{
				return (System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "Output_Variables");
			}
		}

		public bool ShowVerificationPoints
		{
			get
			{
				return (bool)_project.GetProperty(_entity, "ShowVerificationPoints");
			}
		}

		public bool ShowLearningPoints
		{
			get
			{
				return (bool)_project.GetProperty(_entity, "ShowLearningPoints");
			}
		}

		public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> PredictedVerifPoints_DataVariables
		{
			get
			{
				return (System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "PredictedVerifPoints_DataVariables");
			}
		}

		public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> ObservedVerifPoints_DataVariables
		{
			get
			{
				return (System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "ObservedVerifPoints_DataVariables");
			}
		}

		public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> OutputVerif_Variables
		{
			get
			{
				return (System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "OutputVerif_Variables");
			}
		}

		public static Melmedex.Core.DataModel.DataReference GetGOF(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).GOF;
		}

		public static void SetGOF(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference GOF, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).GOF = GOF;
		}

		public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> GetOutputs(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).Outputs;
		}

		public static void SetOutputs(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> Outputs, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).Outputs = Outputs;
		}

		public static Melmedex.Core.DataModel.DataReference GetXAxis(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).XAxis;
		}

		public static void SetXAxis(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference XAxis, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).XAxis = XAxis;
		}

		public static Melmedex.Core.DataModel.DataReference GetYAxis(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).YAxis;
		}

		public static void SetYAxis(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference YAxis, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).YAxis = YAxis;
		}

		public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> GetDiagonalLine_DataVariables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).DiagonalLine_DataVariables;
		}

		public static void SetDiagonalLine_DataVariables(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DiagonalLine_DataVariables, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).DiagonalLine_DataVariables = DiagonalLine_DataVariables;
		}

		public static Melmedex.Core.DataModel.DataReference GetDiagonalLine_Variable(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).DiagonalLine_Variable;
		}

		public static void SetDiagonalLine_Variable(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference DiagonalLine_Variable, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).DiagonalLine_Variable = DiagonalLine_Variable;
		}

		public static System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> GetPredictedSamples_DataVariables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).PredictedSamples_DataVariables;
		}

		public static void SetPredictedSamples_DataVariables(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> PredictedSamples_DataVariables, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).PredictedSamples_DataVariables = PredictedSamples_DataVariables;
		}

		public static System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> GetObservedSamples_DataVariables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).ObservedSamples_DataVariables;
		}

		public static void SetObservedSamples_DataVariables(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> ObservedSamples_DataVariables, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).ObservedSamples_DataVariables = ObservedSamples_DataVariables;
		}

		public static System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> GetOutput_Variables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).Output_Variables;
		}

		public static void SetOutput_Variables(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> Output_Variables, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).Output_Variables = Output_Variables;
		}

		public static bool GetShowVerificationPoints(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).ShowVerificationPoints;
		}

		public static void SetShowVerificationPoints(Melmedex.Core.DataModel.DataReference entity, bool ShowVerificationPoints, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).ShowVerificationPoints = ShowVerificationPoints;
		}

		public static bool GetShowLearningPoints(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).ShowLearningPoints;
		}

		public static void SetShowLearningPoints(Melmedex.Core.DataModel.DataReference entity, bool ShowLearningPoints, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).ShowLearningPoints = ShowLearningPoints;
		}

		public static System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> GetPredictedVerifPoints_DataVariables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).PredictedVerifPoints_DataVariables;
		}

		public static void SetPredictedVerifPoints_DataVariables(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> PredictedVerifPoints_DataVariables, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).PredictedVerifPoints_DataVariables = PredictedVerifPoints_DataVariables;
		}

		public static System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> GetObservedVerifPoints_DataVariables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).ObservedVerifPoints_DataVariables;
		}

		public static void SetObservedVerifPoints_DataVariables(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> ObservedVerifPoints_DataVariables, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).ObservedVerifPoints_DataVariables = ObservedVerifPoints_DataVariables;
		}

		public static System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> GetOutputVerif_Variables(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return (new PredictedvsObservedScatterChartDataObjectEntityReader(entity, project)).OutputVerif_Variables;
		}

		public static void SetOutputVerif_Variables(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> OutputVerif_Variables, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			(new PredictedvsObservedScatterChartDataObjectEntityWriter(entity, project)).OutputVerif_Variables = OutputVerif_Variables;
		}
	}
}
