using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;


using Melmedex.DesignXplorer.Interop;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CCDMethodDataObjectEntityReader
    {
		public const string TypeString = @"CCDMethodDataObject";
		protected readonly DataReference _entity;
		
		private readonly IReadDataModel _project;

        public CCDMethodDataObjectEntityReader(DataReference entityReference,
			IReadDataModel project)
		{
            if (entityReference.Type != TypeString)
            {
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		
		}		
		
		
		 public object CCDType
        {
            get
            {
                return _project.GetProperty(_entity, "CCDType");
            }
        }
		
		 public object CCDTemplateType
        {
            get
            {
                return _project.GetProperty(_entity, "CCDTemplateType");
            }
        }
		

		public static object GetCCDType(DataReference entity, IReadDataModel project)
        {
            return new CCDMethodDataObjectEntityReader(entity, project).CCDType;
        }

        public static void SetCCDType(DataReference entity, object CCDType, Project project)
        {
            new CCDMethodDataObjectEntityWriter(entity, project).CCDType = CCDType;
        }
		public static object GetCCDTemplateType(DataReference entity, IReadDataModel project)
        {
            return new CCDMethodDataObjectEntityReader(entity, project).CCDTemplateType;
        }

        public static void SetCCDTemplateType(DataReference entity, object CCDTemplateType, Project project)
        {
            new CCDMethodDataObjectEntityWriter(entity, project).CCDTemplateType = CCDTemplateType;
        }
	
	}
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CCDMethodDataObjectEntityWriter : CCDMethodDataObjectEntityReader
    {
		private readonly Project _project;

        public CCDMethodDataObjectEntityWriter(DataReference entityReference,
			Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		
		
		
		public new object CCDType
        {
            get
            {
                return base.CCDType;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("CCDType", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
		public new object CCDTemplateType
        {
            get
            {
                return base.CCDTemplateType;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("CCDTemplateType", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
		
	}
}
