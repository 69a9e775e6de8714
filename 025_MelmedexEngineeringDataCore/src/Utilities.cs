using System;
using System.Collections.Generic;
using Melviren.TabularData;
using System.Diagnostics;
using System.Xml;
using System.Collections;
using System.Linq;
using Melmedex.Utilities;
using AU = Melmedex.Utilities;
using System.IO;
using System.Reflection;
using Melmedex.Core.Units;
using stdio = System.IO;
using edio = Melmedex.Units.Core;
using System.Collections.ObjectModel;


namespace Melmedex.EngineeringData.Core
{
    public sealed class Util
    {
        public static class Separator
        {
            public const string TOSTRING = "::";
            public const string KEYVALUE = "::";
            public const string KVCOLL = "$$";
            public const string QUALITEMS = "::";
            public const string QUALOPTCOLL = ",,";
            public const string ESCCHAR = "%";
            /// <summary>
            /// Holds the first character of each separator (":", "$", ","), so these single
            /// characters are what get escaped.
            /// </summary>
            static string[] escArr = { TOSTRING.Substring(0, 1), KVCOLL.Substring(0, 1), QUALOPTCOLL.Substring(0, 1) };

            public static String EncodeString(String originalValue)
            {
                return (EncodeString(originalValue, escArr));
            }

            public static String EncodeString(String originalValue, string[] escapeArray)
            {
                // Null and empty both become an empty string, so Replace never sees null.
                String origValue = (String.IsNullOrEmpty(originalValue)) ? String.Empty : originalValue;
                foreach (string escapeChar in escapeArray)
                {
                    // Every occurrence gets ESCCHAR in front of it. For example, "a::b" becomes
                    // "a%:%:b".
                    origValue = origValue.Replace(escapeChar, ESCCHAR + escapeChar);
                }
                return (origValue);
            }
            public static String DecodeString(String originalValue)
            {
                return (DecodeString(originalValue, escArr));
            }

            public static String DecodeString(String originalValue, string[] escapeArray)
            {
                String origValue = (String.IsNullOrEmpty(originalValue)) ? String.Empty : originalValue;
                foreach (string escapeChar in escapeArray)
                {
                    // Reverses EncodeString using the same array, so "a%:%:b" returns to "a::b".
                    // The array must match the one used to encode.
                    origValue = origValue.Replace(ESCCHAR + escapeChar, escapeChar);
                }
                return (origValue);
            }

        }

        /// <summary>
        /// Gets a collection of IEnabled elements from the collection node.  All children of the
        /// collection have an enabled attribute.  This method grabs only those children with
        /// enabled=true.  If UPF enabled flag is TRUE, also grabs those children with enabled=UPF.
        /// </summary>
        /// <param name="name">The name of the IEnableds to get</param>
        /// <param name="node">The parent node whose children will be searched</param>
        /// <returns>The enabled child nodes</returns>
        public static IEnumerable GetEnabledFiles(string name, XmlNode node)
        {
            // The XPath keeps only children whose enabled attribute is exactly "true".
            XmlNodeList nodeList = node.SelectNodes(name + "[@enabled=\"true\"]");
            IEnumerable nodeEnum = nodeList;
            // When the UPF feature is on, children marked "UPF" are appended after all "true"
            // children, so the "true" ones always come first.
            if (Features.Current.GetFeatureState(Util.UPF_FLAG).IsEnabled)
            {
                XmlNodeList upfNodeList = node.SelectNodes(name + "[@enabled=\"UPF\"]");
                if (upfNodeList != null)
                {
                    // Concat is lazy, so the combined sequence is evaluated only when the caller
                    // enumerates it.
                    nodeEnum = nodeList.Cast<XmlNode>().Concat(upfNodeList.Cast<XmlNode>());
                }
            }

            return nodeEnum;
        }

        #region Comparison Methods
        /// <summary>
        /// Compare if two double precesion values are equal
        /// </summary>
        /// <param name="d1">First value</param>
        /// <param name="d2">Second value</param>
        /// <returns>true if values are equals</returns>
        public static bool DBL_Equal(double d1, double d2)
        {
            // The tolerance is relative, so it scales with the size of the values rather than
            // being a fixed absolute gap.
            return Melmedex.Math.Compare.EqualRelative(d1, d2, 1e-10);
        }

        /// <summary>
        /// Compare of one double precesion is greater or equal than anoter ones.
        /// </summary>
        /// <param name="d1">First value</param>
        /// <param name="d2">Second value</param>
        /// <returns>true if the first is greater than the second</returns>
        public static bool DBL_GreaterOrEqual(double d1, double d2)
        {
            // Equality is tested first, so a d1 just below d2 but within tolerance still counts as
            // greater or equal.
            if (DBL_Equal(d1, d2))
                return true;
            if (d1 > d2)
                return true;
            return false;
        }

