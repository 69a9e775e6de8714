namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the GeneratedMeshDataObjectEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.GeneratedMeshDataObjectEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GeneratedMeshDataObjectEntityWriter : global::Melmedex.Simulation.Core.DataModel.GeneratedMeshDataObjectEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="GeneratedMeshDataObjectEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the GeneratedMeshDataObject Entity.</param>
		public GeneratedMeshDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		}
	} // Generated namespace block.
