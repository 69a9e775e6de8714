using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.Fluent.Common
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ProviderDataObjectEntityReader
	{
		///<summary>
		/// This entity's type in string form. Use this for comparison or when creating the entity.
		///</summary> 
		public const string TypeString = "ProviderDataObject";

		/// <summary>
		/// This entity's underlying data model reference.
		/// </summary>
		protected readonly DataReference _entity;

		private readonly IReadDataModel _project;

		///<summary>
		/// Construct a new <see cref="ProviderDataObjectEntityReader"/>.
		///</summary>
		public ProviderDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new ArgumentException("Expected entity of type ProviderDataObject, got " + entityReference.Type, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}
		#region Properties
		public DataReference DataSourceRef
		{
			get
			{
				return (DataReference)_project.GetProperty(_entity, ProviderDataObjectEntityProperties.DataSourceRef);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="ProviderDataObjectEntityProperties.DataSourceRef"/>.
		/// </summary>
		public static DataReference GetDataSourceRef(DataReference entity, IReadDataModel project)
		{
			return new ProviderDataObjectEntityReader(entity, project).DataSourceRef;
		}
		
		/// <summary>
		/// Set <see cref="ProviderDataObjectEntityProperties.DataSourceRef"/>.
		/// </summary>
		public static void SetDataSourceRef(DataReference entity, DataReference DataSourceRef, Project project)
		{
			new ProviderDataObjectEntityWriter(entity, project).DataSourceRef = DataSourceRef;
		}
		#endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ProviderDataObjectEntityWriter : ProviderDataObjectEntityReader
	{
		/// <summary>
		/// This entity's project.
		/// </summary>
		private readonly Project _project;

		///<summary>
		/// Construct a new <see cref="ProviderDataObjectEntityWriter"/>.
		///</summary>
		public ProviderDataObjectEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		#region Properties
		public new DataReference DataSourceRef
		{
			get
			{
				return base.DataSourceRef;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(ProviderDataObjectEntityProperties.DataSourceRef, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		

	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpstreamObjectEntityReader
	{
		///<summary>
		/// This entity's type in string form. Use this for comparison or when creating the entity.
		///</summary> 
		public const string TypeString = "UpstreamObject";

		/// <summary>
		/// This entity's underlying data model reference.
		/// </summary>
		protected readonly DataReference _entity;

		private readonly IReadDataModel _project;

		///<summary>
		/// Construct a new <see cref="UpstreamObjectEntityReader"/>.
		///</summary>
		public UpstreamObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new ArgumentException("Expected entity of type UpstreamObject, got " + entityReference.Type, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}
		#region Properties
		public DataReference UpstreamObjectReference
		{
			get
			{
				return (DataReference)_project.GetProperty(_entity, UpstreamObjectEntityProperties.UpstreamObjectReference);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="UpstreamObjectEntityProperties.UpstreamObjectReference"/>.
		/// </summary>
		public static DataReference GetUpstreamObjectReference(DataReference entity, IReadDataModel project)
		{
			return new UpstreamObjectEntityReader(entity, project).UpstreamObjectReference;
		}
		
		/// <summary>
		/// Set <see cref="UpstreamObjectEntityProperties.UpstreamObjectReference"/>.
		/// </summary>
		public static void SetUpstreamObjectReference(DataReference entity, DataReference UpstreamObjectReference, Project project)
		{
			new UpstreamObjectEntityWriter(entity, project).UpstreamObjectReference = UpstreamObjectReference;
		}
		#endregion
	
		#region Properties
		public object guid
		{
			get
			{
				return (object)_project.GetProperty(_entity, UpstreamObjectEntityProperties.guid);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="UpstreamObjectEntityProperties.guid"/>.
		/// </summary>
		public static object Getguid(DataReference entity, IReadDataModel project)
		{
			return new UpstreamObjectEntityReader(entity, project).guid;
		}
		
		/// <summary>
		/// Set <see cref="UpstreamObjectEntityProperties.guid"/>.
		/// </summary>
		public static void Setguid(DataReference entity, object guid, Project project)
		{
			new UpstreamObjectEntityWriter(entity, project).guid = guid;
		}
		#endregion

		#region Properties
		public string ConnectionType
		{
			get
			{
				return (string)_project.GetProperty(_entity, UpstreamObjectEntityProperties.ConnectionType);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="UpstreamObjectEntityProperties.ConnectionType"/>.
		/// </summary>
		public static string GetConnectionType(DataReference entity, IReadDataModel project)
		{
			return new UpstreamObjectEntityReader(entity, project).ConnectionType;
		}
		
		/// <summary>
		/// Set <see cref="UpstreamObjectEntityProperties.ConnectionType"/>.
		/// </summary>
		public static void SetConnectionType(DataReference entity, string ConnectionType, Project project)
		{
			new UpstreamObjectEntityWriter(entity, project).ConnectionType = ConnectionType;
		}
		#endregion

		#region Properties
		public DataReference FileReference
		{
			get
			{
				return (DataReference)_project.GetProperty(_entity, UpstreamObjectEntityProperties.FileReference);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="UpstreamObjectEntityProperties.FileReference"/>.
		/// </summary>
		public static DataReference GetFileReference(DataReference entity, IReadDataModel project)
		{
			return new UpstreamObjectEntityReader(entity, project).FileReference;
		}
		
		/// <summary>
		/// Set <see cref="UpstreamObjectEntityProperties.FileReference"/>.
		/// </summary>
		public static void SetFileReference(DataReference entity, DataReference FileReference, Project project)
		{
			new UpstreamObjectEntityWriter(entity, project).FileReference = FileReference;
		}
		#endregion

		#region Properties
		public Dictionary<string,DataReference> InputEntities
		{
			get
			{
				return (Dictionary<string,DataReference>)_project.GetProperty(_entity, UpstreamObjectEntityProperties.InputEntities);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="UpstreamObjectEntityProperties.InputEntities"/>.
		/// </summary>
		public static Dictionary<string,DataReference> GetInputEntities(DataReference entity, IReadDataModel project)
		{
			return new UpstreamObjectEntityReader(entity, project).InputEntities;
		}
		
		/// <summary>
		/// Set <see cref="UpstreamObjectEntityProperties.InputEntities"/>.
		/// </summary>
		public static void SetInputEntities(DataReference entity, Dictionary<string,DataReference> InputEntities, Project project)
		{
			new UpstreamObjectEntityWriter(entity, project).InputEntities = InputEntities;
		}
		#endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpstreamObjectEntityWriter : UpstreamObjectEntityReader
	{
		/// <summary>
		/// This entity's project.
		/// </summary>
		private readonly Project _project;

		///<summary>
		/// Construct a new <see cref="UpstreamObjectEntityWriter"/>.
		///</summary>
		public UpstreamObjectEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		#region Properties
		public new DataReference UpstreamObjectReference
		{
			get
			{
				return base.UpstreamObjectReference;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(UpstreamObjectEntityProperties.UpstreamObjectReference, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		#region Properties
		public new object guid
		{
			get
			{
				return base.guid;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(UpstreamObjectEntityProperties.guid, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		#region Properties
		public new string ConnectionType
		{
			get
			{
				return base.ConnectionType;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(UpstreamObjectEntityProperties.ConnectionType, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		#region Properties
		public new DataReference FileReference
		{
			get
			{
				return base.FileReference;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(UpstreamObjectEntityProperties.FileReference, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		#region Properties
		public new Dictionary<string,DataReference> InputEntities
		{
			get
			{
				return base.InputEntities;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(UpstreamObjectEntityProperties.InputEntities, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		

	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SourceDataObjectEntityReader
	{
		///<summary>
		/// This entity's type in string form. Use this for comparison or when creating the entity.
		///</summary> 
		public const string TypeString = "SourceDataObject";

		/// <summary>
		/// This entity's underlying data model reference.
		/// </summary>
		protected readonly DataReference _entity;

		private readonly IReadDataModel _project;

		///<summary>
		/// Construct a new <see cref="SourceDataObjectEntityReader"/>.
		///</summary>
		public SourceDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new ArgumentException("Expected entity of type SourceDataObject, got " + entityReference.Type, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}
		#region Properties
		public object UpstreamConnectionObjects
		{
			get
			{
				return (object)_project.GetProperty(_entity, SourceDataObjectEntityProperties.UpstreamConnectionObjects);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="SourceDataObjectEntityProperties.UpstreamConnectionObjects"/>.
		/// </summary>
		public static object GetUpstreamConnectionObjects(DataReference entity, IReadDataModel project)
		{
			return new SourceDataObjectEntityReader(entity, project).UpstreamConnectionObjects;
		}
		
		/// <summary>
		/// Set <see cref="SourceDataObjectEntityProperties.UpstreamConnectionObjects"/>.
		/// </summary>
		public static void SetUpstreamConnectionObjects(DataReference entity, object UpstreamConnectionObjects, Project project)
		{
			new SourceDataObjectEntityWriter(entity, project).UpstreamConnectionObjects = UpstreamConnectionObjects;
		}
		#endregion

		#region Properties
		public object InputRefsToBeRemoved
		{
			get
			{
				return (object)_project.GetProperty(_entity, SourceDataObjectEntityProperties.InputRefsToBeRemoved);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="SourceDataObjectEntityProperties.InputRefsToBeRemoved"/>.
		/// </summary>
		public static object GetInputRefsToBeRemoved(DataReference entity, IReadDataModel project)
		{
			return new SourceDataObjectEntityReader(entity, project).InputRefsToBeRemoved;
		}
		
		/// <summary>
		/// Set <see cref="SourceDataObjectEntityProperties.InputRefsToBeRemoved"/>.
		/// </summary>
		public static void SetInputRefsToBeRemoved(DataReference entity, object InputRefsToBeRemoved, Project project)
		{
			new SourceDataObjectEntityWriter(entity, project).InputRefsToBeRemoved = InputRefsToBeRemoved;
		}
		#endregion

		#region Properties
		public int UpdateNumber
		{
			get
			{
				return (int)_project.GetProperty(_entity, SourceDataObjectEntityProperties.UpdateNumber);
			}
			
		}
		#endregion
	
		#region Static Methods
		
		/// <summary>
		/// Get <see cref="SourceDataObjectEntityProperties.UpdateNumber"/>.
		/// </summary>
		public static int GetUpdateNumber(DataReference entity, IReadDataModel project)
		{
			return new SourceDataObjectEntityReader(entity, project).UpdateNumber;
		}
		
		/// <summary>
		/// Set <see cref="SourceDataObjectEntityProperties.UpdateNumber"/>.
		/// </summary>
		public static void SetUpdateNumber(DataReference entity, int UpdateNumber, Project project)
		{
			new SourceDataObjectEntityWriter(entity, project).UpdateNumber = UpdateNumber;
		}
		#endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SourceDataObjectEntityWriter : SourceDataObjectEntityReader
	{
		/// <summary>
		/// This entity's project.
		/// </summary>
		private readonly Project _project;

		///<summary>
		/// Construct a new <see cref="SourceDataObjectEntityWriter"/>.
		///</summary>
		public SourceDataObjectEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		#region Properties
		public new object UpstreamConnectionObjects
		{
			get
			{
				return base.UpstreamConnectionObjects;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(SourceDataObjectEntityProperties.UpstreamConnectionObjects, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		#region Properties
		public new object InputRefsToBeRemoved
		{
			get
			{
				return base.InputRefsToBeRemoved;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(SourceDataObjectEntityProperties.InputRefsToBeRemoved, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		#region Properties
		public new int UpdateNumber
		{
			get
			{
				return base.UpdateNumber;
			}
			set
			{
				var output = new Dictionary<string, object>();
				output.Add(SourceDataObjectEntityProperties.UpdateNumber, value);
				_project.SetProperties(_entity, output);
			}
		}
		#endregion
		

	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ProviderDataObjectEntityProperties
	{
		public const string DataSourceRef = "DataSourceRef";
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class SourceDataObjectEntityProperties
	{
		public const string UpstreamConnectionObjects = "UpstreamConnectionObjects";
		public const string InputRefsToBeRemoved = "InputRefsToBeRemoved";
		public const string UpdateNumber = "UpdateNumber";
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class UpstreamObjectEntityProperties
	{
		public const string UpstreamObjectReference = "UpstreamObjectReference";
		public const string guid = "guid";
		public const string ConnectionType = "ConnectionType";
		public const string FileReference = "FileReference";
		public const string InputEntities = "InputEntities";
	}
}
