/*
 * Builds CSS rules through one shared, fluent factory. Callers push selector filters onto a stack,
 * and each setter writes property/value pairs into the Style that the current Styles set holds, or
 * creates, under the selector string built from that stack. The selector string starts with "body
 * " and joins each filter's CSS() output in the order the filters were pushed. It is cached until
 * a filter is added, popped or cleared. SetCurrentStyles must be called before any setter,
 * GetCurrentStyle or ApplyBookmark, since they dereference _currentStyles. A bookmark records a
 * selector string, so that ApplyBookmark can later copy the styles stored under it to the same
 * sub-selectors below the current selector.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.ACT.Core.UI.Style;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Style
{
    public class StyleFactory
    {
        /// <summary>
        /// Created on the first read of Instance and shared by every caller, so filters pushed by
        /// one caller stay on the stack for the next one until they are popped or cleared.
        /// </summary>
        private static StyleFactory _instance;
        /// <summary>
        /// Style set that selector strings are resolved against; it stays null until
        /// SetCurrentStyles is called.
        /// </summary>
        private Styles _currentStyles;
        /// <summary>
        /// Filter stack; its order is the order in which filter CSS is joined into the selector
        /// string.
        /// </summary>
        private List<IFilter> _currentFilters;

        /// <summary>
        /// Maps a bookmark name to the selector string captured when Bookmark was called; calls
        /// that omit the name all share the same empty-string entry.
        /// </summary>
        private Dictionary<string, string> _bookmarkedFilters;

        /// <summary>
        /// Cached result of GetCurrentStringFilter, where null means stale; every method that
        /// changes _currentFilters resets it to null.
        /// </summary>
        private string _getCurrentStringFilterCache;

        public static StyleFactory Instance
        {
            get { return _instance ?? (_instance = new StyleFactory()); }
        }

        /// <summary>
        /// Returns the singleton after emptying its filter stack, so a chain starts again from the
        /// bare "body " selector; the current styles and bookmarks are kept.
        /// </summary>
        public static StyleFactory ClearInstance
        {
            get
            {
                Instance.ClearFilters();
                return Instance;
            }
        }

        private StyleFactory()
        {
            _currentFilters = new List<IFilter>();
            _bookmarkedFilters = new Dictionary<string, string>();
        }

        public void SetCurrentStyles(Styles styles)
        {
            _currentStyles = styles;
        }

        /// <summary>
        /// Uses the State prefix with Same hierarchy, instead of the Class and Children defaults of
        /// the string overload of AddFilter.
        /// </summary>
        public StyleFactory AddFilterState(string state)
        {
            return AddFilter(state, Filter.Prefix.State, Filter.Hierarchy.Same);
        }

        public StyleFactory AddFilter(IFilter filter)
        {
            _currentFilters.Add(filter);
            // The stack changed, so the cached selector string must be rebuilt on the next read.
            _getCurrentStringFilterCache = null;
            return this;
        }

        public StyleFactory AddFilter(string filter, Filter.Prefix type = Filter.Prefix.Class, Filter.Hierarchy hierarchy = Filter.Hierarchy.Children)
        {
            AddFilter(new Filter(filter, type, hierarchy));
            return this;
        }

        /// <summary>
        /// Removes the last count filters pushed, so a stack of 3 with count 2 keeps only the first
        /// filter. A negative count, or one larger than the stack, leaves everything untouched; a
        /// count of 0 removes nothing but still clears the cache.
        /// </summary>
        public StyleFactory PopFilter(int count = 1)
        {
            if (count < 0 || count > _currentFilters.Count)
            {
                return this;
            }
            _getCurrentStringFilterCache = null;
            _currentFilters.RemoveRange(_currentFilters.Count - count, count);
            return this;
        }

        public StyleFactory ClearFilters()
        {
            _currentFilters.Clear();
            _getCurrentStringFilterCache = null;
            return this;
        }

        public string GetCurrentStringFilter()
        {
            if (_getCurrentStringFilterCache != null)
            {
                return _getCurrentStringFilterCache;
            }

            // Filters are appended with no separator after "body ", so any spacing or combinator
            // between parts must come from each filter's CSS() output.
            string result = "body ";
            foreach (var filter in _currentFilters)
            {
                result += filter.CSS();
            }
            _getCurrentStringFilterCache = result;
            return result;
        }

        public Style GetCurrentStyle()
        {
            // A style is created the first time its selector is used, so the setters also work for
            // a new selector.
            return _currentStyles.AddOrGetStyle(GetCurrentStringFilter());
        }

        /// <summary>
        /// Bookmarking under a name that already exists replaces its selector string with the
        /// current one.
        /// </summary>
        public StyleFactory Bookmark(string name = "")
        {
            if (_bookmarkedFilters.ContainsKey(name))
            {
                _bookmarkedFilters[name] = GetCurrentStringFilter();
            }
            else
            {
                _bookmarkedFilters.Add(name, GetCurrentStringFilter());
            }

            return this;
        }

        public StyleFactory ApplyBookmark(string name = "")
        {
            // The dictionary indexer throws KeyNotFoundException if this name was never
            // bookmarked.
            string bookmarkStr = _bookmarkedFilters[name];

            // If the bookmarked selector itself is among the results, its suffix below is empty
            // and its values are copied onto the current selector.
            Dictionary<string, Style> styleByStringFilter = _currentStyles.GetAllStyleStartingWith(bookmarkStr);

            string actualStringFilter = GetCurrentStringFilter();

            foreach (var kvp in styleByStringFilter)
            {
                // Example: bookmark "body .a", stored key "body .a .b", current selector "body
                // .c"; the suffix is " .b", so the values of "body .a .b" are cloned into "body .c
                // .b". Count() here equals the string length.
                string subdivisionFilter = kvp.Key.Substring(bookmarkStr.Count());
                Style newStyle = _currentStyles.AddOrGetStyle(actualStringFilter + subdivisionFilter);
                newStyle.CloneValues(kvp.Value);
            }

            return this;
        }

        public StyleFactory CSS(string name, string value)
        {
            GetCurrentStyle().AddOrSetValue(name, value);
            return this;
        }

        /// <summary>
        /// Turns an enum member name into hyphenated lower case by putting a hyphen before each
        /// capital after the first character, so a member named NotAllowed becomes "not-allowed"
        /// and "AB" becomes "a-b". Cursor, Display, FontWeight and FontStyle use this overload.
        /// </summary>
        private StyleFactory CSS(string name, Enum eEnum)
        {
            string str = eEnum.ToString();
            string result = "";
            for (int i = 0; i < str.Count(); i++)
            {
                char c = str[i];
                if (i > 0 && c >= 'A' && c <= 'Z')
                {
                    result += '-';
                }

                result += c;
            }


            return CSS(name, result.ToLower());
        }

        /// <summary>
        /// The keys must be ordered as shorthand, top, bottom, left, right. Only a direction equal
        /// to All writes the shorthand; otherwise each set flag writes its own longhand property,
        /// and a value with none of the four flags writes nothing.
        /// </summary>
        private StyleFactory ApplyStyleWithDirection(StyleDirection direction, string[] keys, string value)
        {
            if (direction == StyleDirection.All)
            {
                return CSS(keys[0], value);
            }

            if (direction.HasFlag(StyleDirection.Top))
            {
                CSS(keys[1], value);
            }

            if (direction.HasFlag(StyleDirection.Bottom))
            {
                CSS(keys[2], value);
            }

            if (direction.HasFlag(StyleDirection.Left))
            {
                CSS(keys[3], value);
            }

            if (direction.HasFlag(StyleDirection.Right))
            {
                CSS(keys[4], value);
            }

            return this;
        }

        /// <summary>
        /// Units not listed here fall back to the enum member name exactly as written.
        /// </summary>
        public static string GetUnitStr(CSSLengthUnit unit)
        {
            switch (unit)
            {
                case CSSLengthUnit.Percentage:
                    return "%";
                case CSSLengthUnit.Pixels:
                    return "px";
                case CSSLengthUnit.Centimeters:
                    return "cm";
                case CSSLengthUnit.Millimeters:
                    return "mm";
                case CSSLengthUnit.Inches:
                    return "in";
                case CSSLengthUnit.Picas:
                    return "pc";
                case CSSLengthUnit.Points:
                    return "pt";
                default:
                    return unit.ToString();
            }
        }

        public StyleFactory Color(ColorStyle color)
        {
            return CSS("color", color.CSS);
        }


        public StyleFactory BackgroundColor(ColorStyle color)
        {
            return CSS("background-color", color.CSS);
        }

        public StyleFactory BorderRadius(int radius, CSSLengthUnit unit = CSSLengthUnit.Pixels, BorderRadiusDirection dirs = BorderRadiusDirection.All)
        {
            string unitStr = GetUnitStr(unit);

            // HasFlag is true whenever dirs contains every bit of All, and such values write only
            // the shorthand, skipping the corner checks.
            if (dirs.HasFlag(BorderRadiusDirection.All))
            {
                // The empty string forces string concatenation, so radius 4 with Pixels gives
                // "4px".
                CSS("border-radius", radius + "" + unitStr);
            }
            else
            {

                if (dirs.HasFlag(BorderRadiusDirection.BottomLeft))
                {
                    CSS("border-bottom-left-radius", radius + "" + unitStr);
                }
                if (dirs.HasFlag(BorderRadiusDirection.BottomRight))
                {
                    CSS("border-bottom-right-radius", radius + "" + unitStr);
                }
                if (dirs.HasFlag(BorderRadiusDirection.TopLeft))
                {
                    CSS("border-top-left-radius", radius + "" + unitStr);
                }
                if (dirs.HasFlag(BorderRadiusDirection.TopRight))
                {
                    CSS("border-top-right-radius", radius + "" + unitStr);
                }
            }
            return this;
        }



        public StyleFactory RemoveBorder(StyleDirection direction)
        {
            return ApplyStyleWithDirection(direction,
                new string[] { "border", "border-top", "border-bottom", "border-left", "border-right" },
                "none");
        }

        public StyleFactory Border(int width, BorderType type, ColorStyle color, StyleDirection direction = StyleDirection.All)
        {
            // Width is always in pixels and the border type name is only lower-cased, so width 1,
            // a type named Solid and the colour give "1px solid " followed by the colour CSS.
            string value = width + "px " + type.ToString().ToLower() + " " + color.CSS;
            return ApplyStyleWithDirection(direction,
                new string[] { "border", "border-top", "border-bottom", "border-left", "border-right" },
                value);
        }

        public StyleFactory BorderColor(ColorStyle color, StyleDirection direction = StyleDirection.All)
        {
            string value = color.CSS;
            return ApplyStyleWithDirection(direction,
                new string[] { "border-color", "border-top-color", "border-bottom-color", "border-left-color", "border-right-color" },
                value);
        }

        public StyleFactory BorderWidth(int width, CSSLengthUnit unit = CSSLengthUnit.Pixels, StyleDirection direction = StyleDirection.All)
        {
            string value = width + GetUnitStr(unit);
            return ApplyStyleWithDirection(direction,
                new string[] { "border-width", "border-top-width", "border-bottom-width", "border-left-width", "border-right-width" },
                value);
        }

        public StyleFactory BorderStyle(BorderType borderType, StyleDirection direction = StyleDirection.All)
        {
            string value = borderType.ToString().ToLower();
            return ApplyStyleWithDirection(direction,
                new string[] { "border-style", "border-top-style", "border-bottom-style", "border-left-style", "border-right-style" },
                value);
        }

        public StyleFactory Padding(int size, CSSLengthUnit unit = CSSLengthUnit.Pixels, StyleDirection direction = StyleDirection.All)
        {
            // Same direction rule as ApplyStyleWithDirection, written out here with the padding
            // property names.
            string unitStr = size + GetUnitStr(unit);

            if (direction == StyleDirection.All)
            {
                return CSS("padding", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Top))
            {
                CSS("padding-top", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Bottom))
            {
                CSS("padding-bottom", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Left))
            {
                CSS("padding-left", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Right))
            {
                CSS("padding-right", unitStr);
            }

            return this;
        }

        public StyleFactory Margin(int size, CSSLengthUnit unit = CSSLengthUnit.Pixels, StyleDirection direction = StyleDirection.All)
        {
            // Same direction rule as Padding, using the margin property names.
            string unitStr = size + GetUnitStr(unit);

            if (direction == StyleDirection.All)
            {
                return CSS("margin", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Top))
            {
                CSS("margin-top", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Bottom))
            {
                CSS("margin-bottom", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Left))
            {
                CSS("margin-left", unitStr);
            }

            if (direction.HasFlag(StyleDirection.Right))
            {
                CSS("margin-right", unitStr);
            }

            return this;
        }

        public StyleFactory Cursor(CursorType cursor = CursorType.Default)
        {
            return CSS("cursor", cursor);
        }

        public StyleFactory Opacity(double opacity = 1d)
        {
            // The invariant culture keeps '.' as the decimal mark, so 0.5 becomes "0.5" whatever
            // the thread culture is.
            return CSS("opacity", opacity.ToString(CultureInfo.InvariantCulture));
        }

        public StyleFactory Width(int value, CSSLengthUnit unit = CSSLengthUnit.Pixels)
        {
            return CSS("width", value + GetUnitStr(unit));
        }

        public StyleFactory Height(int value, CSSLengthUnit unit = CSSLengthUnit.Pixels)
        {
            return CSS("height", value + GetUnitStr(unit));
        }

        public StyleFactory MinWidth(int value, CSSLengthUnit unit = CSSLengthUnit.Pixels)
        {
            return CSS("min-width", value + GetUnitStr(unit));
        }

        public StyleFactory MinHeight(int value, CSSLengthUnit unit = CSSLengthUnit.Pixels)
        {
            return CSS("min-height", value + GetUnitStr(unit));
        }

        /// <summary>
        /// With x and y both true the overflow shorthand is written; with only one of them true,
        /// that axis alone is written; with both false, nothing is written.
        /// </summary>
        public StyleFactory Overflow(OverflowType overflow, bool x = true, bool y = true)
        {
            string valStr = overflow.ToString().ToLower();
            if (x)
            {
                if (y)
                {
                    return CSS("overflow", valStr);
                }

                return CSS("overflow-x", valStr);
            }

            if (y)
            {
                return CSS("overflow-y", valStr);
            }

            return this;
        }
        public StyleFactory Display(DisplayType displayType)
        {
            return CSS("display", displayType);
        }

        public StyleFactory FontSize(int size, CSSLengthUnit lengthUnit = CSSLengthUnit.Pixels)
        {
            return CSS("font-size", size + GetUnitStr(lengthUnit));
        }

        public StyleFactory FontWeight(FontWeightType fontWeight)
        {
            return CSS("font-weight", fontWeight);
        }

        /// <summary>
        /// With the defaults, the value is "10px 10px 0px 0px " followed by the colour CSS. The
        /// same value is stored under both vendor-prefixed names and the standard name.
        /// </summary>
        public StyleFactory BoxShadow(ColorStyle color, int horizontalLength = 10, int verticalLength = 10, int blurRadius = 0, int spreadRadius = 0)
        {
            string value = horizontalLength + "px " + verticalLength + "px " + blurRadius + "px " + spreadRadius + "px " + color.CSS;
            CSS("-webkit-box-shadow", value);
            CSS("-moz-box-shadow", value);
            CSS("box-shadow", value);
            return this;
        }

        /// <summary>
        /// Sets the prefixed and standard appearance properties to none on the current style.
        /// </summary>
        public StyleFactory AppearanceNone()
        {
            CSS("-webkit-appearance", "none");
            CSS("-moz-appearance", "none");
            CSS("appearance", "none");
            return this;
        }

        /// <summary>
        /// A float argument such as 0.5f selects this overload, while a double selects the other
        /// one; both write the same property in invariant format.
        /// </summary>
        public StyleFactory Opacity(float o)
        {
            return CSS("opacity", o.ToString(CultureInfo.InvariantCulture));
        }

        public StyleFactory TextAlign(TextAlignType textAlign)
        {
            // Only lower-cased, without the hyphenation of the enum overload of CSS, so a
            // multi-word member name stays joined.
            return CSS("text-align", textAlign.ToString().ToLower());
        }

        /// <summary>
        /// The type is fully qualified because this method is also named FontStyle.
        /// </summary>
        public StyleFactory FontStyle(Melmedex.ACT.Core.UI.Style.FontStyle fontStyle)
        {
            return CSS("font-style", fontStyle);
        }

    }
}
