#pragma warning disable 1591
namespace Melmedex.DesignXplorer.DataModel
{
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResponseChartDataObjectEntityReader
	{
		public const string TypeString = "ResponseChartDataObject";

		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public ResponseChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new ArgumentException("Expected entity of type ResponseChartDataObject, got " + entityReference.Type, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}

		public object Mode
		{
			get { return _project.GetProperty(_entity, "Mode"); }
		}

		public bool Is3DModeAvailable
		{
			get { return (bool)_project.GetProperty(_entity, "Is3DModeAvailable"); }
		}

		public int ChartResolutionAlongX
		{
			get { return (int)_project.GetProperty(_entity, "ChartResolutionAlongX"); }
		}

		public int ChartResolutionAlongY
		{
			get { return (int)_project.GetProperty(_entity, "ChartResolutionAlongY"); }
		}

		public int NumberOfSlices
		{
			get { return (int)_project.GetProperty(_entity, "NumberOfSlices"); }
		}

		public bool ShowDesignPoints
		{
			get { return (bool)_project.GetProperty(_entity, "ShowDesignPoints"); }
		}

		public object Axes
		{
			get { return _project.GetProperty(_entity, "Axes"); }
		}

		public DataReference ChartXY
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXY"); }
		}

		public DataReference ChartXY_XAxis
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXY_XAxis"); }
		}

		public DataReference ChartXY_YAxis
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXY_YAxis"); }
		}

		public List<DataReference> ChartXY_Variables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXY_Variables"); }
		}

		public List<DataReference> ChartXY_DataVariables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXY_DataVariables"); }
		}

		public DataReference ChartXY_DOEVariable
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXY_DOEVariable"); }
		}

		public List<DataReference> ChartXY_DOEDataVariables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXY_DOEDataVariables"); }
		}

		public List<DataReference> ChartXY_ManufVariables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXY_ManufVariables"); }
		}

		public List<DataReference> ChartXY_ManufDataVariables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXY_ManufDataVariables"); }
		}

		public DataReference ChartXYZ
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXYZ"); }
		}

		public DataReference ChartXYZ_XAxis
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXYZ_XAxis"); }
		}

		public DataReference ChartXYZ_YAxis
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXYZ_YAxis"); }
		}

		public DataReference ChartXYZ_ZAxis
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXYZ_ZAxis"); }
		}

		public DataReference ChartXYZ_Variable
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXYZ_Variable"); }
		}

		public List<DataReference> ChartXYZ_DataVariables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXYZ_DataVariables"); }
		}

		public DataReference ChartXYZ_DOEVariable
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXYZ_DOEVariable"); }
		}

		public List<DataReference> ChartXYZ_DOEDataVariables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXYZ_DOEDataVariables"); }
		}

		public DataReference ChartXYZ_ManufVariable
		{
			get { return (DataReference)_project.GetProperty(_entity, "ChartXYZ_ManufVariable"); }
		}

		public List<DataReference> ChartXYZ_ManufDataVariables
		{
			get { return (List<DataReference>)_project.GetProperty(_entity, "ChartXYZ_ManufDataVariables"); }
		}

		public static object GetMode(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).Mode;
		public static void SetMode(DataReference entity, object Mode, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).Mode = Mode;
		public static bool GetIs3DModeAvailable(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).Is3DModeAvailable;
		public static void SetIs3DModeAvailable(DataReference entity, bool Is3DModeAvailable, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).Is3DModeAvailable = Is3DModeAvailable;
		public static int GetChartResolutionAlongX(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartResolutionAlongX;
		public static void SetChartResolutionAlongX(DataReference entity, int ChartResolutionAlongX, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartResolutionAlongX = ChartResolutionAlongX;
		public static int GetChartResolutionAlongY(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartResolutionAlongY;
		public static void SetChartResolutionAlongY(DataReference entity, int ChartResolutionAlongY, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartResolutionAlongY = ChartResolutionAlongY;
		public static int GetNumberOfSlices(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).NumberOfSlices;
		public static void SetNumberOfSlices(DataReference entity, int NumberOfSlices, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).NumberOfSlices = NumberOfSlices;
		public static bool GetShowDesignPoints(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ShowDesignPoints;
		public static void SetShowDesignPoints(DataReference entity, bool ShowDesignPoints, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ShowDesignPoints = ShowDesignPoints;
		public static object GetAxes(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).Axes;
		public static void SetAxes(DataReference entity, object Axes, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).Axes = Axes;
		public static DataReference GetChartXY(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY;
		public static void SetChartXY(DataReference entity, DataReference ChartXY, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY = ChartXY;
		public static DataReference GetChartXY_XAxis(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_XAxis;
		public static void SetChartXY_XAxis(DataReference entity, DataReference ChartXY_XAxis, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_XAxis = ChartXY_XAxis;
		public static DataReference GetChartXY_YAxis(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_YAxis;
		public static void SetChartXY_YAxis(DataReference entity, DataReference ChartXY_YAxis, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_YAxis = ChartXY_YAxis;
		public static List<DataReference> GetChartXY_Variables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_Variables;
		public static void SetChartXY_Variables(DataReference entity, List<DataReference> ChartXY_Variables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_Variables = ChartXY_Variables;
		public static List<DataReference> GetChartXY_DataVariables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_DataVariables;
		public static void SetChartXY_DataVariables(DataReference entity, List<DataReference> ChartXY_DataVariables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_DataVariables = ChartXY_DataVariables;
		public static DataReference GetChartXY_DOEVariable(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_DOEVariable;
		public static void SetChartXY_DOEVariable(DataReference entity, DataReference ChartXY_DOEVariable, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_DOEVariable = ChartXY_DOEVariable;
		public static List<DataReference> GetChartXY_DOEDataVariables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_DOEDataVariables;
		public static void SetChartXY_DOEDataVariables(DataReference entity, List<DataReference> ChartXY_DOEDataVariables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_DOEDataVariables = ChartXY_DOEDataVariables;
		public static List<DataReference> GetChartXY_ManufVariables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_ManufVariables;
		public static void SetChartXY_ManufVariables(DataReference entity, List<DataReference> ChartXY_ManufVariables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_ManufVariables = ChartXY_ManufVariables;
		public static List<DataReference> GetChartXY_ManufDataVariables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXY_ManufDataVariables;
		public static void SetChartXY_ManufDataVariables(DataReference entity, List<DataReference> ChartXY_ManufDataVariables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXY_ManufDataVariables = ChartXY_ManufDataVariables;
		public static DataReference GetChartXYZ(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ;
		public static void SetChartXYZ(DataReference entity, DataReference ChartXYZ, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ = ChartXYZ;
		public static DataReference GetChartXYZ_XAxis(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_XAxis;
		public static void SetChartXYZ_XAxis(DataReference entity, DataReference ChartXYZ_XAxis, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_XAxis = ChartXYZ_XAxis;
		public static DataReference GetChartXYZ_YAxis(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_YAxis;
		public static void SetChartXYZ_YAxis(DataReference entity, DataReference ChartXYZ_YAxis, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_YAxis = ChartXYZ_YAxis;
		public static DataReference GetChartXYZ_ZAxis(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_ZAxis;
		public static void SetChartXYZ_ZAxis(DataReference entity, DataReference ChartXYZ_ZAxis, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_ZAxis = ChartXYZ_ZAxis;
		public static DataReference GetChartXYZ_Variable(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_Variable;
		public static void SetChartXYZ_Variable(DataReference entity, DataReference ChartXYZ_Variable, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_Variable = ChartXYZ_Variable;
		public static List<DataReference> GetChartXYZ_DataVariables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_DataVariables;
		public static void SetChartXYZ_DataVariables(DataReference entity, List<DataReference> ChartXYZ_DataVariables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_DataVariables = ChartXYZ_DataVariables;
		public static DataReference GetChartXYZ_DOEVariable(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_DOEVariable;
		public static void SetChartXYZ_DOEVariable(DataReference entity, DataReference ChartXYZ_DOEVariable, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_DOEVariable = ChartXYZ_DOEVariable;
		public static List<DataReference> GetChartXYZ_DOEDataVariables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_DOEDataVariables;
		public static void SetChartXYZ_DOEDataVariables(DataReference entity, List<DataReference> ChartXYZ_DOEDataVariables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_DOEDataVariables = ChartXYZ_DOEDataVariables;
		public static DataReference GetChartXYZ_ManufVariable(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_ManufVariable;
		public static void SetChartXYZ_ManufVariable(DataReference entity, DataReference ChartXYZ_ManufVariable, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_ManufVariable = ChartXYZ_ManufVariable;
		public static List<DataReference> GetChartXYZ_ManufDataVariables(DataReference entity, IReadDataModel project) => new ResponseChartDataObjectEntityReader(entity, project).ChartXYZ_ManufDataVariables;
		public static void SetChartXYZ_ManufDataVariables(DataReference entity, List<DataReference> ChartXYZ_ManufDataVariables, Project project) => new ResponseChartDataObjectEntityWriter(entity, project).ChartXYZ_ManufDataVariables = ChartXYZ_ManufDataVariables;
	}
}

#pragma warning restore 1591
