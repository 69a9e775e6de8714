using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AnalysisSettingsEntityReader
	{
		public const string TypeString = "AnalysisSettings";

		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public AnalysisSettingsEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != AnalysisSettingsEntityReader.TypeString)
			{
				throw new System.ArgumentException("Expected entity of type AnalysisSettings, got " + entityReference.Type, "entityReference");
			}

			_entity = entityReference;
			_project = project;
		}

		public object AnalysisType
		{
			get { return _project.GetProperty(_entity, "AnalysisType"); }
		}
		public object Initialization
		{
			get { return _project.GetProperty(_entity, "Initialization"); }
		}
		public object StartTime
		{
			get { return _project.GetProperty(_entity, "StartTime"); }
		}
		public object StepSize
		{
			get { return _project.GetProperty(_entity, "StepSize"); }
		}
		public object DurationDefinedBy
		{
			get { return _project.GetProperty(_entity, "DurationDefinedBy"); }
		}
		public int NumberOfSteps
		{
			get { return (int)_project.GetProperty(_entity, "NumberOfSteps"); }
		}
		public object EndTime
		{
			get { return _project.GetProperty(_entity, "EndTime"); }
		}
		public int MinimumIteration
		{
			get { return (int)_project.GetProperty(_entity, "MinimumIteration"); }
		}
		public int MaximumIteration
		{
			get { return (int)_project.GetProperty(_entity, "MaximumIteration"); }
		}
		public int RestartStep
		{
			get { return (int)_project.GetProperty(_entity, "RestartStep"); }
		}
		public object RestartTime
		{
			get { return _project.GetProperty(_entity, "RestartTime"); }
		}
		public object ObjectState
		{
			get { return _project.GetProperty(_entity, "ObjectState"); }
		}
		public Dictionary<string, string> Messages
		{
			get { return (Dictionary<string, string>)_project.GetProperty(_entity, "Messages"); }
		}
		public Dictionary<string, string> Errors
		{
			get { return (Dictionary<string, string>)_project.GetProperty(_entity, "Errors"); }
		}
		public object RestartStepTime
		{
			get { return _project.GetProperty(_entity, "RestartStepTime"); }
		}
		public object RestartStepFile
		{
			get { return _project.GetProperty(_entity, "RestartStepFile"); }
		}
		public bool DisableSolutionUpdate
		{
			get { return (bool)_project.GetProperty(_entity, "DisableSolutionUpdate"); }
		}

		public static object GetAnalysisType(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.AnalysisType;
		}
		public static void SetAnalysisType(DataReference entity, object AnalysisType, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.AnalysisType = AnalysisType;
		}
		public static object GetInitialization(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.Initialization;
		}
		public static void SetInitialization(DataReference entity, object Initialization, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.Initialization = Initialization;
		}
		public static object GetStartTime(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.StartTime;
		}
		public static void SetStartTime(DataReference entity, object StartTime, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.StartTime = StartTime;
		}
		public static object GetStepSize(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.StepSize;
		}
		public static void SetStepSize(DataReference entity, object StepSize, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.StepSize = StepSize;
		}
		public static object GetDurationDefinedBy(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.DurationDefinedBy;
		}
		public static void SetDurationDefinedBy(DataReference entity, object DurationDefinedBy, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.DurationDefinedBy = DurationDefinedBy;
		}
		public static int GetNumberOfSteps(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.NumberOfSteps;
		}
		public static void SetNumberOfSteps(DataReference entity, int NumberOfSteps, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.NumberOfSteps = NumberOfSteps;
		}
		public static object GetEndTime(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.EndTime;
		}
		public static void SetEndTime(DataReference entity, object EndTime, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.EndTime = EndTime;
		}
		public static int GetMinimumIteration(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.MinimumIteration;
		}
		public static void SetMinimumIteration(DataReference entity, int MinimumIteration, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.MinimumIteration = MinimumIteration;
		}
		public static int GetMaximumIteration(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.MaximumIteration;
		}
		public static void SetMaximumIteration(DataReference entity, int MaximumIteration, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.MaximumIteration = MaximumIteration;
		}
		public static int GetRestartStep(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.RestartStep;
		}
		public static void SetRestartStep(DataReference entity, int RestartStep, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.RestartStep = RestartStep;
		}
		public static object GetRestartTime(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.RestartTime;
		}
		public static void SetRestartTime(DataReference entity, object RestartTime, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.RestartTime = RestartTime;
		}
		public static object GetObjectState(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.ObjectState;
		}
		public static void SetObjectState(DataReference entity, object ObjectState, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.ObjectState = ObjectState;
		}
		public static Dictionary<string, string> GetMessages(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.Messages;
		}
		public static void SetMessages(DataReference entity, Dictionary<string, string> Messages, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.Messages = Messages;
		}
		public static Dictionary<string, string> GetErrors(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.Errors;
		}
		public static void SetErrors(DataReference entity, Dictionary<string, string> Errors, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.Errors = Errors;
		}
		public static object GetRestartStepTime(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.RestartStepTime;
		}
		public static void SetRestartStepTime(DataReference entity, object RestartStepTime, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.RestartStepTime = RestartStepTime;
		}
		public static object GetRestartStepFile(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.RestartStepFile;
		}
		public static void SetRestartStepFile(DataReference entity, object RestartStepFile, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.RestartStepFile = RestartStepFile;
		}
		public static bool GetDisableSolutionUpdate(DataReference entity, IReadDataModel project)
		{
			var entityReader = new AnalysisSettingsEntityReader(entity, project);
			return entityReader.DisableSolutionUpdate;
		}
		public static void SetDisableSolutionUpdate(DataReference entity, bool DisableSolutionUpdate, Project project)
		{
			var entityWriter = new AnalysisSettingsEntityWriter(entity, project);
			entityWriter.DisableSolutionUpdate = DisableSolutionUpdate;
		}
	}
}
