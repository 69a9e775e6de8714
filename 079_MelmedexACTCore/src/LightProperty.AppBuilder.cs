namespace Melmedex.ACT.Core
{
    public partial class LightProperty
    {
        /// <summary>
        /// Any object the caller keeps with the property (the App Builder keeps the entity a
        /// property edits).
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// The group holding the property, when it is a light property group.
        /// </summary>
        public LightPropertyGroup ParentLightPropertyGroup
        {
            get { return ParentPropertyGroup as LightPropertyGroup; }
        }
    }
}
