namespace Melmedex.Simulation.Core.DataModel
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the GeneralMeshEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.GeneralMeshEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GeneralMeshEntityWriter : global::Melmedex.Simulation.Core.DataModel.GeneralMeshEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="GeneralMeshEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the GeneralMesh Entity.</param>
		public GeneralMeshEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		/// <summary>Gets or sets the TransferFile.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new DataReference TransferFile
		{
			get
			{
				return base.TransferFile;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "TransferFile", value } });
			}
		}
		/// <summary>Gets or sets the UnitSystem.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new System.String UnitSystem
		{
			get
			{
				return base.UnitSystem;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "UnitSystem", value } });
			}
		}
		}
	} // Generated namespace block.