        /// <summary>
        /// Compare of one double precesion is lesser or equal than anoter ones.
        /// </summary>
        /// <param name="d1">First value</param>
        /// <param name="d2">Second value</param>
        /// <returns>true if the first is lesser than the second</returns>
        public static bool DBL_LesserOrEqual(double d1, double d2)
        {
            if (DBL_Equal(d1, d2))
                return true;

            if (d1 < d2)
                return true;
            return false;
        }

        public static bool IsUndefinedValue(double value)
        {
            // DATUM_DEFAULT_VALUE is the sentinel for a missing datum. Because the comparison is
            // relative, only values very close to it match.
            return DBL_Equal(value, DATUM_DEFAULT_VALUE);
        }

        #endregion

        #region Data Access API Helpers
        /// <summary>
        /// checks if the numerical append format exists.
        /// if #2 is found, index start at 2.  otherwise it starts at 1.
        /// </summary>
        /// <param name="strAppendFormat">The numerical append format</param>
        /// <param name="bStartAtTwo">True if the numbering starts at two</param>
        /// <returns>The format string with the number placeholder</returns>
        public static string GetAppendFormat(string strAppendFormat, out bool bStartAtTwo)
        {
            bStartAtTwo = false;

            string appendRet = string.Empty;

            // if no numerical append format, simply return empty string
            if (string.IsNullOrEmpty(strAppendFormat))
            {
                return appendRet;
            }

            // numeric format should end with #2 or #.
            if (strAppendFormat.EndsWith("#2"))
            {
                bStartAtTwo = true;
                // For example, "Item#2" becomes "Item{0}" and numbering starts at two. Replace
                // rewrites every "#2", not only the one at the end.
                appendRet = strAppendFormat.Replace("#2", "{0}");
            }
            else if (strAppendFormat.EndsWith("#"))
            {
                appendRet = strAppendFormat.Replace("#", "{0}");
            }
            else
            {
                // Any non-empty format that does not end in "#" or "#2" throws.
                throw new Exception("Invalid numerical append format, " + strAppendFormat);
            }

            return appendRet;
        }

        /// <summary>
        /// TO use a regex to search the string and get the number that is associated 
        /// with the TabularData variable.
        /// </summary>
        /// <param name="input">The variable name string</param>
        /// <param name="appendFormat">The append string between variables</param>
        /// <param name="digit">The digit of the variable name</param>
        /// <returns>The string without the digit</returns>
        public static string GetTrimmedString(string input, string appendFormat, out string digit)
        {
            string name = null;

            // "#2" is reduced to "#" so that both forms produce the same digit pattern.
            if (appendFormat.Contains("#2"))
            {
                appendFormat = appendFormat.Replace("#2", "#");
            }

            // Only "#" is translated. The rest of appendFormat goes into the pattern as regex text
            // unchanged.
            appendFormat = appendFormat.Replace("#", @"\d+");

            // A lazy name is followed by an optional suffix anchored at the end. With format "_#",
            // input "Temp_12" gives name "Temp" and digit "_12". The digit includes the whole
            // suffix text, not just the number. Input without a suffix gives the full name and an
            // empty digit.
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"(?<name>.+?)(?<digit>" + appendFormat + ")?$");
            // Any input with a character before the end matches, so an empty input is what reaches
            // the throw.
            if (rx.Match(input).Success)
            {
                name = rx.Match(input).Result("${name}");
                digit = rx.Match(input).Result("${digit}");
            }
            else
            {
                throw new Exception("Regex failed in name matching.");
            }

            return name;
        }

        #endregion

