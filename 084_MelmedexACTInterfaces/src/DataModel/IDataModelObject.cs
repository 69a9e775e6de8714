using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.DataModel
{
    /// <summary>
    /// Interface describing a DataModelObject
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.All))]
    public interface IDataModelObject
    {
        /// <summary>
        /// Type of DataModel object
        /// </summary>
        [Published]
        ObjectTypeEnum ObjectType { get; }

        /// <summary>
        /// Location of DataModel object
        /// </summary>
        [Published]
        ObjectLocationEnum ObjectLocation { get; }

        /// <summary>
        /// Parent object
        /// </summary>
        [Published]
        IDataModelObject Parent { get; }

        /// <summary>
        /// Array of supported locations, ObjectLocationEnum.Outlet or ObjectLocationEnum.Interior
        /// </summary>
        [Published]
        ObjectLocationEnum[] SupportedLocations { get; }
    }
}
