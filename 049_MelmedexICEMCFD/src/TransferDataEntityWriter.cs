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
	/// Writer class for TransferData entities.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class TransferDataEntityWriter : TransferDataEntityReader
	{
		private readonly Project _project;

		/// <summary>
		/// Create an instance for an existing entity and a given project. The
		/// supplied entity reference must be of the expected type, otherwise an
		/// ArgumentException is thrown.
		/// </summary>
		/// <param name="entityReference">Reference to an existing entity of type TransferData.</param>
		/// <param name="project">A project.</param>
		/// <exception cref="System.ArgumentException"></exception>
		public TransferDataEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}

		public new object _guids
		{
			get { return base._guids; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { { "_guids", value } }); }
		}
	}
}
