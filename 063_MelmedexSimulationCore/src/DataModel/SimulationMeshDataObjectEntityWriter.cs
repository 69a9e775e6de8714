namespace Melmedex.Simulation.Core.DataModel
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the SimulationMeshDataObjectEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.SimulationMeshDataObjectEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SimulationMeshDataObjectEntityWriter : global::Melmedex.Simulation.Core.DataModel.SimulationMeshDataObjectEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="SimulationMeshDataObjectEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the SimulationMeshDataObject Entity.</param>
		public SimulationMeshDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		/// <summary>Gets or sets the Caption.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new System.String Caption
		{
			get
			{
				return base.Caption;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "Caption", value } });
			}
		}
		/// <summary>Gets or sets the MeshId.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new System.Int32 MeshId
		{
			get
			{
				return base.MeshId;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "MeshId", value } });
			}
		}
		}
	} // Generated namespace block.
