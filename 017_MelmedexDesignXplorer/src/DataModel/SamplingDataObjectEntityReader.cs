using System;
using System.CodeDom.Compiler;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;



namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SamplingDataObjectEntityReader
    {
		public const string TypeString = @"SamplingDataObject";
		protected readonly DataReference _entity;
		
		private readonly IReadDataModel _project;

        public SamplingDataObjectEntityReader(DataReference entityReference,
			IReadDataModel project)
		{
            if (entityReference.Type != TypeString)
            {
				throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		
		}		
		
	}
}
