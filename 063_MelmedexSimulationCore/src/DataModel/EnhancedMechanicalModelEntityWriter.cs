namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the EnhancedMechanicalModelEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.EnhancedMechanicalModelEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class EnhancedMechanicalModelEntityWriter : global::Melmedex.Simulation.Core.DataModel.EnhancedMechanicalModelEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="EnhancedMechanicalModelEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the EnhancedMechanicalModel Entity.</param>
		public EnhancedMechanicalModelEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		}
	} // Generated namespace block.
