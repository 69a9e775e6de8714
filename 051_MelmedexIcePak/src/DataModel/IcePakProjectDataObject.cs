namespace Melmedex.IcePak.DataModel
{
    using System;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// Class for IcePak Data Object which will be stored in Data Container.
    /// </summary>
    [DataEntity("IcePakProject", Exposure = ExposureLevel.Element)]
    internal class IcePakProjectDataObject : DataObject
    {
        /// <summary>
        /// Project file associated with the DataObject.
        /// </summary>
        [Spec(Label = "Project", Usage = SpecUsage.ReadOnly)]
        public System.String Project;

        /// <summary>
        /// Read-only string reference to an existing project, stored separately from Project.
        /// </summary>
        [Spec(Label = "ExistingProject", Usage = SpecUsage.ReadOnly)]
        public String ExistingProject;

        /// <summary>
        /// Read-only key for this project object, exposed through its spec like the other fields.
        /// </summary>
        [Spec(Label = "Key", Usage = SpecUsage.ReadOnly)]
        public Guid Key;

        /// <summary>
        /// Called when the object is created.
        /// </summary>
        public IcePakProjectDataObject(String name, DataObjectContainer container)
                : base(name, container)
        {
        }

        /// <summary>
        /// Gets Data Reference to Data DEF file.
        /// </summary>
        [Spec(Label = "Data", Usage = SpecUsage.ReadOnly)]
        public DataReference Data;
    }
}
