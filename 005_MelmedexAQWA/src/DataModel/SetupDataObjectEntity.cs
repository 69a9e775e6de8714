using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AQWA.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetupDataObjectEntityReader
	{
		public const string TypeString = "SetupDataObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public SetupDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type SetupDataObject, got " + entityReference.Type, "entityReference");

			this._entity = entityReference;
			this._project = project;
		}

		public string Caption
		{
			get { return (string)this._project.GetProperty(this._entity, "Caption"); }
		}

		public string coordinate
		{
			get { return (string)this._project.GetProperty(this._entity, "coordinate"); }
		}

		public string ResultType
		{
			get { return (string)this._project.GetProperty(this._entity, "ResultType"); }
		}

		public DataReference FileReference
		{
			get { return (DataReference)this._project.GetProperty(this._entity, "FileReference"); }
		}

		public string StableHash
		{
			get { return (string)this._project.GetProperty(this._entity, "StableHash"); }
		}

		public bool StaticOnly
		{
			get { return (bool)this._project.GetProperty(this._entity, "StaticOnly"); }
		}

		public string CopiedFromHash
		{
			get { return (string)this._project.GetProperty(this._entity, "CopiedFromHash"); }
		}

		public string SourceHash
		{
			get { return (string)this._project.GetProperty(this._entity, "SourceHash"); }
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
			return new SetupDataObjectEntityReader(entity, project).Caption;
		}

		public static void SetCaption(DataReference entity, string Caption, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).Caption = Caption;
		}

		public static string Getcoordinate(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).coordinate;
		}

		public static void Setcoordinate(DataReference entity, string coordinate, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).coordinate = coordinate;
		}

		public static string GetResultType(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ResultType;
		}

		public static void SetResultType(DataReference entity, string ResultType, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ResultType = ResultType;
		}

		public static DataReference GetFileReference(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).FileReference;
		}

		public static void SetFileReference(DataReference entity, DataReference FileReference, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).FileReference = FileReference;
		}

		public static string GetStableHash(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).StableHash;
		}

		public static void SetStableHash(DataReference entity, string StableHash, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).StableHash = StableHash;
		}

		public static bool GetStaticOnly(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).StaticOnly;
		}

		public static void SetStaticOnly(DataReference entity, bool StaticOnly, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).StaticOnly = StaticOnly;
		}

		public static string GetCopiedFromHash(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).CopiedFromHash;
		}

		public static void SetCopiedFromHash(DataReference entity, string CopiedFromHash, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).CopiedFromHash = CopiedFromHash;
		}

		public static string GetSourceHash(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).SourceHash;
		}

		public static void SetSourceHash(DataReference entity, string SourceHash, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).SourceHash = SourceHash;
		}

		public static string GetPhysicsType(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).PhysicsType;
		}

		public static void SetPhysicsType(DataReference entity, string PhysicsType, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).PhysicsType = PhysicsType;
		}

		public static string GetAnalysisType(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).AnalysisType;
		}

		public static void SetAnalysisType(DataReference entity, string AnalysisType, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).AnalysisType = AnalysisType;
		}

		public static string GetSolverType(DataReference entity, IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).SolverType;
		}

		public static void SetSolverType(DataReference entity, string SolverType, Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).SolverType = SolverType;
		}
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetupDataObjectEntityWriter : SetupDataObjectEntityReader
	{
		private Project _project;

		public SetupDataObjectEntityWriter(DataReference entityReference, Project project)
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

		public string coordinate
		{
			get
			{
				return base.coordinate;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("coordinate", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string ResultType
		{
			get
			{
				return base.ResultType;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("ResultType", value);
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

		public bool StaticOnly
		{
			get
			{
				return base.StaticOnly;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("StaticOnly", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string CopiedFromHash
		{
			get
			{
				return base.CopiedFromHash;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("CopiedFromHash", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string SourceHash
		{
			get
			{
				return base.SourceHash;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("SourceHash", value);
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
