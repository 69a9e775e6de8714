using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
#pragma warning disable 1591

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public class ChangeParameterCommandEntityWriter : ChangeParameterCommandEntityReader
{
	readonly Project _project;

	/// <summary>
	/// Returns an <see cref="ChangeParameterCommandEntityWriter"/> for the given <paramref name="entityReference"/>. If the
	/// entity type of the referenced object is not ChangeParameterCommand, an exception is thrown.
	/// </summary>
	/// <param name="entityReference">A reference to an ChangeParameterCommand obtained using any method.</param>
	/// <exception cref="ArgumentException">In case the entity type of ChangeParameterCommand is not ChangeParameterCommand, exception is thrown.</exception>
	public ChangeParameterCommandEntityWriter(DataReference entityReference, Project project)
		: base(entityReference, project)
	{
		_project = project;
	}
}

#pragma warning restore 1591
}
