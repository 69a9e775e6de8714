namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Writer logic for entities of type <see cref="SelectableFieldDataObjectEntityReader.TypeString" />.
    /// </summary>
    /// <remarks>
    /// This class inherits from the reader class, so all the read access logic in
    /// that class is reused. This class only add write access to properties that are
    /// writeable (e.g. a property with a "setter" that does the necessary work to persist state to the database).
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SelectableFieldDataObjectEntityWriter : SelectableFieldDataObjectEntityReader
    {
        readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the SelectableFieldDataObjectEntityWriter class.
        /// </summary>
        /// <param name="entityReference">The reference which identifies the SelectableFieldDataObject entity to access.</param>
        /// <param name="project">The <see cref="Project"/> responsible for the entities lifetime.</param>
        /// <exception cref="System.ArgumentException">
        /// Thrown if a reference is passed which identifies the entity but of type different from <see cref="SelectableFieldDataObjectEntityReader.TypeString"/>
        /// </exception>
        public SelectableFieldDataObjectEntityWriter(DataReference entityReference, Project project) :
                base(entityReference, project)
        {
            _project = project;
        }

        // Exposed Properties

        /// <summary>
        /// Exposes the "Enabled" property on the SelectableFieldDataObject type.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "Enabled", value } }); }
        }

        /// <summary>
        /// Exposes the "FieldName" property on the SelectableFieldDataObject type.
        /// </summary>
        public new string FieldName
        {
            get { return base.FieldName; }
            set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "FieldName", value } }); }
        }

        /// <summary>
        /// Exposes the "FieldInfo" property on the SelectableFieldDataObject type.
        /// </summary>
        public new object FieldInfo
        {
            get { return base.FieldInfo; }
            set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "FieldInfo", value } }); }
        }

        // Exposed internal (system) properties (if any).

        /// <summary>
        /// Exposes the "_componentNames" property on the SelectableFieldDataObject type.
        /// </summary>
        public new System.Collections.Generic.List<string> _componentNames
        {
            get { return base._componentNames; }
            set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "_componentNames", value } }); }
        }

        /// <summary>
        /// Exposes the "_fieldName" property on the SelectableFieldDataObject type.
        /// </summary>
        public new string _fieldName
        {
            get { return base._fieldName; }
            set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "_fieldName", value } }); }
        }

        /// <summary>
        /// Exposes the "_order" property on the SelectableFieldDataObject type.
        /// </summary>
        public new int _order
        {
            get { return base._order; }
            set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "_order", value } }); }
        }
    }
}
