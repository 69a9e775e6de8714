namespace Melmedex.Simulation.Core.DataModel
{
	using System.Collections.Generic;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the GeometryAttachTypeDataObjectEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.GeometryAttachTypeDataObjectEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GeometryAttachTypeDataObjectEntityWriter : global::Melmedex.Simulation.Core.DataModel.GeometryAttachTypeDataObjectEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="GeometryAttachTypeDataObjectEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the GeometryAttachTypeDataObject Entity.</param>
		public GeometryAttachTypeDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		/// <summary>Gets or sets the AttachType.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new object AttachType
		{
			get
			{
				return base.AttachType;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "AttachType", value } });
			}
		}
		}
	} // Generated namespace block.
