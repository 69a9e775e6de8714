using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ChartVariableEntityWriter : ChartVariableEntityReader
	{
		private readonly Project _project;

		public ChartVariableEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}

		public new string QualifiedName
		{
			get { return base.QualifiedName; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"QualifiedName", value} }); }
		}
		public new string RefinementLevel
		{
			get { return base.RefinementLevel; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"RefinementLevel", value} }); }
		}
		public new DataReference ContainingChart
		{
			get { return base.ContainingChart; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"ContainingChart", value} }); }
		}
		public new DataReference ChartVariable
		{
			get { return base.ChartVariable; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"ChartVariable", value} }); }
		}
		public new double MinX
		{
			get { return base.MinX; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"MinX", value} }); }
		}
		public new double MaxX
		{
			get { return base.MaxX; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"MaxX", value} }); }
		}
		public new double MinY
		{
			get { return base.MinY; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"MinY", value} }); }
		}
		public new double MaxY
		{
			get { return base.MaxY; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"MaxY", value} }); }
		}
		public new float LineWidth
		{
			get { return base.LineWidth; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"LineWidth", value} }); }
		}
		public new object Color
		{
			get { return base.Color; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"Color", value} }); }
		}
		public new object SymbolSize
		{
			get { return base.SymbolSize; }
			set { _project.SetProperties(_entity, new Dictionary<string, object>() { {"SymbolSize", value} }); }
		}
	}
}
