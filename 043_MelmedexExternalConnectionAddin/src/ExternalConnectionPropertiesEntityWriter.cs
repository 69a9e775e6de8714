#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin
{
	using System.Collections.Generic;

	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>External connection settings editor</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class ExternalConnectionPropertiesEntityWriter : ExternalConnectionPropertiesEntityReader
	{
	    /// <summary>Project to which the entity belongs.</summary>
	    private readonly Project _project;

	    /// <summary>Initializes an Entity Writer from a specified DataReference</summary>
	    public ExternalConnectionPropertiesEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
	    {
	        _project = project;
	    }
	    
		/// <summary>ConfigFile</summary>
		public new string ConfigFile 
		{
			get
			{
                return base.ConfigFile;
			}
			set
			{
				var propertyValues = new Dictionary<string, object>();
				propertyValues.Add("ConfigFile", value);
				_project.SetProperties(_entity, propertyValues);
			}
	    }

		/// <summary>Connection file working directory. Defaults to project directory</summary>
		public new string WorkingDirectory 
		{
			get
			{
                return base.WorkingDirectory;
			}
			set
			{
				var propertyValues = new Dictionary<string, object>();
				propertyValues.Add("WorkingDirectory", value);
				_project.SetProperties(_entity, propertyValues);
			}
	    }

		/// <summary>Output Error File</summary>
		public new string ErrorFile 
		{
			get
			{
                return base.ErrorFile;
			}
			set
			{
				var propertyValues = new Dictionary<string, object>();
				propertyValues.Add("ErrorFile", value);
				_project.SetProperties(_entity, propertyValues);
			}
	    }

		/// <summary>Default is true. Set to false to prevent editing of configuration file</summary>
		public new bool showEditConfiguration 
		{
			get
			{
                return base.showEditConfiguration;
			}
			set
			{
				var propertyValues = new Dictionary<string, object>();
				propertyValues.Add("showEditConfiguration", value);
				_project.SetProperties(_entity, propertyValues);
			}
	    }

	}

}
#pragma warning restore 1591
