using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SelectableFieldDataObjectEntityReader
    {
        /// <summary>
        /// Identifies entities supported by this class.
        /// </summary>
        public const string TypeString = "SelectableFieldDataObject";

        /// <summary>
        /// The reference which identifies the accessed entity.
        /// </summary>
        protected readonly DataReference _entity;

        /// <summary>
        /// The <see cref="Project"/> responsible for the entities lifetime.
        /// </summary>
        readonly IReadDataModel _project;

        /// <summary>
        /// Initializes a new instance of the SelectableFieldDataObjectEntityReader class.
        /// </summary>
        /// <param name="entityReference">The reference which identifies the SelectableFieldDataObject entity to access.</param>
        /// <param name="project">The <see cref="Project"/> responsible for the entities lifetime.</param>
        /// <exception cref="System.ArgumentException">
        /// Thrown if a reference is passed which identifies the entity but of type different from <see cref="SelectableFieldDataObjectEntityReader.TypeString"/>
        /// </exception>
        public SelectableFieldDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SelectableFieldDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        // Exposed Properties

        /// <summary>
        /// Exposes the "Enabled" property on the SelectableFieldDataObject type.
        /// </summary>
        public bool Enabled
        {
            get { return (bool)_project.GetProperty(_entity, "Enabled"); }
        }

        /// <summary>
        /// Exposes the "FieldName" property on the SelectableFieldDataObject type.
        /// </summary>
        public string FieldName
        {
            get { return (string)_project.GetProperty(_entity, "FieldName"); }
        }

        /// <summary>
        /// Exposes the "FieldInfo" property on the SelectableFieldDataObject type.
        /// </summary>
        public object FieldInfo
        {
            get { return _project.GetProperty(_entity, "FieldInfo"); }
        }

        // Exposed internal (system) properties (if any).

        /// <summary>
        /// Exposes the "_componentNames" property on the SelectableFieldDataObject type.
        /// </summary>
        public List<string> _componentNames
        {
            get { return (List<string>)_project.GetProperty(_entity, "_componentNames"); }
        }

        /// <summary>
        /// Exposes the "_fieldName" property on the SelectableFieldDataObject type.
        /// </summary>
        public string _fieldName
        {
            get { return (string)_project.GetProperty(_entity, "_fieldName"); }
        }

        /// <summary>
        /// Exposes the "_order" property on the SelectableFieldDataObject type.
        /// </summary>
        public int _order
        {
            get { return (int)_project.GetProperty(_entity, "_order"); }
        }

        // Static Getters and Setters

        /// <summary>
        /// Static method which gets "Enabled" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static bool GetEnabled(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldDataObjectEntityReader(entity, project).Enabled;
        }

        /// <summary>
        /// Static method which sets "Enabled" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static void SetEnabled(DataReference entity, bool Enabled, Project project)
        {
            new SelectableFieldDataObjectEntityWriter(entity, project).Enabled = Enabled;
        }

        /// <summary>
        /// Static method which gets "FieldName" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static string GetFieldName(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldDataObjectEntityReader(entity, project).FieldName;
        }

        /// <summary>
        /// Static method which sets "FieldName" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static void SetFieldName(DataReference entity, string FieldName, Project project)
        {
            new SelectableFieldDataObjectEntityWriter(entity, project).FieldName = FieldName;
        }

        /// <summary>
        /// Static method which gets "FieldInfo" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static object GetFieldInfo(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldDataObjectEntityReader(entity, project).FieldInfo;
        }

        /// <summary>
        /// Static method which sets "FieldInfo" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static void SetFieldInfo(DataReference entity, object FieldInfo, Project project)
        {
            new SelectableFieldDataObjectEntityWriter(entity, project).FieldInfo = FieldInfo;
        }

        /// <summary>
        /// Static method which gets "_componentNames" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static List<string> Get_componentNames(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldDataObjectEntityReader(entity, project)._componentNames;
        }

        /// <summary>
        /// Static method which sets "_componentNames" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static void Set_componentNames(DataReference entity, List<string> _componentNames, Project project)
        {
            new SelectableFieldDataObjectEntityWriter(entity, project)._componentNames = _componentNames;
        }

        /// <summary>
        /// Static method which gets "_fieldName" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static string Get_fieldName(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldDataObjectEntityReader(entity, project)._fieldName;
        }

        /// <summary>
        /// Static method which sets "_fieldName" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static void Set_fieldName(DataReference entity, string _fieldName, Project project)
        {
            new SelectableFieldDataObjectEntityWriter(entity, project)._fieldName = _fieldName;
        }

        /// <summary>
        /// Static method which gets "_order" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static int Get_order(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldDataObjectEntityReader(entity, project)._order;
        }

        /// <summary>
        /// Static method which sets "_order" property of a given SelectableFieldDataObject entity.
        /// </summary>
        public static void Set_order(DataReference entity, int _order, Project project)
        {
            new SelectableFieldDataObjectEntityWriter(entity, project)._order = _order;
        }
    }
}
