using System.CodeDom.Compiler;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ChartVariableEntityReader
	{
		public const string TypeString = "ChartVariable";

		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public ChartVariableEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != ChartVariableEntityReader.TypeString)
			{
				throw new System.ArgumentException("Expected entity of type ChartVariable, got " + entityReference.Type, "entityReference");
			}

			_entity = entityReference;
			_project = project;
		}

		public string QualifiedName
		{
			get { return (string)_project.GetProperty(_entity, "QualifiedName"); }
		}
		public string RefinementLevel
		{
			get { return (string)_project.GetProperty(_entity, "RefinementLevel"); }
		}
		public DataReference ContainingChart
		{
			get { return (DataReference)_project.GetProperty(_entity, "ContainingChart"); }
		}
		public DataReference ChartVariable
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartVariable"); }
		}
		public double MinX
		{
			get { return (double)_project.GetProperty(_entity, "MinX"); }
		}
		public double MaxX
		{
			get { return (double)_project.GetProperty(_entity, "MaxX"); }
		}
		public double MinY
		{
			get { return (double)_project.GetProperty(_entity, "MinY"); }
		}
		public double MaxY
		{
			get { return (double)_project.GetProperty(_entity, "MaxY"); }
		}
		public float LineWidth
		{
			get { return (float)_project.GetProperty(_entity, "LineWidth"); }
		}
		public object Color
		{
			get { return _project.GetProperty(_entity, "Color"); }
		}
		public object SymbolSize
		{
			get { return _project.GetProperty(_entity, "SymbolSize"); }
		}

		public static string GetQualifiedName(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.QualifiedName;
		}
		public static void SetQualifiedName(DataReference entity, string QualifiedName, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.QualifiedName = QualifiedName;
		}
		public static string GetRefinementLevel(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.RefinementLevel;
		}
		public static void SetRefinementLevel(DataReference entity, string RefinementLevel, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.RefinementLevel = RefinementLevel;
		}
		public static DataReference GetContainingChart(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.ContainingChart;
		}
		public static void SetContainingChart(DataReference entity, DataReference ContainingChart, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.ContainingChart = ContainingChart;
		}
		public static DataReference GetChartVariable(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.ChartVariable;
		}
		public static void SetChartVariable(DataReference entity, DataReference ChartVariable, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.ChartVariable = ChartVariable;
		}
		public static double GetMinX(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.MinX;
		}
		public static void SetMinX(DataReference entity, double MinX, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.MinX = MinX;
		}
		public static double GetMaxX(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.MaxX;
		}
		public static void SetMaxX(DataReference entity, double MaxX, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.MaxX = MaxX;
		}
		public static double GetMinY(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.MinY;
		}
		public static void SetMinY(DataReference entity, double MinY, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.MinY = MinY;
		}
		public static double GetMaxY(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.MaxY;
		}
		public static void SetMaxY(DataReference entity, double MaxY, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.MaxY = MaxY;
		}
		public static float GetLineWidth(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.LineWidth;
		}
		public static void SetLineWidth(DataReference entity, float LineWidth, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.LineWidth = LineWidth;
		}
		public static object GetColor(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.Color;
		}
		public static void SetColor(DataReference entity, object Color, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.Color = Color;
		}
		public static object GetSymbolSize(DataReference entity, IReadDataModel project)
		{
			var entityReader = new ChartVariableEntityReader(entity, project);
			return entityReader.SymbolSize;
		}
		public static void SetSymbolSize(DataReference entity, object SymbolSize, Project project)
		{
			var entityWriter = new ChartVariableEntityWriter(entity, project);
			entityWriter.SymbolSize = SymbolSize;
		}
	}
}
