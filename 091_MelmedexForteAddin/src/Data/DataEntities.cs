using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ForteAddin.Data
{
    /*
Entity: ForteAddinResultsProvider
Description: Entity name of ForteAddinResultsProvider
Type: ForteAddinResultsProvider
*/
    using Entity = Melmedex.ForteAddin.Data.ForteAddinResultsProviderEntityReader;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ForteAddinResultsProviderEntityReader
	{
		public const string TypeString = "ForteAddinResultsProvider";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public ForteAddinResultsProviderEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if(entityReference.Type != TypeString)
				throw new System.ArgumentException("Expected entity of type ForteAddinResultsProvider, got " + entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

		public DataReference DataFile =>  (DataReference)(object) _project.GetProperty(_entity, "DataFile");

		public static DataReference GetDataFile(DataReference entity, IReadDataModel project)
		{
			return new ForteAddinResultsProviderEntityReader(entity, project).DataFile;
		}	
		public static void SetDataFile(DataReference entity, DataReference DataFile, Project project)
		{
			new ForteAddinResultsProviderEntityWriter(entity, project).DataFile = DataFile;
		}	
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ForteAddinResultsProviderEntityWriter : ForteAddinResultsProviderEntityReader
	{
		private readonly Project _project;
		public ForteAddinResultsProviderEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
		}

		public new DataReference DataFile 
		{
			get => base.DataFile;
			set {
				var props = new Dictionary<string, object>();
				props.Add("DataFile", value);
				_project.SetProperties(_entity, props);
			} 
		}
	}
}

namespace Melmedex.ForteAddin.Data
{
    /*
Entity: ProviderDataObject
Description: Entity name of ProviderDataObject.
Type: ProviderDataObject
*/
    using Entity = Melmedex.ForteAddin.Data.ProviderDataObjectEntityReader;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ProviderDataObjectEntityReader
	{
		public const string TypeString = "ProviderDataObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public ProviderDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if(entityReference.Type != TypeString)
				throw new System.ArgumentException("Expected entity of type ProviderDataObject, got " + entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

		public DataReference DataSourceRef =>  (DataReference)(object) _project.GetProperty(_entity, "DataSourceRef");

		public static DataReference GetDataSourceRef(DataReference entity, IReadDataModel project)
		{
			return new ProviderDataObjectEntityReader(entity, project).DataSourceRef;
		}	
		public static void SetDataSourceRef(DataReference entity, DataReference DataSourceRef, Project project)
		{
			new ProviderDataObjectEntityWriter(entity, project).DataSourceRef = DataSourceRef;
		}	
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ProviderDataObjectEntityWriter : ProviderDataObjectEntityReader
	{
		private readonly Project _project;
		public ProviderDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
		}

		public new DataReference DataSourceRef 
		{
			get => base.DataSourceRef;
			set {
				var props = new Dictionary<string, object>();
				props.Add("DataSourceRef", value);
				_project.SetProperties(_entity, props);
			} 
		}
	}
}

namespace Melmedex.ForteAddin.Data
{
    /*
Entity: ForteSetupData
Description: Entity name of ForteSetupData.
Type: ForteSetupData
*/
    using Entity = Melmedex.ForteAddin.Data.ForteSetupDataEntityReader;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ForteSetupDataEntityReader
	{
		public const string TypeString = "ForteSetupData";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public ForteSetupDataEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if(entityReference.Type != TypeString)
				throw new System.ArgumentException("Expected entity of type ForteSetupData, got " + entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

		public DataReference DataFile =>  (DataReference)(object) _project.GetProperty(_entity, "DataFile");

		public int ProcessId =>  (int)(object) _project.GetProperty(_entity, "ProcessId");

		public int Portid =>  (int)(object) _project.GetProperty(_entity, "Portid");

		public bool IsSavedProject =>  (bool)(object) _project.GetProperty(_entity, "IsSavedProject");

		public string ForteMPIargs =>  (string)(object) _project.GetProperty(_entity, "ForteMPIargs");

		public string MeshLastModifiedTime =>  (string)(object) _project.GetProperty(_entity, "MeshLastModifiedTime");

		public object DataConnections =>  _project.GetProperty(_entity, "DataConnections");

		public static DataReference GetDataFile(DataReference entity, IReadDataModel project)
		{
			return new ForteSetupDataEntityReader(entity, project).DataFile;
		}	
		public static void SetDataFile(DataReference entity, DataReference DataFile, Project project)
		{
			new ForteSetupDataEntityWriter(entity, project).DataFile = DataFile;
		}	
		public static int GetProcessId(DataReference entity, IReadDataModel project)
		{
			return new ForteSetupDataEntityReader(entity, project).ProcessId;
		}	
		public static void SetProcessId(DataReference entity, int ProcessId, Project project)
		{
			new ForteSetupDataEntityWriter(entity, project).ProcessId = ProcessId;
		}	
		public static int GetPortid(DataReference entity, IReadDataModel project)
		{
			return new ForteSetupDataEntityReader(entity, project).Portid;
		}	
		public static void SetPortid(DataReference entity, int Portid, Project project)
		{
			new ForteSetupDataEntityWriter(entity, project).Portid = Portid;
		}	
		public static bool GetIsSavedProject(DataReference entity, IReadDataModel project)
		{
			return new ForteSetupDataEntityReader(entity, project).IsSavedProject;
		}	
		public static void SetIsSavedProject(DataReference entity, bool IsSavedProject, Project project)
		{
			new ForteSetupDataEntityWriter(entity, project).IsSavedProject = IsSavedProject;
		}	
		public static string GetForteMPIargs(DataReference entity, IReadDataModel project)
		{
			return new ForteSetupDataEntityReader(entity, project).ForteMPIargs;
		}	
		public static void SetForteMPIargs(DataReference entity, string ForteMPIargs, Project project)
		{
			new ForteSetupDataEntityWriter(entity, project).ForteMPIargs = ForteMPIargs;
		}	
		public static string GetMeshLastModifiedTime(DataReference entity, IReadDataModel project)
		{
			return new ForteSetupDataEntityReader(entity, project).MeshLastModifiedTime;
		}	
		public static void SetMeshLastModifiedTime(DataReference entity, string MeshLastModifiedTime, Project project)
		{
			new ForteSetupDataEntityWriter(entity, project).MeshLastModifiedTime = MeshLastModifiedTime;
		}	
		public static object GetDataConnections(DataReference entity, IReadDataModel project)
		{
			return new ForteSetupDataEntityReader(entity, project).DataConnections;
		}	
		public static void SetDataConnections(DataReference entity, object DataConnections, Project project)
		{
			new ForteSetupDataEntityWriter(entity, project).DataConnections = DataConnections;
		}	
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ForteSetupDataEntityWriter : ForteSetupDataEntityReader
	{
		private readonly Project _project;
		public ForteSetupDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
		}

		public new DataReference DataFile 
		{
			get => base.DataFile;
			set {
				var props = new Dictionary<string, object>();
				props.Add("DataFile", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new int ProcessId 
		{
			get => base.ProcessId;
			set {
				var props = new Dictionary<string, object>();
				props.Add("ProcessId", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new int Portid 
		{
			get => base.Portid;
			set {
				var props = new Dictionary<string, object>();
				props.Add("Portid", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new bool IsSavedProject 
		{
			get => base.IsSavedProject;
			set {
				var props = new Dictionary<string, object>();
				props.Add("IsSavedProject", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new string ForteMPIargs 
		{
			get => base.ForteMPIargs;
			set {
				var props = new Dictionary<string, object>();
				props.Add("ForteMPIargs", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new string MeshLastModifiedTime 
		{
			get => base.MeshLastModifiedTime;
			set {
				var props = new Dictionary<string, object>();
				props.Add("MeshLastModifiedTime", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new object DataConnections 
		{
			get => base.DataConnections;
			set {
				var props = new Dictionary<string, object>();
				props.Add("DataConnections", value);
				_project.SetProperties(_entity, props);
			} 
		}
	}
}

namespace Melmedex.ForteAddin.Data
{
    /*
Entity: ForteSMGData
Description: Entity name of ForteSMGData
Type: ForteSMGData
*/
    using Entity = Melmedex.ForteAddin.Data.ForteSMGDataEntityReader;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ForteSMGDataEntityReader
	{
		public const string TypeString = "ForteSMGData";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public ForteSMGDataEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if(entityReference.Type != TypeString)
				throw new System.ArgumentException("Expected entity of type ForteSMGData, got " + entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

		public int ProcessId =>  (int)(object) _project.GetProperty(_entity, "ProcessId");

		public int Portid =>  (int)(object) _project.GetProperty(_entity, "Portid");

		public bool IsSavedProject =>  (bool)(object) _project.GetProperty(_entity, "IsSavedProject");

		public string InputTimeStamp =>  (string)(object) _project.GetProperty(_entity, "InputTimeStamp");

		public static int GetProcessId(DataReference entity, IReadDataModel project)
		{
			return new ForteSMGDataEntityReader(entity, project).ProcessId;
		}	
		public static void SetProcessId(DataReference entity, int ProcessId, Project project)
		{
			new ForteSMGDataEntityWriter(entity, project).ProcessId = ProcessId;
		}	
		public static int GetPortid(DataReference entity, IReadDataModel project)
		{
			return new ForteSMGDataEntityReader(entity, project).Portid;
		}	
		public static void SetPortid(DataReference entity, int Portid, Project project)
		{
			new ForteSMGDataEntityWriter(entity, project).Portid = Portid;
		}	
		public static bool GetIsSavedProject(DataReference entity, IReadDataModel project)
		{
			return new ForteSMGDataEntityReader(entity, project).IsSavedProject;
		}	
		public static void SetIsSavedProject(DataReference entity, bool IsSavedProject, Project project)
		{
			new ForteSMGDataEntityWriter(entity, project).IsSavedProject = IsSavedProject;
		}	
		public static string GetInputTimeStamp(DataReference entity, IReadDataModel project)
		{
			return new ForteSMGDataEntityReader(entity, project).InputTimeStamp;
		}	
		public static void SetInputTimeStamp(DataReference entity, string InputTimeStamp, Project project)
		{
			new ForteSMGDataEntityWriter(entity, project).InputTimeStamp = InputTimeStamp;
		}	
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ForteSMGDataEntityWriter : ForteSMGDataEntityReader
	{
		private readonly Project _project;
		public ForteSMGDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
		}

		public new int ProcessId 
		{
			get => base.ProcessId;
			set {
				var props = new Dictionary<string, object>();
				props.Add("ProcessId", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new int Portid 
		{
			get => base.Portid;
			set {
				var props = new Dictionary<string, object>();
				props.Add("Portid", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new bool IsSavedProject 
		{
			get => base.IsSavedProject;
			set {
				var props = new Dictionary<string, object>();
				props.Add("IsSavedProject", value);
				_project.SetProperties(_entity, props);
			} 
		}

		public new string InputTimeStamp 
		{
			get => base.InputTimeStamp;
			set {
				var props = new Dictionary<string, object>();
				props.Add("InputTimeStamp", value);
				_project.SetProperties(_entity, props);
			} 
		}
	}
}
