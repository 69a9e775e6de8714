namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Core.Callbacks;
    using Melmedex.ACT.Interfaces.System;
    using Melmedex.ACT.Interfaces.UserObject;

    /// <summary>
    /// Extends object definition
    /// </summary>
    [SimEntity("ExtensionObject", Public = true, Description = "Extends object definition")]
    [PublishedApplication("DesignXplorer")]
    public class ExtensionObject : SimEntity
    {
        /// <summary>
        /// Entry point when objects are modified.
        /// </summary>
        [XmlTagCallback("HostObjectModified", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback HostObjectModified { get; set; }

        /// <summary>
        /// Extra information about the target.
        /// </summary>
        [XmlChildrenTags]
        public Target Target { get; set; }
    }
}
