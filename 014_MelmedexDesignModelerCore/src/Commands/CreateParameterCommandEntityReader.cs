using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
#pragma warning disable 1591

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateParameterCommandEntityReader
{

	/// <summary>
	/// The type string corresponding to CreateParameterCommand.
	/// </summary>
	public const string TypeString = "CreateParameterCommand";
	protected readonly DataReference _entity;
	readonly IReadDataModel _project;

	public CreateParameterCommandEntityReader(DataReference entityReference, IReadDataModel project)
    {
		if (entityReference.Type != TypeString)
			throw new ArgumentException("Expected entity of type CreateParameterCommand, got " + entityReference.Type, "entityReference");
		_entity = entityReference;
		_project = project;
    }
}

#pragma warning restore 1591
}
