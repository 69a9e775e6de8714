using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;



namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class IUpdatableEntityDataObjectImplEntityReader
    {
		public const string TypeString = @"IUpdatableEntityDataObjectImpl";
		protected readonly DataReference _entity;
		
		private readonly IReadDataModel _project;

        public IUpdatableEntityDataObjectImplEntityReader(DataReference entityReference,
			IReadDataModel project)
		{
            if (entityReference.Type != TypeString)
            {
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		
		}		
		
		
		 public bool IsUpToDate
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "IsUpToDate");
            }
        }
		

		public static bool GetIsUpToDate(DataReference entity, IReadDataModel project)
        {
            return new IUpdatableEntityDataObjectImplEntityReader(entity, project).IsUpToDate;
        }

        public static void SetIsUpToDate(DataReference entity, bool IsUpToDate, Project project)
        {
            new IUpdatableEntityDataObjectImplEntityWriter(entity, project).IsUpToDate = IsUpToDate;
        }
	
	}
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class IUpdatableEntityDataObjectImplEntityWriter : IUpdatableEntityDataObjectImplEntityReader
    {
		private readonly Project _project;

        public IUpdatableEntityDataObjectImplEntityWriter(DataReference entityReference,
			Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		
		
		
		public new bool IsUpToDate
        {
            get
            {
                return base.IsUpToDate;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("IsUpToDate", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
	}
}
