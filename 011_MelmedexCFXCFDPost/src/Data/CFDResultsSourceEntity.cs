using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFDPost.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFDResultsSourceEntityReader
    {
        public const string TypeString = "CFDResultsSource";
        #region fields
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        #endregion
        public CFDResultsSourceEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type CFDResultsSource, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

		public int LastResultsID  
		{
		   get { return (int)_project.GetProperty(_entity, "LastResultsID"); }
		   
		}
        public static int GetLastResultsID(DataReference entity, IReadDataModel project)
        {
            var entityReader = new CFDResultsSourceEntityReader(entity, project);
            return entityReader.LastResultsID;
        }
        public static void SetLastResultsID(DataReference entity, int LastResultsID, Project project)
        {
            var entityWriter = new CFDResultsSourceEntityWriter(entity, project);
            entityWriter.LastResultsID = LastResultsID;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFDResultsSourceEntityWriter : CFDResultsSourceEntityReader
    {
        private readonly Project _project;
        public CFDResultsSourceEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
             _project = project;
        }

		public new int LastResultsID  
		{
		   get { return base.LastResultsID; }
		   set 
		    {
				var properties = new Dictionary<string, object>();
				properties.Add("LastResultsID", value);
				_project.SetProperties(_entity, properties);
		    }
		}
	}
}
