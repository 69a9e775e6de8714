using System;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Attribute used to declare predefined components
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class UIComponentAttribute : Attribute
    {
        /// <summary>
        /// Construct a UIComponentAttribute, only the name is required.
        /// </summary>
        /// <param name="name">Name of the Component</param>
        /// <param name="autocomplete">If true, generate default css/html/js file name</param>
        /// <param name="isActionComponent">If true, the component is an action component</param>
        /// <param name="product">If true, the component belongs to a product</param>
        public UIComponentAttribute(string name = null, bool autocomplete = false, bool isActionComponent = false, bool product = false)
        {
            IsActionComponent = isActionComponent;
            Product = product;

            // Name may stay null; a GUID is generated only when a definition is built from the
            // attribute.
            Name = name;

            // Autocomplete builds paths from Name; with a null Name they become "mod/.html" and so
            // on.
            if (autocomplete)
            {
                HTML = "mod/" + Name + ".html";
                CSS = "mod/" + Name + ".css";
                JS = "mod/" + Name + ".js";
            }
        }

        /// <summary>
        /// Name of the component. If not specify, a GUID is generated
        /// </summary>
        public string Name { get; set; }

        public bool IsActionComponent { get; private set; }

        public bool Product { get; private set; }

        /// <summary>
        /// HTML configuration file name
        /// </summary>
        public string HTML { get; set; }

        /// <summary>
        /// CSS configuration file name
        /// </summary>
        public string CSS { get; set; }

        /// <summary>
        /// JS configuration file name
        /// </summary>
        public string JS { get; set; }
    }
}