        #region Tabular Data Helpers
        /// <summary>
        /// If given row has at least one undefined independent value and a mimimum occurances on
        /// that independent is greater than one then the row is undefined
        /// </summary>
        /// <param name="propData">The variable table</param>
        /// <param name="index">The row index</param>
        /// <returns>True if the row is undefined</returns>
        public static bool IsRowUndefined(IVariableTable propData, int index)
        {
            // A null table, or a primary independent that holds no data, counts as undefined.
            if (propData == null || (propData.PrimaryIndependent != null && propData.PrimaryIndependent.DatumColl.Count == 0))
            {
                return true;
            }

            // The first row of a table shown as tabular data only is always treated as defined.
            if (ShowAsTabularDataOnly(propData) && index == 0)
            {
                return false;
            }

            if (propData.PrimaryIndependent != null)
            {
                double value = propData.PrimaryIndependent.GetDatum((uint)index, false).Value;
                // When the primary independent requires entries, an undefined value in any row
                // makes the row undefined. Otherwise this applies only to rows after the first.
                if (propData.PrimaryIndependent.MinEntries > 0)
                {
                    if (IsUndefinedValue(value))
                    {
                        return true;
                    }
                }
                else if (IsUndefinedValue(value) && index > 0)
                {
                    return true;
                }
            }
            // Other independents mark the row undefined only when they require entries.
            foreach (IDataVariable var in propData.Independents)
            {
                double value = var.GetDatum((uint)index, false).Value;
                if (IsUndefinedValue(value) && var.MinEntries > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// If given row has at least one undefined independent value and a mimimum occurances on
        /// that independent is greater than one then the row is undefined
        /// </summary>
        /// <param name="tabularData">The tabular data</param>
        /// <param name="sheet">The sheet to check</param>
        /// <param name="index">The row index</param>
        /// <returns>True if the row is undefined</returns>
        public static bool IsRowUndefined(ITabularData tabularData, ISheetInfo sheet, uint index)
        {
            // Walks each variable's data up to the requested row. It returns true as soon as any
            // variable's value in that row is undefined.
            bool returnValue = false;
            IVariableInfoIter varInfoIter = tabularData.GetVariableInfoIter(sheet);
            while (varInfoIter.MoveNext())
            {
                IVariableDataIter varDataIter = tabularData.GetVariableDataIter(sheet, varInfoIter.Current);
                uint datumIndex = 0;
                while (varDataIter.MoveNext())
                {
                    if (index == datumIndex++)
                    {
                        Quantity quantity = varDataIter.Current as Quantity;
                        if (IsUndefinedValue(quantity.Value))
                        {
                            return true;
                        }
                    }
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Checks to see if the variable table is being used for just tabular data or
        /// if it is being used for full temabular data / material properties.
        /// </summary>
        /// <param name="varTable">The variable table of the model.</param>
        /// <returns>True if the CellLabelR0C1 column should not be shown.</returns>
        public static bool ShowAsTabularDataOnly(IVariableTable varTable)
        {
            // if more than one row, multiple values
            if (varTable.RowsCount > 1)
            {
                // The order of these checks matters: multi-row tables, and tables with both
                // independents and dependents, return true before the UserMat qualifier is looked
                // at.
                return true;
            }

            // if independent and depenedent variables
            if (varTable.Independents.Count > 0 && varTable.Dependents.Count > 0)
            {
                return true;
            }

            // if user material
            if (varTable.QualifierColl.GetByName("UserMat") != null)
            {
                // UserMat decides only for single-row tables that do not have both independents
                // and dependents.
                return false;
            }

            // if primary indepdendent values are all dependent
            if (varTable.PrimaryIndependent != null && varTable.PrimaryIndependent.MinEntries > 0 && varTable.Dependents.Count > 0)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region XML Helpers
        /// <summary>Resolves a file path, falling back to a folder relative to the executing assembly.</summary>
        /// <param name="filePath">The path to resolve</param>
        /// <param name="relativePath">The folder, relative to the executing assembly, to search</param>
        /// <returns>The resolved path. Returns an empty string for an empty path.</returns>
        public static string CheckRelativeFilePath(string filePath, string relativePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }

            // GetFullPath resolves a relative path against the current working directory, not
            // against the assembly folder.
            string remainderFilePath = Path.GetFullPath(filePath);
            if (!File.Exists(remainderFilePath))
            {
                // try relative path based on execution folder.
                // typically this would be the datasources folder
                remainderFilePath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                if (!relativePath.StartsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    remainderFilePath += Path.DirectorySeparatorChar;
                }
                remainderFilePath += relativePath + Path.DirectorySeparatorChar + Path.GetFileName(filePath);

                if (File.Exists(remainderFilePath))
                {
                    return remainderFilePath;
                }

                // If neither location exists, the caller gets the original path back, not the full
                // path.
                remainderFilePath = filePath;
            }

            return remainderFilePath;
        }

        /// <summary>Resolves a file path, falling back to the folder of the executing assembly.</summary>
        /// <param name="filePath">The path to resolve</param>
        /// <returns>The resolved path. Returns an empty string for an empty path.</returns>
        public static string CheckAbsoluteFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }

            string remainderFilePath = Path.GetFullPath(filePath);
            if (!File.Exists(remainderFilePath))
            {
                // try relative path based on execution folder.
                // typically this would be the datasources folder
                remainderFilePath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                if (!filePath.StartsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    remainderFilePath += Path.DirectorySeparatorChar;
                }
                remainderFilePath += filePath;

                if (File.Exists(remainderFilePath))
                {
                    return remainderFilePath;
                }

                // If neither location exists, the original path is returned unchanged.
                remainderFilePath = filePath;
            }

            return remainderFilePath;
        }

        #endregion

        // DesignPoints Adapter Utility

        // NOTE: assumes both source and target strings are glossary beginned and glossary ended strings
        // Only merges source entries to target if entry is not initially in target.  Delimeters will be added if necessary.
        public static string MergeSourceGlossaryIntoTarget(string source, string target)
        {
            String mergedString = target;

            // Splits on ">>" and drops empty parts. For example, "<<a>><<b>>" gives "<<a" and
            // "<<b", which the trim below reduces to "a" and "b".
            String[] splitValue = source.Split(new String[] { GLOSSARY_END_DELIMETER }, StringSplitOptions.RemoveEmptyEntries);
            foreach (String s in splitValue)
            {
                // Trim removes "<" characters from both ends of the entry, not just one delimiter
                // pair.
                String trimmedString = s.Trim(GLOSSARY_START_DELIMETER.ToCharArray());

                // An entry is added only if its full delimited form is not already in the merged
                // string, so duplicates in the source are also added once.
                if (!mergedString.Contains(GLOSSARY_START_DELIMETER + trimmedString + GLOSSARY_END_DELIMETER))
                {
                    // add the entry
                    mergedString += GLOSSARY_START_DELIMETER + trimmedString + GLOSSARY_END_DELIMETER;
                }
            }

            return mergedString;
        }

        /// <summary>
        /// A general purpose quick sort
        /// </summary>
        /// <param name="items">This list is modified by the method to contain the sorted results</param>
        /// <returns>A collection of the original indexes for sorted objects</returns>
        public static List<uint> QSort(List<SortItem> items)
        {
            // List.Sort is not stable, but the comparer breaks ties by originalIndex, so the
            // result is deterministic.
            items.Sort(new SortComparer());

            List<uint> sortedIndexes = new List<uint>();
            for (int i = 0; i < items.Count; i++)
            {
                // Records each item's new position on the item itself.
                items[i].sortedIndex = i;
                sortedIndexes.Add((uint)items[i].originalIndex);
            }

            return sortedIndexes;
        }

        /// <summary>
        /// Deletes a contiguous range from a sorted index list.
        /// </summary>
        /// <param name="indexes">Sorted index list</param>
        /// <param name="iBegin">Beginning item index</param>
        /// <param name="iEnd">End item index</param>
        internal static void DeleteRowFromSortedIndex(List<uint> indexes, uint iBegin, uint iEnd)
        {
            if (indexes == null)
            {
                throw new ArgumentNullException();
            }
            if (indexes.Count == 0)
            {
                return;
            }

            // The range is inclusive and needs iBegin <= iEnd. For example, deleting 2..4 removes
            // 3 rows: indexes inside the range are dropped and 7 becomes 4.
            uint deletetedRows = iEnd - iBegin + 1;
            List<uint> updatedIndexes = new List<uint>();

            for (int i = 0; i < indexes.Count; i++)
            {
                if (indexes[i] > iEnd)
                {
                    updatedIndexes.Add(indexes[i] - deletetedRows);
                }
                else if (indexes[i] < iBegin)
                {
                    updatedIndexes.Add(indexes[i]);
                }
            }

            // The list is updated in place, so callers holding the same reference see the result.
            indexes.Clear();
            indexes.AddRange(updatedIndexes);
        }

        /// <summary>
        /// Checks the unit systems cache for a name.  Initializes the unit
        /// system manager so that user unit systems will be loaded.
        /// </summary>
        /// <param name="name">The unit system name to check for.</param>
        /// <returns>True if is a unit system name</returns>
        public static bool IsUnitSystem(string name)
        {
            return InitUserUnitSystem(name);
        }

        static private List<string> _unitSystemNames = null;
        static private List<string> _userUnitSystemNames = null;
        static private readonly object _unitSystemNameLock = new object();

        /// <summary>
        /// Sets up the user unit system manager so that user unit systems
        /// will be created in the system correctly.
        /// </summary>
        /// <param name="name">The name of the user unit system</param>
        /// <returns>True if the name is found.</returns>
        static public bool InitUserUnitSystem(string name)
        {
            // One lock guards both lazily built name lists.
            lock (_unitSystemNameLock)
            {
                if (_unitSystemNames == null)
                {
                    // Built-in names are loaded once and checked first. User names are consulted
                    // only when the built-in lookup misses.
                    _unitSystemNames = new List<string>(Util.UnitsManagerWrapper.GetUnitSystemNames());
                }

                if (_unitSystemNames.Contains(name))
                {
                    return true;
                }

                if (_userUnitSystemNames == null)
                {
                    // The second list returned by the manager is not used here.
                    List<string> bogus = new List<string>();
                    edio.UnitSystemsManager.GetUnitSystemNames(ref _userUnitSystemNames, ref bogus);
                }

                if (_userUnitSystemNames.Contains(name))
                {
                    // A matching user unit system is created on every successful lookup, not only
                    // the first.
                    edio.UnitSystemsManager.CreateUnitSystem(name);
                    return true;
                }
            }

            return false;
        }

        static public void ResetUnitSystemCache()
        {
            // The next lookup reloads both lists from the managers.
            lock (_unitSystemNameLock)
            {
                _unitSystemNames = null;
                _userUnitSystemNames = null;
            }
        }

        /// <summary>
        /// Similar to string.Split, but uses a separator string of any length.
        /// </summary>
        /// <param name="str">The string to split</param>
        /// <param name="flagStr">The separator string</param>
        /// <returns>The parts of the string</returns>
        public static List<string> SplitString(string str, string flagStr)
        {
            List<string> result = new List<string>();
            int startIndex = 0;
            // The loop stops before the last separator-sized window, and a trailing separator is
            // handled after it. "a::b" with "::" gives ["a","b"], and "a::" gives ["a",""]. A str
            // shorter than flagStr is returned as a single part.
            for (int i = 0; i < str.Length - flagStr.Length; i++)
            {
                if (str.Substring(i, flagStr.Length) == flagStr)
                {
                    if (i == startIndex)
                    {
                        result.Add(string.Empty);
                    }
                    else
                    {
                        result.Add(str.Substring(startIndex, i - startIndex));
                    }
                    startIndex = i + flagStr.Length;
                    // Skips past the matched separator so overlapping matches are not counted.
                    i += flagStr.Length - 1;
                }
            }
            if (str.Length >= flagStr.Length && str.Substring(str.Length - flagStr.Length) == flagStr)
            {
                result.Add(str.Substring(startIndex, str.Length - startIndex - flagStr.Length));
                result.Add(string.Empty);
            }
            else
            {
                result.Add(str.Substring(startIndex));
            }
            return result;
        }

        public sealed class UnitsManagerWrapper
        {
            private static readonly object _unitsManagerLock = new object();

            /// <summary>
            /// The cache is keyed by unit and stores whatever the manager returned.
            /// </summary>
            static private Dictionary<string, System.Collections.ObjectModel.ReadOnlyCollection<string>> _quantityNamesForUnitCache = new Dictionary<string, ReadOnlyCollection<string>>();

            static private readonly object _quantityNamesForUnitCacheLock = new object();

            public static System.Collections.ObjectModel.ReadOnlyCollection<string> GetQuantityNames()
            {
                lock (_unitsManagerLock)
                {
                    return UnitsManager.GetQuantityNames();
                }
            }

            public static System.Collections.ObjectModel.ReadOnlyCollection<string> GetQuantityNamesForUnit(string unit)
            {
                // The cache lock is taken before the manager lock. Keep this order wherever both
                // are taken.
                lock (_quantityNamesForUnitCacheLock)
                {
                    if (_quantityNamesForUnitCache.ContainsKey(unit))
                    {
                        return _quantityNamesForUnitCache[unit];
                    }

                    System.Collections.ObjectModel.ReadOnlyCollection<string> quantityNames = null;
                    lock (_unitsManagerLock)
                    {
                        quantityNames = UnitsManager.GetQuantityNamesForUnit(unit);
                    }
                    _quantityNamesForUnitCache.Add(unit, quantityNames);

                    return quantityNames;
                }
            }

            public static bool IsValidQuantityName(string quantityName)
            {
                lock (_unitsManagerLock)
                {
                    return Melmedex.Core.Units.UnitsManager.IsValidQuantityName(quantityName);
                }
            }

            public static string GetQuantityUnitForUnitSystem(string unitSystem, string quantityName)
            {
                lock (_unitsManagerLock)
                {
                    // Empty or "Dimensionless" quantities get an empty unit without asking the
                    // manager.
                    if (string.IsNullOrEmpty(quantityName) || quantityName == "Dimensionless")
                    {
                        return string.Empty;
                    }
                    return Melmedex.Core.Units.UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, quantityName);
                }
            }

            public static bool IsValidQuantityUnit(string quantityName, string unit)
            {
                lock (_unitsManagerLock)
                {
                    return Melmedex.Core.Units.UnitsManager.IsValidQuantityUnit(quantityName, unit);
                }
            }

            /// <summary>
            /// Convert the value between the units specified in the parameter.
            /// If both units are specified by "", then the value is returned unchanged.
            /// </summary>
            /// <param name="value">Value to be converted</param>
            /// <param name="fromUnit">Unit of the original value</param>
            /// <param name="toUnit">Unit of the converted value</param>
            /// <param name="quantityType">Quantity type of the convesion</param>
            /// <returns>return converted value</returns>
            public static double ConvertUnit(double value, string fromUnit, string toUnit, string quantityType)
            {
                // Exactly one empty unit throws. When both are empty, the call goes through to the
                // manager.
                if ((!string.IsNullOrEmpty(fromUnit) && string.IsNullOrEmpty(toUnit))
                    || (string.IsNullOrEmpty(fromUnit) && !string.IsNullOrEmpty(toUnit)))
                {
                    throw new Exception("Empty unit string not valid.");
                }

                lock (_unitsManagerLock)
                {
                    return UnitsManager.ConvertUnit(value, fromUnit, toUnit, quantityType);
                }
            }

            public static System.Collections.ObjectModel.ReadOnlyCollection<string> GetUnitSystemNames()
            {
                lock (_unitsManagerLock)
                {
                    return Melmedex.Core.Units.UnitsManager.GetUnitSystemNames();
                }
            }

            public static System.Collections.ObjectModel.ReadOnlyCollection<string> GetQuantityUnits(string quantityName)
            {
                lock (_unitsManagerLock)
                {
                    if (string.IsNullOrEmpty(quantityName) || quantityName == "Dimensionless")
                    {
                        // A dimensionless quantity gets a single empty-string unit so that callers
                        // always receive one entry.
                        List<string> none = new List<string>();
                        none.Add(string.Empty);
                        return new ReadOnlyCollection<string>(none);
                    }
                    return Melmedex.Core.Units.UnitsManager.GetQuantityUnits(quantityName);
                }
            }
        }

        /// <summary>
        /// Data Set Information Complex Qualifier Utility functions
        /// 
        /// This fully understands the structure and can retrieve information from the structure.
        /// 
        /// Currently one column is named and delegates the dependent values.  This column does not count
        /// towards the qualifiers notion of minumum or maximum occurrences.
        /// 
        /// Note, the table must be finalized for the minOccuranace/maxoccurance to be valid.
        /// </summary>
        public class DataSetInformation
        {
            /// <summary>
            /// Name of the Complex Qualifier
            /// </summary>
            public const String QUALIFIERNAME = "Data Set Information";

            /// <summary>
            /// Retrieves the minimum occurrences allowed of the independent columns of the table.
            /// The count does not include the one dependent column that is expressed through the
            /// Name qualifier item.
            /// </summary>
            /// <param name="qualifier">The Data Set Information qualifier</param>
            /// <returns>The minimum number of independent rows the table is expressing</returns>
            public static int MinimumOccurrences(IQualifier qualifier)
            {
                int minValue = 1;
                int maxValue = int.MaxValue;
                string name = string.Empty;

                // Complete overwrites these initial values.
                Complete(qualifier, out minValue, out maxValue, out name);

                return minValue;
            }

            /// <summary>
            /// Retrieves the maximum occurrences allowed of the independent columns of the table.
            /// The count does not include the one dependent column that is expressed through the
            /// Name qualifier item.
            /// </summary>
            /// <param name="qualifier">The Data Set Information qualifier</param>
            /// <returns>The maximum number of independent rows the table is expressing</returns>
            public static int MaximumOccurrences(IQualifier qualifier)
            {
                int minValue = 1;
                int maxValue = int.MaxValue;
                string name = string.Empty;

                Complete(qualifier, out minValue, out maxValue, out name);

                return maxValue;
            }

            /// <summary>
            /// Retrieves the name of the dependent variable the columns are referred to as.
            /// </summary>
            /// <param name="qualifier">The Data Set Information qualifier</param>
            /// <returns>The name of the dependent variable</returns>
            public static string Name(IQualifier qualifier)
            {
                int minValue = 1;
                int maxValue = int.MaxValue;
                string name = string.Empty;

                Complete(qualifier, out minValue, out maxValue, out name);

                return name;
            }

            /// <summary>
            /// Retrieves all items  of the qualifier at one time
            /// </summary>
            /// <param name="qualifier">The Data Set Information qualifier</param>
            /// <param name="minOccurrences">The minimum independent rows the table is expressing</param>
            /// <param name="maxOccurrences">The maximum independent rows the table is expressing</param>
            /// <param name="name">The name of the dependent variable</param>
            public static void Complete(IQualifier qualifier, out int minOccurrences, out int maxOccurrences, out string name)
            {
                if (qualifier.Name != DataSetInformation.QUALIFIERNAME)
                {
                    // Only a qualifier with exactly this name is accepted.
                    throw new ArgumentException("Information can only be retrieved from a Data Set Information Qualifier.");
                }

                minOccurrences = 1;
                maxOccurrences = int.MaxValue;
                name = string.Empty;

                // The qualification is split on "$$" into items, and each item on "::" into key
                // and value. For example, "minOccurrences::2$$Name::Stress" gives minimum 2, no
                // maximum change, and name "Stress".
                List<string> qualsList = Util.SplitString(qualifier.Qualification, "$$");
                foreach (string qual in qualsList)
                {
                    List<string> finalItemList = SplitString(qual, Util.VARIABLE_SEPARATOR);
                    // Unknown keys are ignored. A value at index 1 is read only for the three
                    // known keys.
                    switch (finalItemList[0])
                    {
                        case "minOccurrences":
                            // A failed parse sets the out value to 0, not back to the default of
                            // 1.
                            int.TryParse(finalItemList[1], out minOccurrences);
                            break;

                        case "maxOccurrences":
                            int.TryParse(finalItemList[1], out maxOccurrences);
                            break;

                        case "Name":
                            name = finalItemList[1];
                            break;
                    }
                }
            }
        }
        #region Constants
        public const string UNDEFINED_UNIT = "[undefval]";                  // default undefined unit string.
        /// <summary>
        /// This sentinel marks an undefined datum. Compare against it with IsUndefinedValue, not
        /// ==.
        /// </summary>
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118e-31;    // default undefined datum value.

        public const string GLOSSARY_START_DELIMETER = "<<";                // marks the start of a glossary term
        public const string GLOSSARY_END_DELIMETER = ">>";                  // marks the end of a glossary term
        public const string VARIABLE_SEPARATOR = "::";                      // seperate various parts of a string

        // UPF - user programmable features

        // Current UPF feature flag is ENGDATA.UPF
        // UPF enabled flag in the dbs file is "UPF"
        public const string UPF_FLAG = "ENGDATA.UPF";
        public const string UPF_ENABLED = "UPF";

        #endregion

        #region classes for sorting
        /// <summary>
        ///  Used as an element for the quicksort 
        /// </summary>
        public class SortItem
        {
            public double[] values;

            public int originalIndex = 0;
            public int sortedIndex = 0;

            public SortItem(int size, int index)
            {
                values = new double[size];
                originalIndex = index;
                // A new item starts with the same sorted and original position.
                sortedIndex = index;
            }

            public double this[int index]
            {
                get
                {
                    return values[index];
                }
            }

            public int Size
            {
                get
                {
                    if (values == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return values.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Used to compare two sort items
        /// </summary>
        internal class SortComparer : IComparer<SortItem>
        {
            public int Compare(SortItem x, SortItem y)
            {
                // Items with the same originalIndex are treated as the same row.
                if (x.originalIndex == y.originalIndex)
                {
                    return 0;
                }

                int targetSize = x.Size > y.Size ? y.Size : x.Size;

                for (int i = 0; i < targetSize; i++)
                {
                    // Values equal within tolerance move on to the next column. Undefined values
                    // are compared by raw magnitude, so the small positive sentinel sorts as a
                    // number.
                    if (IsUndefinedValue(x.values[i]) || IsUndefinedValue(y.values[i]) || !DBL_Equal(x.values[i], y.values[i]))
                    {
                        if (x.values[i] < y.values[i])
                        {
                            return -1;
                        }
                        else if (x.values[i] > y.values[i])
                        {
                            return 1;
                        }
                    }
                }

                if (x.Size == y.Size)
                {
                    // Rows with equal values and equal length keep their original order.
                    return (x.originalIndex <= y.originalIndex) ? -1 : 1;
                }
                else
                {
                    // When the common columns tie, the row with fewer values sorts first.
                    return (x.Size <= y.Size) ? -1 : 1;
                }
            }
        }

        #endregion
    }


    /// <addmethods  class="Melviren.TabularData.CSortedTableColl"/>
    /// <addmethods  class="Melviren.TabularData.CSortedVariableTable"/>
    /// <note class="Melviren.TabularData.CSortedTableColl">
    /// The content of this group will add any additional methods that are required to
    /// integrate the implementation with other portions of Intgen code.
    /// </note>
    public class UniqueSetCollection : ISortedTableColl, Melviren.ComponentSystem.ICollectionCpp
    {
        // this is the pointer for SortedTableColl of SortedRowSet

        internal List<SortedRowSet> UniqueSet
        {
            get { return _uniqueSets; }
        }

        public ISortedVariableTable Get(int index)
        {
            return (this._uniqueSets[index]);
        }

        public UniqueSetCollection()
        {
        }

        public int Count
        {
            get
            {
                return _uniqueSets.Count;
            }
        }

        public Melviren.ComponentSystem.IEnumeratorCpp GetEnumerator()
        {
            // Enumerates the live list, so changes to the list are seen by the enumerator.
            return new GenericEnumerator<SortedRowSet>(_uniqueSets);
        }

        List<SortedRowSet> _uniqueSets = new List<SortedRowSet>();
    }

    public class MaterialColorHandler
    {
        private static readonly object Classlock = new object();

        private static MaterialColorHandler handler;

        private readonly static Melmedex.Utilities.Color[] _colorMap = new Melmedex.Utilities.Color[] {
        new Melmedex.Utilities.Color(0xDEDEDE00), new Melmedex.Utilities.Color(0xEBD1B800), new Melmedex.Utilities.Color(0xB8EBC500), 
        new Melmedex.Utilities.Color(0xA1D1FF00), new Melmedex.Utilities.Color(0xEAF7D100), new Melmedex.Utilities.Color(0x9BF4FF00),
        new Melmedex.Utilities.Color(0xEBDEDE00), new Melmedex.Utilities.Color(0xB6E5E400), new Melmedex.Utilities.Color(0xAAAAAA00), 
        new Melmedex.Utilities.Color(0xB59B8200), new Melmedex.Utilities.Color(0x82B58F00), new Melmedex.Utilities.Color(0x6D9DD100), 
        new Melmedex.Utilities.Color(0xB5C29C00), new Melmedex.Utilities.Color(0x67C0CD00), new Melmedex.Utilities.Color(0xB5A8A800),
        new Melmedex.Utilities.Color(0x82B1B000)
        };
        
        private int _index;

        private MaterialColorHandler()
        {
            // The upper bound is exclusive, so the start index is 0 to 14. NextColor increments
            // before reading, so the first color returned has index 1 to 15.
            _index = (new Random()).Next(0, (_colorMap.Length - 1));
        }

        public static MaterialColorHandler Instance()
        {
            lock (Classlock)
            {
                // The single instance is created lazily under the lock. NextColor itself takes no
                // lock.
                return handler ?? (handler = new MaterialColorHandler());
            }
        }

        public Melmedex.Utilities.Color NextColor()
        {
            // Wraps around, cycling through all 16 entries in order.
            _index = ((_index + 1) % _colorMap.Length);
            return _colorMap[_index];
        }
    }

    /// <summary>
    /// This class wraps a routine so that tracing can be turned on and off.    
    /// </summary>
    public static class TraceWrapper
    {
        static stdio.Stream _diagnosticFile = null;
        static TraceListener _traceListener = null;

        static bool _traceCode = false;

        public static void TraceCode(bool traceCode)
        {
            _traceCode = traceCode;

            if (traceCode)
            {
                if (_diagnosticFile == null)
                {
                    if (File.Exists("EngDataDiagnostic.txt"))
                    {
                        // Create truncates an existing file before writing.
                        _diagnosticFile = File.Create("EngDataDiagnostic.txt");
                    }
                    else
                    {
                        _diagnosticFile = File.Create("EngDataDiagnostic.txt");
                    }

                    _traceListener = new TextWriterTraceListener(_diagnosticFile);
                    Trace.Listeners.Add(_traceListener);
                    // AutoFlush writes each line to the file at once.
                    Trace.AutoFlush = true;
                    // Indents once, each time a file is opened.
                    Trace.Indent();
                }
            }
            else
            {
                Trace.Listeners.Remove(_traceListener);
                _traceListener = null;
                if (_diagnosticFile != null)
                {
                    _diagnosticFile.Close();
                    Trace.Unindent();
                }
                // Clearing the stream lets a later enable open the file again.
                _diagnosticFile = null;
            }
        }

        public static void WriteLine(string traceLine)
        {
            // Does nothing unless tracing was turned on through TraceCode.
            if (_traceCode)
            {
                Trace.WriteLine(traceLine);
            }
        }
    }
}
