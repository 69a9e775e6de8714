using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;


using Melmedex.DesignXplorer.Interop;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class OSFDMethodDataObjectEntityReader
    {
		public const string TypeString = @"OSFDMethodDataObject";
		protected readonly DataReference _entity;
		
		private readonly IReadDataModel _project;

        public OSFDMethodDataObjectEntityReader(DataReference entityReference,
			IReadDataModel project)
		{
            if (entityReference.Type != TypeString)
            {
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		
		}		
		
		
		 public object OSFDType
        {
            get
            {
                return _project.GetProperty(_entity, "OSFDType");
            }
        }
		
		 public int MaxNumCycles
        {
            get
            {
                return (int)_project.GetProperty(_entity, "MaxNumCycles");
            }
        }
		
		 public object SampType
        {
            get
            {
                return _project.GetProperty(_entity, "SampType");
            }
        }
		
		 public int NumSamp
        {
            get
            {
                return (int)_project.GetProperty(_entity, "NumSamp");
            }
        }
		
		 public int RandomGeneratorSeed
        {
            get
            {
                return (int)_project.GetProperty(_entity, "RandomGeneratorSeed");
            }
        }
		

		public static object GetOSFDType(DataReference entity, IReadDataModel project)
        {
            return new OSFDMethodDataObjectEntityReader(entity, project).OSFDType;
        }

        public static void SetOSFDType(DataReference entity, object OSFDType, Project project)
        {
            new OSFDMethodDataObjectEntityWriter(entity, project).OSFDType = OSFDType;
        }
		public static int GetMaxNumCycles(DataReference entity, IReadDataModel project)
        {
            return new OSFDMethodDataObjectEntityReader(entity, project).MaxNumCycles;
        }

        public static void SetMaxNumCycles(DataReference entity, int MaxNumCycles, Project project)
        {
            new OSFDMethodDataObjectEntityWriter(entity, project).MaxNumCycles = MaxNumCycles;
        }
		public static object GetSampType(DataReference entity, IReadDataModel project)
        {
            return new OSFDMethodDataObjectEntityReader(entity, project).SampType;
        }

        public static void SetSampType(DataReference entity, object SampType, Project project)
        {
            new OSFDMethodDataObjectEntityWriter(entity, project).SampType = SampType;
        }
		public static int GetNumSamp(DataReference entity, IReadDataModel project)
        {
            return new OSFDMethodDataObjectEntityReader(entity, project).NumSamp;
        }

        public static void SetNumSamp(DataReference entity, int NumSamp, Project project)
        {
            new OSFDMethodDataObjectEntityWriter(entity, project).NumSamp = NumSamp;
        }
		public static int GetRandomGeneratorSeed(DataReference entity, IReadDataModel project)
        {
            return new OSFDMethodDataObjectEntityReader(entity, project).RandomGeneratorSeed;
        }

        public static void SetRandomGeneratorSeed(DataReference entity, int RandomGeneratorSeed, Project project)
        {
            new OSFDMethodDataObjectEntityWriter(entity, project).RandomGeneratorSeed = RandomGeneratorSeed;
        }
	
	}
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class OSFDMethodDataObjectEntityWriter : OSFDMethodDataObjectEntityReader
    {
		private readonly Project _project;

        public OSFDMethodDataObjectEntityWriter(DataReference entityReference,
			Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		
		
		
		public new object OSFDType
        {
            get
            {
                return base.OSFDType;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("OSFDType", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
		public new int MaxNumCycles
        {
            get
            {
                return base.MaxNumCycles;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("MaxNumCycles", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
		public new object SampType
        {
            get
            {
                return base.SampType;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("SampType", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
		public new int NumSamp
        {
            get
            {
                return base.NumSamp;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("NumSamp", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
		public new int RandomGeneratorSeed
        {
            get
            {
                return base.RandomGeneratorSeed;
            }
            set
            {
				Dictionary<string, object> values = new Dictionary<string, object>();

				values.Add("RandomGeneratorSeed", value);
				
				_project.SetProperties(_entity, values);
            }
        }
		
	}
}
