using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GeometryObjectEntityReader
	{
		public GeometryObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != GeometryObjectEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type GeometryObject, got " + entityReference.Type, "entityReference");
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

		public DataReference FacetedGeometry
		{
			get
			{
				return (DataReference)this._project.GetProperty(this._entity, "FacetedGeometry");
			}
		}

		public List<DataReference> CompositeSections
		{
			get
			{
				return (List<DataReference>)this._project.GetProperty(this._entity, "CompositeSections");
			}
		}

		public List<DataReference> EngineeringData
		{
			get
			{
				return (List<DataReference>)this._project.GetProperty(this._entity, "EngineeringData");
			}
		}

		public static DataReference GetACMOFile(DataReference entity, IReadDataModel project)
		{
			GeometryObjectEntityReader geometryObjectEntityReader = new GeometryObjectEntityReader(entity, project);
			return geometryObjectEntityReader.ACMOFile;
		}

		public static void SetACMOFile(DataReference entity, DataReference ACMOFile, Project project)
		{
			GeometryObjectEntityWriter geometryObjectEntityWriter = new GeometryObjectEntityWriter(entity, project);
			geometryObjectEntityWriter.ACMOFile = ACMOFile;
		}

		public static DataReference GetFacetedGeometry(DataReference entity, IReadDataModel project)
		{
			GeometryObjectEntityReader geometryObjectEntityReader = new GeometryObjectEntityReader(entity, project);
			return geometryObjectEntityReader.FacetedGeometry;
		}

		public static void SetFacetedGeometry(DataReference entity, DataReference FacetedGeometry, Project project)
		{
			GeometryObjectEntityWriter geometryObjectEntityWriter = new GeometryObjectEntityWriter(entity, project);
			geometryObjectEntityWriter.FacetedGeometry = FacetedGeometry;
		}

		public static List<DataReference> GetCompositeSections(DataReference entity, IReadDataModel project)
		{
			GeometryObjectEntityReader geometryObjectEntityReader = new GeometryObjectEntityReader(entity, project);
			return geometryObjectEntityReader.CompositeSections;
		}

		public static void SetCompositeSections(DataReference entity, List<DataReference> CompositeSections, Project project)
		{
			GeometryObjectEntityWriter geometryObjectEntityWriter = new GeometryObjectEntityWriter(entity, project);
			geometryObjectEntityWriter.CompositeSections = CompositeSections;
		}

		public static List<DataReference> GetEngineeringData(DataReference entity, IReadDataModel project)
		{
			GeometryObjectEntityReader geometryObjectEntityReader = new GeometryObjectEntityReader(entity, project);
			return geometryObjectEntityReader.EngineeringData;
		}

		public static void SetEngineeringData(DataReference entity, List<DataReference> EngineeringData, Project project)
		{
			GeometryObjectEntityWriter geometryObjectEntityWriter = new GeometryObjectEntityWriter(entity, project);
			geometryObjectEntityWriter.EngineeringData = EngineeringData;
		}

		public const string TypeString = "GeometryObject";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GeometryObjectEntityWriter : GeometryObjectEntityReader
	{
		public GeometryObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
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

		public new DataReference FacetedGeometry
		{
			get
			{
				return base.FacetedGeometry;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("FacetedGeometry", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new List<DataReference> CompositeSections
		{
			get
			{
				return base.CompositeSections;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("CompositeSections", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		public new List<DataReference> EngineeringData
		{
			get
			{
				return base.EngineeringData;
			}
			set
			{
				IDictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("EngineeringData", value);
				this._project.SetProperties(this._entity, dictionary);
			}
		}

		private readonly Project _project;
	}
}
