// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>How a data object is built: normally, or when the project is read back.</summary>
    public enum DataObjectConstructorChooser
    {
        Normal,
        Resume
    }

    /// <summary>A data object kept for the design point it was made in.</summary>
    public abstract class DesignPointTaggedDataObject : DataObject
    {
        protected DesignPointTaggedDataObject(string name, DataObjectContainer container, DataObjectConstructorChooser chooser)
            : base(name, container)
        {
        }

        /// <summary>The design point the object was made in.</summary>
        public DataReference TaggedDesignPoint { get; set; }
    }
}
