using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.DataTransfer
{
    /// <summary>
    /// Entity reader class generated for CFXMeshDataLink.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXMeshDataLinkEntityReader
    {
        public const string TypeString = "CFXMeshDataLink";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CFXMeshDataLinkEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type CFXMeshDataLink, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public int ID
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "ID")));
            }
        }

        public static int GetID(DataReference entity, IReadDataModel project)
        {
            return new CFXMeshDataLinkEntityReader(entity, project).ID;
        }
        public static void SetID(DataReference entity, int ID, Project project)
        {
            new CFXMeshDataLinkEntityWriter(entity, project).ID = ID;
        }
    }

    /// <summary>
    /// Entity writer class generated for CFXMeshDataLink.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXMeshDataLinkEntityWriter : CFXMeshDataLinkEntityReader
    {
        private readonly Project _project;

        public CFXMeshDataLinkEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        public new int ID
        {
            get
            {
                return base.ID;
            }
            set
            {

                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ID", value);
                _project.SetProperties(_entity, properties);
            }

        }
    }
}
