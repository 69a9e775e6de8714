using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class MeshObjectEntityReader
	{
		public MeshObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != MeshObjectEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type MeshObject, got " + entityReference.Type, "entityReference");
			}
			this._entity = entityReference;
			this._project = project;
		}

		public DataReference ACMOFile
		{
			get
			{
				return (DataReference)this._project.GetProperty(this._entity, "ACMOFile");
			}
		}

		public static DataReference GetACMOFile(DataReference entity, IReadDataModel project)
		{
			MeshObjectEntityReader meshObjectEntityReader = new MeshObjectEntityReader(entity, project);
			return meshObjectEntityReader.ACMOFile;
		}

		public static void SetACMOFile(DataReference entity, DataReference ACMOFile, Project project)
		{
			MeshObjectEntityWriter meshObjectEntityWriter = new MeshObjectEntityWriter(entity, project);
			meshObjectEntityWriter.ACMOFile = ACMOFile;
		}

		public const string TypeString = "MeshObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class MeshObjectEntityWriter : MeshObjectEntityReader
	{
		public MeshObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			this._project = project;
		}

		public new DataReference ACMOFile
		{
			get
			{
				return base.ACMOFile;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("ACMOFile", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		private readonly Project _project;
	}
}
