using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AQWA.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ModelDataObjectEntityWriter : ModelDataObjectEntityReader
	{
		private Project _project;

		public ModelDataObjectEntityWriter(DataReference entityReference, Project project)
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

		public bool GeometrySelected
		{
			get
			{
				return base.GeometrySelected;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("GeometrySelected", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public bool GeometryAttached
		{
			get
			{
				return base.GeometryAttached;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("GeometryAttached", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string ModelHash
		{
			get
			{
				return base.ModelHash;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("ModelHash", value);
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

		public string SystemName
		{
			get
			{
				return base.SystemName;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("SystemName", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public object GeomUpdate
		{
			get
			{
				return base.GeomUpdate;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("GeomUpdate", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public object GeomUsedUpdate
		{
			get
			{
				return base.GeomUsedUpdate;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("GeomUsedUpdate", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string ProjectName
		{
			get
			{
				return base.ProjectName;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("ProjectName", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public bool AQDBDatabaseFilesWritten
		{
			get
			{
				return base.AQDBDatabaseFilesWritten;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("AQDBDatabaseFilesWritten", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public string DuplicateFiles
		{
			get
			{
				return base.DuplicateFiles;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("DuplicateFiles", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public bool LeaveHashes
		{
			get
			{
				return base.LeaveHashes;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("LeaveHashes", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public List<string> RemoveList
		{
			get
			{
				return base.RemoveList;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("RemoveList", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public List<string> LivestateProcessedRemoveList
		{
			get
			{
				return base.LivestateProcessedRemoveList;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("LivestateProcessedRemoveList", value);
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

		public bool ImportFile
		{
			get
			{
				return base.ImportFile;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("ImportFile", value);
				this._project.SetProperties(this._entity, props);
			}
		}

		public int ModelDesignPoint
		{
			get
			{
				return base.ModelDesignPoint;
			}
			set
			{
				var props = new Dictionary<string, object>();
				props.Add("ModelDesignPoint", value);
				this._project.SetProperties(this._entity, props);
			}
		}
	}

}
