using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ModelObjectEntityReader
	{
		public ModelObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != ModelObjectEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type ModelObject, got " + entityReference.Type, "entityReference");
			}
			this._entity = entityReference;
			this._project = project;
		}

		public List<DataReference> InputMeshes
		{
			get
			{
				return (List<DataReference>)this._project.GetProperty(this._entity, "InputMeshes");
			}
		}

		public string FEMFilePath
		{
			get
			{
				return (string)this._project.GetProperty(this._entity, "FEMFilePath");
			}
		}

		public DataReference FEMFile
		{
			get
			{
				return (DataReference)this._project.GetProperty(this._entity, "FEMFile");
			}
		}

		public string RSXFilePath
		{
			get
			{
				return (string)this._project.GetProperty(this._entity, "RSXFilePath");
			}
		}

		public DataReference RSXFile
		{
			get
			{
				return (DataReference)this._project.GetProperty(this._entity, "RSXFile");
			}
		}

		public string FEMHash
		{
			get
			{
				return (string)this._project.GetProperty(this._entity, "FEMHash");
			}
		}

		public object AvailableGeometries
		{
			get
			{
				return this._project.GetProperty(this._entity, "AvailableGeometries");
			}
		}

		public string[] UnitSystem
		{
			get
			{
				return (string[])this._project.GetProperty(this._entity, "UnitSystem");
			}
		}

		public string UsedUnitSystem
		{
			get
			{
				return (string)this._project.GetProperty(this._entity, "UsedUnitSystem");
			}
		}

		public Dictionary<DataContainerReference, List<DataReference>> CompositeDataFiles
		{
			get
			{
				return (Dictionary<DataContainerReference, List<DataReference>>)this._project.GetProperty(this._entity, "CompositeDataFiles");
			}
		}

		public Dictionary<DataContainerReference, List<DataReference>> EngineeringDataFiles
		{
			get
			{
				return (Dictionary<DataContainerReference, List<DataReference>>)this._project.GetProperty(this._entity, "EngineeringDataFiles");
			}
		}

		public static List<DataReference> GetInputMeshes(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.InputMeshes;
		}

		public static void SetInputMeshes(DataReference entity, List<DataReference> InputMeshes, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.InputMeshes = InputMeshes;
		}

		public static string GetFEMFilePath(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.FEMFilePath;
		}

		public static void SetFEMFilePath(DataReference entity, string FEMFilePath, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.FEMFilePath = FEMFilePath;
		}

		public static DataReference GetFEMFile(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.FEMFile;
		}

		public static void SetFEMFile(DataReference entity, DataReference FEMFile, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.FEMFile = FEMFile;
		}

		public static string GetRSXFilePath(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.RSXFilePath;
		}

		public static void SetRSXFilePath(DataReference entity, string RSXFilePath, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.RSXFilePath = RSXFilePath;
		}

		public static DataReference GetRSXFile(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.RSXFile;
		}

		public static void SetRSXFile(DataReference entity, DataReference RSXFile, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.RSXFile = RSXFile;
		}

		public static string GetFEMHash(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.FEMHash;
		}

		public static void SetFEMHash(DataReference entity, string FEMHash, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.FEMHash = FEMHash;
		}

		public static object GetAvailableGeometries(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.AvailableGeometries;
		}

		public static void SetAvailableGeometries(DataReference entity, object AvailableGeometries, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.AvailableGeometries = AvailableGeometries;
		}

		public static string[] GetUnitSystem(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.UnitSystem;
		}

		public static void SetUnitSystem(DataReference entity, string[] UnitSystem, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.UnitSystem = UnitSystem;
		}

		public static string GetUsedUnitSystem(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.UsedUnitSystem;
		}

		public static void SetUsedUnitSystem(DataReference entity, string UsedUnitSystem, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.UsedUnitSystem = UsedUnitSystem;
		}

		public static Dictionary<DataContainerReference, List<DataReference>> GetCompositeDataFiles(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.CompositeDataFiles;
		}

		public static void SetCompositeDataFiles(DataReference entity, Dictionary<DataContainerReference, List<DataReference>> CompositeDataFiles, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.CompositeDataFiles = CompositeDataFiles;
		}

		public static Dictionary<DataContainerReference, List<DataReference>> GetEngineeringDataFiles(DataReference entity, IReadDataModel project)
		{
			ModelObjectEntityReader modelObjectEntityReader = new ModelObjectEntityReader(entity, project);
			return modelObjectEntityReader.EngineeringDataFiles;
		}

		public static void SetEngineeringDataFiles(DataReference entity, Dictionary<DataContainerReference, List<DataReference>> EngineeringDataFiles, Project project)
		{
			ModelObjectEntityWriter modelObjectEntityWriter = new ModelObjectEntityWriter(entity, project);
			modelObjectEntityWriter.EngineeringDataFiles = EngineeringDataFiles;
		}

		public const string TypeString = "ModelObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ModelObjectEntityWriter : ModelObjectEntityReader
	{
		public ModelObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			this._project = project;
		}

		public new List<DataReference> InputMeshes
		{
			get
			{
				return base.InputMeshes;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("InputMeshes", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new string FEMFilePath
		{
			get
			{
				return base.FEMFilePath;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("FEMFilePath", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new DataReference FEMFile
		{
			get
			{
				return base.FEMFile;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("FEMFile", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new string RSXFilePath
		{
			get
			{
				return base.RSXFilePath;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("RSXFilePath", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new DataReference RSXFile
		{
			get
			{
				return base.RSXFile;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("RSXFile", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new string FEMHash
		{
			get
			{
				return base.FEMHash;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("FEMHash", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new object AvailableGeometries
		{
			get
			{
				return base.AvailableGeometries;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("AvailableGeometries", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new string[] UnitSystem
		{
			get
			{
				return base.UnitSystem;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("UnitSystem", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new string UsedUnitSystem
		{
			get
			{
				return base.UsedUnitSystem;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("UsedUnitSystem", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new Dictionary<DataContainerReference, List<DataReference>> CompositeDataFiles
		{
			get
			{
				return base.CompositeDataFiles;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("CompositeDataFiles", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new Dictionary<DataContainerReference, List<DataReference>> EngineeringDataFiles
		{
			get
			{
				return base.EngineeringDataFiles;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("EngineeringDataFiles", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		private readonly Project _project;
	}
}
