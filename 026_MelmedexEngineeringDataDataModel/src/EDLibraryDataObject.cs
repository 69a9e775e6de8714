namespace Melmedex.EngineeringData.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// Exported Pre-Defined Library DataObject
    /// </summary>
    [DataEntity("EngineeringDataLibrary")]
    public class EDLibraryDataObject : DataObject
    {
        /// <summary>
        /// String representation of class entity type.
        /// </summary>
        public const string EntityType = "EngineeringDataLibrary";

        /// <summary>
        /// Source of library data. Null when not previously set.
        /// </summary>
        [Spec("Source")]
        public string Source;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EDLibraryDataObject"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of the library.
        /// </param>
        /// <param name="source">
        /// Source of library data
        /// </param>
        /// <param name="owningContainer">
        /// The Data Container that owns this data object.
        /// </param>
        public EDLibraryDataObject(string name, string source, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            // The source is stored as given; it may be null.
            this.Source = source;
        }
    }
}
