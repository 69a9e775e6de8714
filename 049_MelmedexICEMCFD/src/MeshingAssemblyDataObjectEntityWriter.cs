using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.ICEMCFD
{
	/// <summary>
	/// Writer class for MeshingAssemblyDataObjectEntity entities.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class MeshingAssemblyDataObjectEntityWriter : MeshingAssemblyDataObjectEntityReader
	{
		private readonly Project _project;

		/// <summary>
		/// Create an instance for an existing entity and a given project. If the
		/// supplied entity reference is not of the expected type, an ArgumentException
		/// is thrown.
		/// </summary>
		/// <param name="entityReference">Reference to an existing entity of type MeshingAssemblyDataObject.</param>
		/// <param name="project">A project.</param>
		/// <exception cref="System.ArgumentException"></exception>
		public MeshingAssemblyDataObjectEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
	}
}
