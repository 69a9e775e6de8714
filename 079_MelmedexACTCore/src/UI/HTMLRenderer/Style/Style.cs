using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Style
{
    /// <summary>
    /// A CSS.
    /// </summary>
    public class Style
    {
        readonly Dictionary<string, string> _values;

        string _filter;

        /// <summary>
        /// Create a CSS.
        /// </summary>
        /// <param name="filter">The filter used to apply the CSS on the corresponding element.</param>
        public Style(string filter)
        {
            _values = new Dictionary<string, string>();
            _filter = filter;
        }

        /// <summary>
        /// Add or update a CSS rule.
        /// </summary>
        /// <param name="name">The name of the rule.</param>
        /// <param name="value">The value of the rule.</param>
        public void AddOrSetValue(string name, string value)
        {
            if (!_values.ContainsKey(name))
                _values.Add(name, value);
            else
                _values[name] = value;
        }

        /// <summary>
        /// Remvove a CSS rule.
        /// </summary>
        public void RemoveValue(string name)
        {
            _values.Remove(name);
        }

        /// <summary>
        /// Get the CSS code.
        /// </summary>
        /// <returns>The CSS code.</returns>
        public string GetCSS()
        {
            // A style with no rules produces nothing at all, not even an empty block.
            if (!_values.Any())
                return "";

            var css = "";

            if (!string.IsNullOrEmpty(_filter))
                css += _filter;

            // Output is a single line, e.g. "div {color : red;}". With a null or empty filter it
            // starts with " {".
            css += " {";
            // Rules come out in dictionary enumeration order, which is not guaranteed to be
            // insertion order once entries have been removed.
            foreach (var item in _values)
                css += item.Key + " : " + item.Value + ";";
            css += "}";

            return css;
        }

        /// <summary>
        /// Clone the Values from another CSS.
        /// </summary>
        /// <param name="other">The other CSS.</param>
        public void CloneValues(Style other)
        {
            // Values from the other style overwrite rules with the same name; rules found only
            // here are kept, and the filter is not copied.
            foreach (var item in other._values)
                _values[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// A collection of CSS.
    /// </summary>
    public class Styles
    {
        readonly Dictionary<string, Style> _styles;

        /// <summary>
        /// Get the name of these styles.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Create a set of CSS.
        /// </summary>
        /// <param name="name">The name of these styles.</param>
        public Styles(string name)
        {
            _styles = new Dictionary<string, Style>();
            Name = name;
        }

        /// <summary>
        /// Get the CSS code of these styles.
        /// </summary>
        /// <returns>The CSS code.</returns>
        public string GetCSS()
        {
            string css = "";

            // Each style goes on its own line; empty styles still add a blank line.
            foreach (var style in _styles.Values)
                css += style.GetCSS() + Environment.NewLine;

            return css;
        }

        /// <summary>
        /// Add or retrieve a specific CSS.
        /// </summary>
        /// <param name="filter">The filter associated with the CSS.</param>
        /// <returns>The CSS.</returns>
        public Style AddOrGetStyle(string filter)
        {
            // The filter string is the key, so two calls with the same filter return the same
            // Style instance, and that instance is mutable.
            if (!_styles.ContainsKey(filter))
            {
                _styles.Add(filter, new Style(filter));
            }
            return _styles[filter];
        }

        /// <summary>
        /// Get all the CSS wich filter begins with a given string.
        /// </summary>
        /// <param name="filter">The beginning of the filters to retrieve.</param>
        /// <returns>A collection of CSS.</returns>
        public Dictionary<string, Style> GetAllStyleStartingWith(string filter)
        {
            Dictionary<string, Style> styles = new Dictionary<string, Style>();
            foreach (var item in _styles)
            {
                // StartsWith with no comparison argument is culture-sensitive and case-sensitive.
                if (item.Key.StartsWith(filter))
                    styles.Add(item.Key, item.Value);
            }
            return styles;
        }
    }
}
