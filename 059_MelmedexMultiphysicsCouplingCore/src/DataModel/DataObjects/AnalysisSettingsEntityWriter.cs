using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AnalysisSettingsEntityWriter : AnalysisSettingsEntityReader
	{
		private readonly Project _project;

		public AnalysisSettingsEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}

		public new object AnalysisType
		{
			get { return base.AnalysisType; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"AnalysisType", value} }); }
		}
		public new object Initialization
		{
			get { return base.Initialization; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"Initialization", value} }); }
		}
		public new object StartTime
		{
			get { return base.StartTime; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"StartTime", value} }); }
		}
		public new object StepSize
		{
			get { return base.StepSize; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"StepSize", value} }); }
		}
		public new object DurationDefinedBy
		{
			get { return base.DurationDefinedBy; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"DurationDefinedBy", value} }); }
		}
		public new int NumberOfSteps
		{
			get { return base.NumberOfSteps; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"NumberOfSteps", value} }); }
		}
		public new object EndTime
		{
			get { return base.EndTime; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"EndTime", value} }); }
		}
		public new int MinimumIteration
		{
			get { return base.MinimumIteration; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"MinimumIteration", value} }); }
		}
		public new int MaximumIteration
		{
			get { return base.MaximumIteration; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"MaximumIteration", value} }); }
		}
		public new int RestartStep
		{
			get { return base.RestartStep; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"RestartStep", value} }); }
		}
		public new object RestartTime
		{
			get { return base.RestartTime; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"RestartTime", value} }); }
		}
		public new object ObjectState
		{
			get { return base.ObjectState; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"ObjectState", value} }); }
		}
		public new Dictionary<string, string> Messages
		{
			get { return base.Messages; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"Messages", value} }); }
		}
		public new Dictionary<string, string> Errors
		{
			get { return base.Errors; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"Errors", value} }); }
		}
		public new object RestartStepTime
		{
			get { return base.RestartStepTime; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"RestartStepTime", value} }); }
		}
		public new object RestartStepFile
		{
			get { return base.RestartStepFile; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"RestartStepFile", value} }); }
		}
		public new bool DisableSolutionUpdate
		{
			get { return base.DisableSolutionUpdate; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"DisableSolutionUpdate", value} }); }
		}
	}
}
