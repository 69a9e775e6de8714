#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin
{
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>External connection settings editor</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class ExternalConnectionPropertiesEntityReader
	{
	    /// <summary>Type Name of the entity.</summary>
	    public const string TypeString = "ExternalConnectionProperties";
	    
	    /// <summary>Entity on which this wrapper is based.</summary>
	    protected readonly DataReference _entity;

	    /// <summary>Project to which the entity belongs.</summary>
	    private readonly IReadDataModel _project;

	    /// <summary>Initializes an Entity Reader from a specified DataReference</summary>
	    public ExternalConnectionPropertiesEntityReader(DataReference entityReference, IReadDataModel project)
	    {
	        if (entityReference.Type != TypeString)
	        {
	            throw new System.ArgumentException("Expected entity of type ExternalConnectionProperties, got " + entityReference.Type, "entityReference");
	        }
	        _entity = entityReference;
	        _project = project;
	    }

		/// <summary>ConfigFile</summary>
		public string ConfigFile
		{
			get
            {
				return (string)_project.GetProperty(_entity, @"ConfigFile");
			}
	    }

		/// <summary>Connection file working directory. Defaults to project directory</summary>
		public string WorkingDirectory
		{
			get
            {
				return (string)_project.GetProperty(_entity, @"WorkingDirectory");
			}
	    }

		/// <summary>Output Error File</summary>
		public string ErrorFile
		{
			get
            {
				return (string)_project.GetProperty(_entity, @"ErrorFile");
			}
	    }

		/// <summary>Default is true. Set to false to prevent editing of configuration file</summary>
		public bool showEditConfiguration
		{
			get
            {
				return (bool)_project.GetProperty(_entity, @"showEditConfiguration");
			}
	    }

        /// <summary>
        /// Gets the ConfigFile property for a given entity and project
        /// </summary>
        public static string GetConfigFile(DataReference entity, IReadDataModel project)
        {
	        return new ExternalConnectionPropertiesEntityReader(entity, project).ConfigFile;
        }

        /// <summary>
        /// Sets the ConfigFile property for a given entity and project
        /// </summary>
        public static void SetConfigFile(DataReference entity, string ConfigFile, Project project)
        {
	        new ExternalConnectionPropertiesEntityWriter(entity, project).ConfigFile = ConfigFile;
        }

        /// <summary>
        /// Gets the WorkingDirectory property for a given entity and project
        /// </summary>
        public static string GetWorkingDirectory(DataReference entity, IReadDataModel project)
        {
	        return new ExternalConnectionPropertiesEntityReader(entity, project).WorkingDirectory;
        }

        /// <summary>
        /// Sets the WorkingDirectory property for a given entity and project
        /// </summary>
        public static void SetWorkingDirectory(DataReference entity, string WorkingDirectory, Project project)
        {
	        new ExternalConnectionPropertiesEntityWriter(entity, project).WorkingDirectory = WorkingDirectory;
        }

        /// <summary>
        /// Gets the ErrorFile property for a given entity and project
        /// </summary>
        public static string GetErrorFile(DataReference entity, IReadDataModel project)
        {
	        return new ExternalConnectionPropertiesEntityReader(entity, project).ErrorFile;
        }

        /// <summary>
        /// Sets the ErrorFile property for a given entity and project
        /// </summary>
        public static void SetErrorFile(DataReference entity, string ErrorFile, Project project)
        {
	        new ExternalConnectionPropertiesEntityWriter(entity, project).ErrorFile = ErrorFile;
        }

        /// <summary>
        /// Gets the showEditConfiguration property for a given entity and project
        /// </summary>
        public static bool GetshowEditConfiguration(DataReference entity, IReadDataModel project)
        {
	        return new ExternalConnectionPropertiesEntityReader(entity, project).showEditConfiguration;
        }

        /// <summary>
        /// Sets the showEditConfiguration property for a given entity and project
        /// </summary>
        public static void SetshowEditConfiguration(DataReference entity, bool showEditConfiguration, Project project)
        {
	        new ExternalConnectionPropertiesEntityWriter(entity, project).showEditConfiguration = showEditConfiguration;
        }

	}
}
#pragma warning restore 1591
