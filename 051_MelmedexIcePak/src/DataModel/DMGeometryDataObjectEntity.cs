using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DMGeometryDataObjectEntityReader
	{
		/// <summary>
		///  Type string for entity readers/writers of this type
		/// </summary>
		public const string TypeString = @"DMGeometryDataObject";
		
		/// <summary>
		///  Entity reference for this entity reader/writer
		/// </summary>
		protected readonly DataReference _entity;
		/// <summary>
		///  Project that the entity reader/writer is reading/writing to
		/// </summary>
		private readonly IReadDataModel _project;
		
		/// <summary>
		///  Create a new entity reader/writer for entities of type DMGeometryDataObject
		/// </summary>
		/// <param name="entityReference">DataReference to the entity to create the reader/writer for<see cref="DataReference" /></param>
		/// <param name="project">Project to use to set/retrieve Entity properties<see cref="Project" /></param>
		/// <exception cref="System.ArgumentException">Thrown if the Entity given is not of type DMGeometryDataObject</exception>
		public DMGeometryDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("Expected entity of type DMGeometryDataObject, got " + entityReference.Type, @"entityReference");
			}
			
			this._entity = entityReference;
			this._project = project;
		}
		
        /// <summary>
        ///  Get the <see cref="DataContainerReference" /> GeometryContainer of the underlying entity
        /// </summary>
		public DataContainerReference GeometryContainer
		{
			get
			{
				return (DataContainerReference)_project.GetProperty(this._entity, "GeometryContainer");
			}
		}
		
        /// <summary>
        ///  Get the <see cref="System.Object" /> Key of the underlying entity
        /// </summary>
		public object Key
		{
			get
			{
				return _project.GetProperty(this._entity, "Key");
			}
		}
		
        /// <summary>
        ///  Get the <see cref="DataReference" /> Data of the underlying entity
        /// </summary>
		public DataReference Data
		{
			get
			{
				return (DataReference)_project.GetProperty(this._entity, "Data");
			}
		}

		/// <summary>
		///  Get Entity property <see cref="DataContainerReference" />GeometryContainer<see cref="DataContainerReference" /> from <see cref="DataReference" /> entity <paramref name="entity" />
		/// </summary>
		/// <param name="entity">The <see cref="DataReference" /> entity the property is read from</param>
		/// <param name="project">The <see cref="IReadDataModel" /> that contains <see cref="DataReference" />entity<paramref name="entity" /></param>
		/// <returns>The property <see cref="DataContainerReference" />.</returns>
		public static DataContainerReference GetGeometryContainer(DataReference entity, IReadDataModel project)
		{
			return new DMGeometryDataObjectEntityReader(entity, project).GeometryContainer;
		}

		/// <summary>
		///  Set Entity property <see cref="DataContainerReference" />GeometryContainer<see cref="DataContainerReference" />of<see cref="DataReference" /> entity <paramref name="entity" />
		///         The new value to set the property of the <see cref="DataReference" /> entity <paramref name="entity" /> to
		/// </summary>
		/// <param name="entity">The <see cref="DataReference" /> entity the property is set on</param>
		/// <param name="project">The <see cref="Project" /> that contains <see cref="DataReference" />entity<paramref name="entity" /></param>
		public static void SetGeometryContainer(DataReference entity, DataContainerReference GeometryContainer, Project project)
		{
			new DMGeometryDataObjectEntityWriter(entity, project).GeometryContainer = GeometryContainer;
		}

		/// <summary>
		///  Get Entity property <see cref="System.Object" />Key<see cref="DataReference" /> from <see cref="DataReference" /> entity <paramref name="entity" />
		/// </summary>
		/// <param name="entity">The <see cref="DataReference" /> entity the property is read from</param>
		/// <param name="project">The <see cref="IReadDataModel" /> that contains <see cref="DataReference" />entity<paramref name="entity" /></param>
		/// <returns>The property <see cref="System.Object" />.</returns>
		public static object GetKey(DataReference entity, IReadDataModel project)
		{
			return new DMGeometryDataObjectEntityReader(entity, project).Key;
		}

		/// <summary>
		///  Set Entity property <see cref="System.Object" />Key<see cref="System.Object" />of<see cref="DataReference" /> entity <paramref name="entity" />
		///         The new value to set the property of the <see cref="DataReference" /> entity <paramref name="entity" /> to
		/// </summary>
		/// <param name="entity">The <see cref="DataReference" /> entity the property is set on</param>
		/// <param name="project">The <see cref="Project" /> that contains <see cref="DataReference" />entity<paramref name="entity" /></param>
		public static void SetKey(DataReference entity, object Key, Project project)
		{
			new DMGeometryDataObjectEntityWriter(entity, project).Key = Key;
		}

		/// <summary>
		///  Get Entity property <see cref="DataReference" />Data<see cref="DataReference" /> from <see cref="DataReference" /> entity <paramref name="entity" />
		/// </summary>
		/// <param name="entity">The <see cref="DataReference" /> entity the property is read from</param>
		/// <param name="project">The <see cref="IReadDataModel" /> that contains <see cref="DataReference" />entity<paramref name="entity" /></param>
		/// <returns>The property <see cref="DataReference" />.</returns>
		public static DataReference GetData(DataReference entity, IReadDataModel project)
		{
			return new DMGeometryDataObjectEntityReader(entity, project).Data;
		}

		/// <summary>
		///  Set Entity property <see cref="DataReference" />Data<see cref="DataReference" />of<see cref="DataReference" /> entity <paramref name="entity" />
		///         The new value to set the property of the <see cref="DataReference" /> entity <paramref name="entity" /> to
		/// </summary>
		/// <param name="entity">The <see cref="DataReference" /> entity the property is set on</param>
		/// <param name="project">The <see cref="Project" /> that contains <see cref="DataReference" />entity<paramref name="entity" /></param>
		public static void SetData(DataReference entity, DataReference Data, Project project)
		{
			new DMGeometryDataObjectEntityWriter(entity, project).Data = Data;
		}
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DMGeometryDataObjectEntityWriter : DMGeometryDataObjectEntityReader
	{
		private readonly Project _project;
		public DMGeometryDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			this._project = project;
		}
		
			    public new DataContainerReference GeometryContainer
			    {
			        get
			        {
						return base.GeometryContainer;
			        }
			        set
			        {
						var props = new Dictionary<string, object>();
						props.Add("GeometryContainer", value);
						_project.SetProperties(this._entity, props);
			        }
			    }
			    
			    public new object Key
			    {
			        get
			        {
						return base.Key;
			        }
			        set
			        {
						var props = new Dictionary<string, object>();
						props.Add("Key", value);
						_project.SetProperties(this._entity, props);
			        }
			    }
			    
			    public new DataReference Data
			    {
			        get
			        {
						return base.Data;
			        }
			        set
			        {
						var props = new Dictionary<string, object>();
						props.Add("Data", value);
						_project.SetProperties(this._entity, props);
			        }
			    }
	}
}
