using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AQWA.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResultsDataObjectEntityReader
	{
		public const string TypeString = "ResultsDataObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public ResultsDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type ResultsDataObject, got " + entityReference.Type, "entityReference");

			this._entity = entityReference;
			this._project = project;
		}

		public string Caption
		{
			get { return (string)this._project.GetProperty(this._entity, "Caption"); }
		}

		public DataReference FileReference
		{
			get { return (DataReference)this._project.GetProperty(this._entity, "FileReference"); }
		}

		public string StableHash
		{
			get { return (string)this._project.GetProperty(this._entity, "StableHash"); }
		}

		public string PhysicsType
		{
			get { return (string)this._project.GetProperty(this._entity, "PhysicsType"); }
		}

		public string AnalysisType
		{
			get { return (string)this._project.GetProperty(this._entity, "AnalysisType"); }
		}

		public string SolverType
		{
			get { return (string)this._project.GetProperty(this._entity, "SolverType"); }
		}

		public static string GetCaption(DataReference entity, IReadDataModel project)
		{
			return new ResultsDataObjectEntityReader(entity, project).Caption;
		}

		public static void SetCaption(DataReference entity, string Caption, Project project)
		{
			new ResultsDataObjectEntityWriter(entity, project).Caption = Caption;
		}

		public static DataReference GetFileReference(DataReference entity, IReadDataModel project)
		{
			return new ResultsDataObjectEntityReader(entity, project).FileReference;
		}

		public static void SetFileReference(DataReference entity, DataReference FileReference, Project project)
		{
			new ResultsDataObjectEntityWriter(entity, project).FileReference = FileReference;
		}

		public static string GetStableHash(DataReference entity, IReadDataModel project)
		{
			return new ResultsDataObjectEntityReader(entity, project).StableHash;
		}

		public static void SetStableHash(DataReference entity, string StableHash, Project project)
		{
			new ResultsDataObjectEntityWriter(entity, project).StableHash = StableHash;
		}

		public static string GetPhysicsType(DataReference entity, IReadDataModel project)
		{
			return new ResultsDataObjectEntityReader(entity, project).PhysicsType;
		}

		public static void SetPhysicsType(DataReference entity, string PhysicsType, Project project)
		{
			new ResultsDataObjectEntityWriter(entity, project).PhysicsType = PhysicsType;
		}

		public static string GetAnalysisType(DataReference entity, IReadDataModel project)
		{
			return new ResultsDataObjectEntityReader(entity, project).AnalysisType;
		}

		public static void SetAnalysisType(DataReference entity, string AnalysisType, Project project)
		{
			new ResultsDataObjectEntityWriter(entity, project).AnalysisType = AnalysisType;
		}

		public static string GetSolverType(DataReference entity, IReadDataModel project)
		{
			return new ResultsDataObjectEntityReader(entity, project).SolverType;
		}

		public static void SetSolverType(DataReference entity, string SolverType, Project project)
		{
			new ResultsDataObjectEntityWriter(entity, project).SolverType = SolverType;
		}
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResultsDataObjectEntityWriter : ResultsDataObjectEntityReader
	{
		private Project _project;

		public ResultsDataObjectEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			this._project = project;
		}

		public string Caption
		{
			get
			{
				return base.Caption;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("Caption", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public DataReference FileReference
		{
			get
			{
				return base.FileReference;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("FileReference", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string StableHash
		{
			get
			{
				return base.StableHash;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("StableHash", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string PhysicsType
		{
			get
			{
				return base.PhysicsType;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("PhysicsType", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string AnalysisType
		{
			get
			{
				return base.AnalysisType;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("AnalysisType", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string SolverType
		{
			get
			{
				return base.SolverType;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("SolverType", value);
				this._project.SetProperties(this._entity, props);
			}
		}
	}

}
