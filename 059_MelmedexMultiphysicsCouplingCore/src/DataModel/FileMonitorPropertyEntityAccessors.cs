namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// <para>Entity for FileMonitorProperty declared in Melmedex.MultiphysicsCoupling.Wrappers/Data
	/// Model/FileMonitorProperty.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class FileMonitorPropertyEntityReader
	{
		public const string TypeString = "FileMonitorType";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		public FileMonitorPropertyEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException(String.Format("Expected entity of type FileMonitorType, got {0}", entityReference.Type), "entityReference");
			_entity = entityReference;
			_project = project;
		}
		
		/// <summary>
		/// <para>The name of the file to monitor for changes.</para>
		/// </summary>
		public string FileName
		{
			get { return (string)_project.GetProperty(_entity, "FileName"); }
		}
		
		/// <summary>
		/// <para>Update interval in seconds.</para>
		/// </summary>
		public object UpdateInterval
		{
			get { return _project.GetProperty(_entity, "UpdateInterval"); }
		}
		
		/// <summary>
		/// <para>The name of the file to monitor for changes.</para>
		/// </summary>
		public static string GetFileName(DataReference entity, IReadDataModel project)
		{
			return new FileMonitorPropertyEntityReader(entity, project).FileName;
		}
		
		/// <summary>
		/// <para>The name of the file to monitor for changes.</para>
		/// </summary>
		public static void SetFileName(DataReference entity, string FileName, Project project)
		{
			new FileMonitorPropertyEntityWriter(entity, project).FileName = FileName;
		}
		
		/// <summary>
		/// <para>Update interval in seconds.</para>
		/// </summary>
		public static object GetUpdateInterval(DataReference entity, IReadDataModel project)
		{
			return new FileMonitorPropertyEntityReader(entity, project).UpdateInterval;
		}
		
		/// <summary>
		/// <para>Update interval in seconds.</para>
		/// </summary>
		public static void SetUpdateInterval(DataReference entity, object UpdateInterval, Project project)
		{
			new FileMonitorPropertyEntityWriter(entity, project).UpdateInterval = UpdateInterval;
		}
	}
	/// <summary>
	/// <para>Entity for FileMonitorProperty declared in Melmedex.MultiphysicsCoupling.Wrappers/Data
	/// Model/FileMonitorProperty.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class FileMonitorPropertyEntityWriter : FileMonitorPropertyEntityReader
	{
		private readonly Project _project;
		
		public FileMonitorPropertyEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			_project = project;
		}
		
		/// <summary>
		/// <para>The name of the file to monitor for changes.</para>
		/// </summary>
		new public string FileName
		{
			get { return base.FileName; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("FileName", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Update interval in seconds.</para>
		/// </summary>
		new public object UpdateInterval
		{
			get { return base.UpdateInterval; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("UpdateInterval", value);
				_project.SetProperties(_entity, dict);
			}
		}
	}
}
