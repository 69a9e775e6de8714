namespace Melmedex.Simulation.Core.DataModel
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the SimulationEngineeringDataEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.SimulationEngineeringDataEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SimulationEngineeringDataEntityWriter : global::Melmedex.Simulation.Core.DataModel.SimulationEngineeringDataEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="SimulationEngineeringDataEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the SimulationEngineeringData Entity.</param>
		public SimulationEngineeringDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		/// <summary>Gets or sets the TransferFiles.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new DataReferenceSet TransferFiles
		{
			get
			{
				return base.TransferFiles;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "TransferFiles", value } });
			}
		}
		/// <summary>Gets or sets the UptoDate.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new Boolean UptoDate
		{
			get
			{
				return base.UptoDate;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "UptoDate", value } });
			}
		}
		}
	} // Generated namespace block.
