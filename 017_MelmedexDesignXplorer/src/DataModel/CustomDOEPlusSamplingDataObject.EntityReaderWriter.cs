using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;



namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CustomDOEPlusSamplingDataObjectEntityReader
    {
		public const string TypeString = @"CustomDOEPlusSamplingDataObject";
		protected readonly DataReference _entity;
		
		private readonly IReadDataModel _project;

        public CustomDOEPlusSamplingDataObjectEntityReader(DataReference entityReference,
			IReadDataModel project)
		{
            if (entityReference.Type != TypeString)
            {
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		
		}		
		
		
		 public int TotalNumSamp
        {
            get
            {
                return (int)_project.GetProperty(_entity, "TotalNumSamp");
            }
        }
		

		public static int GetTotalNumSamp(DataReference entity, IReadDataModel project)
        {
            return new CustomDOEPlusSamplingDataObjectEntityReader(entity, project).TotalNumSamp;
        }

        public static void SetTotalNumSamp(DataReference entity, int TotalNumSamp, Project project)
        {
            new CustomDOEPlusSamplingDataObjectEntityWriter(entity, project).TotalNumSamp = TotalNumSamp;
        }
	
	}
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CustomDOEPlusSamplingDataObjectEntityWriter : CustomDOEPlusSamplingDataObjectEntityReader
    {
		private readonly Project _project;

        public CustomDOEPlusSamplingDataObjectEntityWriter(DataReference entityReference,
			Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		
		
		
		public new int TotalNumSamp
        {
            get
            {
                return base.TotalNumSamp;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("TotalNumSamp", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
	}
}
