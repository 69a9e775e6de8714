using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.Style
{
    /// <summary>
    /// A filter used to define CSS filters on an element.
    /// Cannot be instanciated.
    /// </summary>
    public class Filter : IFilter
    {
        /// <summary>
        /// A CSS filter type.
        /// </summary>
        public enum Prefix
        {
            /// <summary>
            /// Specific elements such as header or body.
            /// </summary>
            Tag,

            /// <summary>
            /// Specific type of elements.
            /// </summary>
            Class,

            /// <summary>
            /// Specific elements.
            /// </summary>
            Id,

            /// <summary>
            /// Specific CSS states.
            /// </summary>
            State,

            /// <summary>
            /// Specific CSS attributes.
            /// </summary>
            Attribute
        }

        /// <summary>
        /// A CSS filter hierarchy types.
        /// </summary>
        public enum Hierarchy
        {
            /// <summary>
            /// Descendants of x.
            /// </summary>
            Children,

            /// <summary>
            /// Same level as X.
            /// </summary>
            Same,

            /// <summary>
            /// Following x directly on the same level.
            /// </summary>
            Follow,

            /// <summary>
            /// Immediate children of x.
            /// </summary>
            ImmediateChildren,
        }

        readonly Prefix _prefix;
        readonly Hierarchy _hierarchy;
        readonly string _value;

        /// <summary>
        /// Constructor of a CSS filter.
        /// </summary>
        /// <param name="value">The name of the css selector.</param>
        /// <param name="prefix">The type of selector.</param>
        /// <param name="hierarchy">The type of hierarchical search to perform.</param>
        public Filter(string value, Prefix prefix = Prefix.Class, Hierarchy hierarchy = Hierarchy.Children)
        {
            _prefix = prefix;
            _hierarchy = hierarchy;
            _value = value;
        }

        /// <summary>
        /// Produces the CSS style associated with the filter.
        /// </summary>
        /// <returns>The CSS.</returns>
        public string CSS()
        {
            var css = "";

            // The combinator is written before the value, so a Filter describes its relation to
            // whatever comes before it. Same adds nothing, which joins the selector directly to
            // the previous one, as in "div.a".
            if (_hierarchy == Hierarchy.Children)
                css += " ";
            else if (_hierarchy == Hierarchy.Follow)
                css += " + ";
            else if (_hierarchy == Hierarchy.ImmediateChildren)
                css += " > ";

            // Tag has no prefix, so the value is written as a bare element name.
            var prefixStart = "";
            var prefixEnd = "";
            if (_prefix == Prefix.Class)
                prefixStart = ".";
            else if (_prefix == Prefix.Id)
                prefixStart = "#";
            else if (_prefix == Prefix.State)
                prefixStart = ":";
            else if (_prefix == Prefix.Attribute)
            {
                prefixStart = "[";
                prefixEnd = "]";
            }

            // The value is not escaped, so it must already be valid CSS selector text.
            css += prefixStart + _value + prefixEnd;

            return css;
        }
    }

    /// <summary>
    /// An ordered list of <see cref="Filter"/>.
    /// </summary>
    public class Filters : IFilter
    {
        readonly IEnumerable<IFilter> _filters;

        /// <summary>
        /// Creates an ordered list of <see cref="Filter"/>.
        /// </summary>
        /// <param name="filters">A set of filters.</param>
        public Filters(params IFilter[] filters)
        {
            // The params array is kept as is, so later changes to the caller's array change the
            // output.
            _filters = filters;
        }

        /// <summary>
        /// Generates the CSS for the filters by appending filter after filter.
        /// </summary>
        /// <returns>The corresponding CSS string.</returns>
        public string CSS()
        {
            var css = "";
            // Filters are concatenated in order; with the default Children hierarchy each one
            // starts with a space, e.g. Filter("a") then Filter("b") gives " .a .b".
            foreach (var h in _filters)
            {
                css += h.CSS();
            }
            return css;
        }
    }
}
