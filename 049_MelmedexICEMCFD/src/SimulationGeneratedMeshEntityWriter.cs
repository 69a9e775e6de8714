using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.ICEMCFD
{
	/// <summary>
	/// Writer class for SimulationGeneratedMeshEntity entities.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SimulationGeneratedMeshEntityWriter : SimulationGeneratedMeshEntityReader
	{
		private readonly Project _project;

		/// <summary>
		/// Create an instance for an existing entity and a given project. If the
		/// supplied entity reference is not of the expected type, an ArgumentException
		/// is thrown.
		/// </summary>
		/// <param name="entityReference">Reference to an existing entity of type SimulationGeneratedMesh.</param>
		/// <param name="project">A project.</param>
		/// <exception cref="System.ArgumentException"></exception>
		public SimulationGeneratedMeshEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}

		public new DataReference TransferFile
		{
			get { return base.TransferFile; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferFile", value } }); }
		}

		public new object Connections
		{
			get { return base.Connections; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { { "Connections", value } }); }
		}
	}
}
