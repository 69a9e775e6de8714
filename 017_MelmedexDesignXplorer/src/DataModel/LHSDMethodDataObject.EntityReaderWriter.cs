using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;


using Melmedex.DesignXplorer.Interop;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class LHSDMethodDataObjectEntityReader
    {
		public const string TypeString = @"LHSDMethodDataObject";
		protected readonly DataReference _entity;
		
		private readonly IReadDataModel _project;

        public LHSDMethodDataObjectEntityReader(DataReference entityReference,
			IReadDataModel project)
		{
            if (entityReference.Type != TypeString)
            {
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		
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
		

		public static object GetSampType(DataReference entity, IReadDataModel project)
        {
            return new LHSDMethodDataObjectEntityReader(entity, project).SampType;
        }

        public static void SetSampType(DataReference entity, object SampType, Project project)
        {
            new LHSDMethodDataObjectEntityWriter(entity, project).SampType = SampType;
        }
		public static int GetNumSamp(DataReference entity, IReadDataModel project)
        {
            return new LHSDMethodDataObjectEntityReader(entity, project).NumSamp;
        }

        public static void SetNumSamp(DataReference entity, int NumSamp, Project project)
        {
            new LHSDMethodDataObjectEntityWriter(entity, project).NumSamp = NumSamp;
        }
		public static int GetRandomGeneratorSeed(DataReference entity, IReadDataModel project)
        {
            return new LHSDMethodDataObjectEntityReader(entity, project).RandomGeneratorSeed;
        }

        public static void SetRandomGeneratorSeed(DataReference entity, int RandomGeneratorSeed, Project project)
        {
            new LHSDMethodDataObjectEntityWriter(entity, project).RandomGeneratorSeed = RandomGeneratorSeed;
        }
	
	}
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class LHSDMethodDataObjectEntityWriter : LHSDMethodDataObjectEntityReader
    {
		private readonly Project _project;

        public LHSDMethodDataObjectEntityWriter(DataReference entityReference,
			Project project)
			: base(entityReference, project)
		{
			_project = project;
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
