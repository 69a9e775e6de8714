using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ForteAddin.Commands
{
    /*
Entity: RetrieveSolutionDataCommand
Description: Command for retreiveing solution data from the backend.
Type: RetrieveSolutionDataCommand
*/
    using Entity = Melmedex.ForteAddin.Commands.RetrieveSolutionDataCommandEntityReader;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RetrieveSolutionDataCommandEntityReader
	{
		public const string TypeString = "RetrieveSolutionDataCommand";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public RetrieveSolutionDataCommandEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if(entityReference.Type != TypeString)
				throw new System.ArgumentException("Expected entity of type RetrieveSolutionDataCommand, got " + entityReference.Type, "entityReference");
			_entity = entityReference;
			_project = project;
		}

	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RetrieveSolutionDataCommandEntityWriter : RetrieveSolutionDataCommandEntityReader
	{
		private readonly Project _project;
		public RetrieveSolutionDataCommandEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
		}

	}
}
