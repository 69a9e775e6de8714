namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;
    using Melmedex.ACT.Core.Callbacks;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Interfaces.Geometry;

    /// <summary>
    /// DesignModeler geometry feature.
    /// </summary>
    [SimEntity("Geometry", Public = true, Description = "DesignModeler geometry feature.")]
    [PublishedApplication("DesignModeler")]
    public class Geometry : SimEntity
    {
        /// <summary>
        /// Callback function called after the geometry is edited.
        /// </summary>
        [XmlTagCallback("OnAfterGenerate", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnAfterGenerate { get; set; }

        /// <summary>
        /// Callback function called when the geometry feature is edited but currently not used.
        /// </summary>
        [XmlTagCallback("OnEdit", CallbackType = typeof(ActionCallback<IUserObject>), Public=false)]
        public Callback OnEdit { get; set; }
        
        /// <summary>
        /// Callback called when the object is loaded.
        /// </summary>
        [XmlTagCallback("OnGenerate", CallbackType = typeof(OnGenerate))]
        public Callback OnGenerate { get; set; }
    }
}
