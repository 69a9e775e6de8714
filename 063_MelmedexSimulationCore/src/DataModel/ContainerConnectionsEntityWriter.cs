namespace Melmedex.Simulation.Core.DataModel
{
	using System.Collections.Generic;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the ContainerConnectionsEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.ContainerConnectionsEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ContainerConnectionsEntityWriter : global::Melmedex.Simulation.Core.DataModel.ContainerConnectionsEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="ContainerConnectionsEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the ContainerConnections Entity.</param>
		public ContainerConnectionsEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		/// <summary>Gets or sets the Connections.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new object Connections
		{
			get
			{
				return base.Connections;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "Connections", value } });
			}
		}
		}
	} // Generated namespace block.
