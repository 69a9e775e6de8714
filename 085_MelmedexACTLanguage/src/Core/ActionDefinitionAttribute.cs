using System;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Attribute for action definition
    /// </summary>
    public class ActionDefinitionAttribute : Attribute
    {
        /// <summary>
        /// Action name (readonly type as it shall be different for each action)
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Action description (should contain detailed documentation for users)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Constructor for the action definition attribute
        /// </summary>
        /// <param name="name">Unique action name</param>
        public ActionDefinitionAttribute(string name)
        {
            // Only place Name is set, so attribute usage must pass it positionally; a null or
            // repeated name is stored as given, unchecked here.
            Name = name;
        }
    }
}
