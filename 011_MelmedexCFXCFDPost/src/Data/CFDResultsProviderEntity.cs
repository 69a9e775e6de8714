using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFDPost.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFDResultsProviderEntityReader
    {
        public const string TypeString = "CFDResultsProvider";
        #region fields
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        #endregion
        public CFDResultsProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type CFDResultsProvider, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

		public DataReference PostStateFile  
		{
		   get { return (DataReference)_project.GetProperty(_entity, "PostStateFile"); }
		   
		}
        public static DataReference GetPostStateFile(DataReference entity, IReadDataModel project)
        {
            var entityReader = new CFDResultsProviderEntityReader(entity, project);
            return entityReader.PostStateFile;
        }
        public static void SetPostStateFile(DataReference entity, DataReference PostStateFile, Project project)
        {
            var entityWriter = new CFDResultsProviderEntityWriter(entity, project);
            entityWriter.PostStateFile = PostStateFile;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFDResultsProviderEntityWriter : CFDResultsProviderEntityReader
    {
        private readonly Project _project;
        public CFDResultsProviderEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
             _project = project;
        }

		public new DataReference PostStateFile  
		{
		   get { return base.PostStateFile; }
		   set 
		    {
				var properties = new Dictionary<string, object>();
				properties.Add("PostStateFile", value);
				_project.SetProperties(_entity, properties);
		    }
		}
	}
}
