using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEMCFD
{
	/// <summary>
	/// Reader class for TransferData entities.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class TransferDataEntityReader
	{
		/// <summary>
		/// The string for the entity type for TransferData entities.
		/// </summary>
		public const string TypeString = "TransferData";

		/// <summary>
		/// Reference to the underlying entity.
		/// </summary>
		protected readonly DataReference _entity;

		private readonly IReadDataModel _project;

		/// <summary>
		/// Create an instance for an existing entity and a given project. If the
		/// supplied entity reference is not of the expected type, an ArgumentException
		/// is thrown.
		/// </summary>
		/// <param name="entityReference">Reference to an existing entity of type TransferData.</param>
		/// <param name="project">A project.</param>
		/// <exception cref="System.ArgumentException"></exception>
		public TransferDataEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new ArgumentException("Expected entity of type TransferData, got " + entityReference.Type, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}

		public object _guids { get { return _project.GetProperty(_entity, "_guids"); } }

		/// <summary>
		/// Read the property value of _guids from an entity.
		/// </summary>
		/// <param name="entity">Reference to the entity.</param>
		/// <param name="project">Project.</param>
		/// <returns>The property value</returns>
		public static object Get_guids(DataReference entity, IReadDataModel project)
		{
			return new TransferDataEntityReader(entity, project)._guids;
		}
		/// <summary>
		/// Set the property value of _guids.
		/// </summary>
		/// <param name="entity">Entity where the property will be set.</param>
		/// <param name="_guids">Value of the property.</param>
		/// <param name="project">Project.</param>
		public static void Set_guids(DataReference entity, object _guids, Project project)
		{
			new TransferDataEntityWriter(entity, project)._guids = _guids;
		}
	}
}
