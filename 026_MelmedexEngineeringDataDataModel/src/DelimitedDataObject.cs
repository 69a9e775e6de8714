namespace Melmedex.EngineeringData.DataModel
{
    using Melmedex.EngineeringData.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Units.DataModel;
    using static Melmedex.EngineeringData.Core.Util;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.EngineeringData.DataProvider;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// A class to represent delimited data to be imported.
    /// </summary>
    [DataEntity("DelimitedDataObject", Exposure = ExposureLevel.None, JournalVariableName = "delimitedData", IsPersistent = false)]
    public class DelimitedDataObject : DataObject, IDisposable
    {
        /// <summary>
        /// String representation of class entity type.
        /// </summary>
        public const string EntityType = "DelimitedDataObject";

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        [Spec("FileName", Exposure = ExposureLevel.None, IsPersistent = false)]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the delimiter.
        /// </summary>
        [Spec("Delimiter", Exposure = ExposureLevel.None, IsPersistent = false)]
        public string Delimiter { get; set; }

        /// <summary>
        /// Gets or sets the line that the data is read from.
        /// </summary>
        [Spec("BeginAtLine", Default = 1, Exposure = ExposureLevel.None, IsPersistent = false, IsOptional = true)]
        public int ReadLine { get; set; }

        /// <summary>
        /// Gets or sets the column indexes listed on the first line.
        /// </summary>
        [Spec("Columns", IsOptional = true, Default = null, Exposure = ExposureLevel.None, IsPersistent = false)]
        public List<int> Columns { get; set; }

        /// <summary>
        /// Gets or sets the variable names.
        /// </summary>
        [Spec("VariableNames", IsOptional = true, Default = null, Exposure = ExposureLevel.None, IsPersistent = false)]
        public List<string> VariableNames { get; set; }

        /// <summary>
        /// Gets or sets the variable units.
        /// </summary>
        [Spec("VariableUnits", IsOptional = true, Default = null, Exposure = ExposureLevel.None, IsPersistent = false)]
        public List<string> VariableUnits { get; set; }

        /// <summary>
        /// Gets or sets the material property reference.
        /// </summary>
        public DataReference MaterialPropDataRef { get; set; }

        /// <summary>
        /// Gets or sets the material property object.
        /// </summary>
        public IVariableTable MaterialPropData { get; set; }

        /// <summary>
        /// Gets current variable names and the corresponding units
        /// </summary>
        public Dictionary<string, KeyValuePair<string, List<string>>> ColumnNamesUnits;

        /// <summary>
        /// Gets the variable units.
        /// </summary>
        public Dictionary<string, string> Units { get; private set; }

        /// <summary>
        /// Gets the variable data.
        /// </summary>
        public Dictionary<string, List<double>> Data { get; private set; }

        /// <summary>
        /// Gets if end of file is reached.
        /// </summary>
        public bool EndOfStream { get { return (_fileReader == null) || _fileReader.EndOfStream; } }

        /// <summary>
        /// Gets or sets list of lines that are in the file to be read.
        /// </summary>
        public List<string> Lines { get; set; }

        /// <summary>
        /// Gets or sets the list of split lines.
        /// </summary>
        public List<List<string>> StringData { get; set; }

        /// <summary>
        /// Gets or sets the list of lines that are not split.
        /// </summary>
        public List<string> Header { get; set; }

        private StreamReader _fileReader;

        private FileStream _file;

        private Dictionary<string, DelimiterInfo> DelimiterInfos;

        /// <summary>
        /// Gets the project unit system.
        /// </summary>
        public string ProjectUnitSystem { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DelimitedDataObject"/> class.
        /// </summary>
        /// <param name="context">current protected context.</param>
        /// <param name="materialPropertyData">Material Property Data</param>
        /// <param name="unitSystemReference">Unit System reference as an object.</param>
        public DelimitedDataObject(IProtectedContext context, DataReference materialPropertyData, DataReference unitSystemReference)
        {
            this.MaterialPropDataRef = materialPropertyData;
            this.MaterialPropData = CurrentContext.AsCommandContext.Project.TryBind<IVariableTable>(materialPropertyData);
            if (materialPropertyData == null)
            {
                var ex = new UserReadableFailureException(Locale.FailedToImportFile(Locale.InvalidDataMatPropData));
                ex.SetIncludeCallStack(false);
                throw ex;
            }

            if (unitSystemReference != null)
            {
                var unitSystemObject = context.Project.TryBind<UnitSystemEntity>(unitSystemReference);
                if (unitSystemObject != null)
                {
                    this.ProjectUnitSystem = unitSystemObject.UnitSystemName;
                }
            }

            this.SetColumnNamesAndUnits();
        }

        /// <summary>
        /// Resets the reading line, if past one.
        /// </summary>
        public void ResetReadLine()
        {
            if (this.Lines == null)
            {
                return;
            }

            // move to the appropriate line reference
            if (this.ReadLine - 1 >= this.Lines.Count)
            {
                // Reads enough lines to reach ReadLine, plus 50 more so there are data rows to
                // show after it. For example, ReadLine 120 with 100 lines read asks for 70 more.
                this.ReadMore(this.ReadLine - this.Lines.Count + 50);
            }

            // The header is every line before the 1-based ReadLine, capped at the number of lines
            // actually read.
            this.Header = this.Lines.Take(Math.Min(this.ReadLine - 1, this.Lines.Count)).ToList();
            this.StringData = this.DelimiterInfos[this.Delimiter].GetSquareData(this.ReadLine - 1);
        }

        /// <summary>
        /// Resets the split data for the current delimiter.
        /// </summary>
        public void ResetDelimiter()
        {
            this.StringData = this.DelimiterInfos[this.Delimiter].GetSquareData(this.ReadLine - 1).ToList();
        }

        /// <summary>
        /// Reads a different number of lines, if necessary.
        /// </summary>
        /// <param name="numLines">Number of lines (all that are left where negative or not given).</param>
        public void ReadMore(int numLines = -1)
        {
            // Once the file is closed or fully read there is nothing more to add, so lines already
            // split are left untouched.
            if (this.EndOfStream)
            {
                return;
            }

            // read the file
            while (!this._fileReader.EndOfStream && (numLines != 0))
            {
                string line = this._fileReader.ReadLine();
                if (line != null)
                {
                    this.Lines.Add(line);
                    // Every remaining DelimiterInfo must see each new line, so that SplitLines
                    // indexes stay aligned with Lines.
                    foreach (var delimiter in DelimiterInfos.Values)
                    {
                        delimiter.AddLine(line.Split('#')[0]);
                    }

                    // decrease the number of attempted lines to read
                    if (numLines > 0)
                    {
                        numLines--;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the next lines in the current file.
        /// </summary>
        /// <param name="delimiters">List of delimiters.</param>
        /// <param name="numDataLines">Method to just read a certain number of lines</param>
        /// <param name="overwrite">True if the current read line and delimiter are to be overwritten.</param>
        public void ParseFile(List<string> delimiters, long numDataLines, bool overwrite)
        {
            this.CloseFile();

            // remove old file lines
            this.Header = new List<string>();
            this.StringData = new List<List<string>>();
            this.Lines = new List<string>();
            if (string.IsNullOrEmpty(this.FileName) || !File.Exists(this.FileName))
            {
                return;
            }

            // open the file for access
            this._file = System.IO.File.Open(this.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            this._fileReader = new StreamReader(this._file);

            // One DelimiterInfo per candidate delimiter, each splitting every line, so the
            // candidates can be compared after reading. A repeated delimiter in the list makes
            // ToDictionary throw.
            this.DelimiterInfos = delimiters.ToDictionary(del => del, del => new DelimiterInfo(del));

            // read the file
            while (!this._fileReader.EndOfStream && (numDataLines != 0))
            {
                string line = this._fileReader.ReadLine();
                if (line != null)
                {
                    this.Lines.Add(line);
                    foreach (var delimiter in delimiters)
                    {
                        // Text after the first '#' is ignored when splitting, while Lines keeps
                        // the whole raw line.
                        this.DelimiterInfos[delimiter].AddLine(line.Split('#')[0]);
                    }

                    // decrease the number of attempted lines to read
                    if (numDataLines > 0)
                    {
                        numDataLines--;
                    }
                }
            }

            // the delimiters need to be updated
            if (overwrite)
            {
                int max = -1;
                foreach (var delimInfo in this.DelimiterInfos)
                {
                    if (delimInfo.Value.DataCount > max)
                    {
                        this.Delimiter = delimInfo.Key;
                        max = delimInfo.Value.DataCount;
                    }
                }

                // ReadLine is 1-based, so the line with the most numeric fields becomes the first
                // data line. For example, MaxLine 2 gives ReadLine 3, and lines 0 and 1 become the
                // header.
                this.ReadLine = this.DelimiterInfos[this.Delimiter].MaxLine + 1;
            }

            // read the head lines as necessary
            this.ResetReadLine();
        }

        /// <summary>
        /// Gets variable names and units
        /// </summary>
        /// <returns>list of key value pairs with variable names and units</returns>
        public List<KeyValuePair<string, string>> LookForVariables()
        {
            // No column names can be guessed without both a header and at least one non-empty data
            // row.
            if (this.StringData.Count == 0 || this.StringData[0].Count == 0 || this.Header.Count == 0)
            {
                return null;
            }

            // don't check more columns than the first data line holds
            int maxWords = this.StringData[0].Count;

            // get all the text lines (a maximum of Header.Count)
            var lines = this.DelimiterInfos[this.Delimiter].SplitLines.Take(this.Header.Count).ToList();

            string[] names = null;
            int max = 0;
            // Picks the header line whose first maxWords fields hold the most known variable
            // names; on a tie the earlier line is kept.
            foreach (var line in lines)
            {
                // count the number of names currently recognized
                var matchesCount = line.Take(maxWords).Aggregate(0, (acc, word) => this.ColumnNamesUnits.Keys.Contains(word) ? acc + 1 : acc);
                if (matchesCount > max)
                {
                    max = matchesCount;

                    // save only the first maxWords keys
                    names = line.Take(maxWords).ToArray();
                }
            }

            if (names == null)
            {
                return null;
            }

            string[] units = null;
            max = 0;

            // look for the line that best matches the possible units
            foreach (var line in lines)
            {
                int matches = 0;
                int ind = -1;
                foreach (var word in line.Take(names.Length))
                {
                    ind++;
                    KeyValuePair<string, List<string>> valUnitList;

                    // compare the units with possible variable units
                    if (!string.IsNullOrEmpty(names[ind]) && this.ColumnNamesUnits.TryGetValue(names[ind], out valUnitList) &&
                        valUnitList.Value.Contains(word))
                    {
                        matches++;
                    }
                }

                if (matches > max)
                {
                    max = matches;
                    // The whole line is kept here, but Zip below trims it to the length of names.
                    units = line.ToArray();
                }
            }

            if (units == null)
            {
                // no units were found, but the names were okay
                return names.Select(name => new KeyValuePair<string, string>(name, string.Empty)).ToList();
            }
            else
            {
                // create key value pairs
                return names.Zip(units, (n, u) => new KeyValuePair<string, string>(n, u)).ToList();
            }
        }

        /// <summary>
        /// Reads the file the the columns given by the index list columns.
        /// </summary>
        public void ReadFile()
        {
            try
            {
                // make sure the delimiter info has been found
                if (this.DelimiterInfos == null || !this.DelimiterInfos.ContainsKey(this.Delimiter))
                {
                    // When no split exists for the chosen delimiter, the whole file is parsed with
                    // just that delimiter and the current ReadLine is kept.
                    this.ParseFile(new List<string>() { this.Delimiter }, -1, false);
                }

                // cut down to just this delimiter
                foreach (var extraDelimiter in DelimiterInfos.Keys.Except(new string[] { this.Delimiter }).ToList())
                {
                    DelimiterInfos.Remove(extraDelimiter);
                }

                // Reads all the remaining lines so the final data covers the whole file.
                this.ReadMore(-1);

                // take the information in the readline
                this.ReadLine--;
                if (this.VariableNames == null)
                {
                    this.VariableNames = this.DelimiterInfos[this.Delimiter].SplitLines[this.ReadLine++];
                }

                if (this.VariableUnits == null)
                {
                    this.VariableUnits = this.DelimiterInfos[this.Delimiter].SplitLines[this.ReadLine++];
                }

                if (this.Columns == null || this.Columns.Count == 0)
                {
                    // With no columns chosen, every column of the name line is imported.
                    this.Columns = Enumerable.Range(0, this.VariableNames.Count).ToList();
                }
                else
                {
                    // columns are 1 indexed, subtract 1 to make into 0 indexed
                    this.Columns = this.Columns.Select(index => index - 1).ToList();
                }

                this.Units = new Dictionary<string, string>();
                foreach (int index in this.Columns)
                {
                    // Names become dictionary keys here and in GetFinalData, so a repeated name is
                    // rejected with a readable message rather than an exception.
                    if (this.Units.ContainsKey(this.VariableNames[index]))
                    {
                        throw new UserReadableFailureException(Locale.DuplicateVariable(this.VariableNames[index]));
                    }

                    this.Units.Add(this.VariableNames[index], this.VariableUnits[index]);
                }

                KeyValuePair<string, string> badNameUnit;
                if (!this.CheckUnits(out badNameUnit))
                {
                    throw new UserReadableFailureException(Locale.InvalidColumnNameOrUnit(badNameUnit.Key, badNameUnit.Value));
                }

                // The file is closed in finally whether the import succeeds or fails, which
                // releases the share lock on it.
                this.Data = this.DelimiterInfos[this.Delimiter].GetFinalData(this.VariableNames, this.Columns, this.ReadLine);
            }
            finally
            {
                this.CloseFile();
            }
        }

        /// <summary>
        /// Sort the column names and units
        /// </summary>
        private void SetColumnNamesAndUnits()
        {
            // Each key is the variable TypeName. The value pairs the preferred unit with the list
            // of accepted units. Add throws if two variables share a TypeName.
            this.ColumnNamesUnits = new Dictionary<string, KeyValuePair<string, List<string>>>();
            foreach (IDataVariable var in this.MaterialPropData.Variables)
            {
                // Uses the project unit system's unit only when both a unit system and a quantity
                // type are known; otherwise the variable's default unit is used.
                var units = this.ProjectUnitSystem != null && !string.IsNullOrEmpty(var.QuantityType) ?
                    UnitsManagerWrapper.GetQuantityUnitForUnitSystem(this.ProjectUnitSystem, var.QuantityType) :
                    var.DefaultUnits;

                // A variable without a quantity type accepts only an empty unit string.
                var validUnits = !string.IsNullOrEmpty(var.QuantityType) ? UnitsManagerWrapper.GetQuantityUnits(var.QuantityType).ToList() : new List<string>() { string.Empty };
                this.ColumnNamesUnits.Add(var.TypeName, new KeyValuePair<string, List<string>>(units, validUnits));
            }
        }

        /// <summary>
        /// returns true if the provided units and variables match up
        /// </summary>
        /// <returns>true is all the combinations work out</returns>
        private bool CheckUnits(out KeyValuePair<string, string> badNameUnit)
        {
            // The out pair holds the first column whose name or unit failed, for the error
            // message; it stays empty when Units is null.
            badNameUnit = new KeyValuePair<string, string>(string.Empty, string.Empty);

            if (this.Units == null)
            {
                return false;
            }

            foreach (var unitPair in this.Units)
            {
                badNameUnit = unitPair;

                // cannot be worse
                if (!ColumnNamesUnits.ContainsKey(unitPair.Key))
                {
                    return false;
                }

                if (!ColumnNamesUnits[unitPair.Key].Value.Contains(unitPair.Value))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Closes the file being read from.
        /// </summary>
        private void CloseFile()
        {
            if (_fileReader != null)
            {
                this._fileReader.Close();
                this._fileReader.Dispose();
            }
            
            if (_file != null)
            {
                this._file.Close();
                this._file.Dispose();
            }

            // Clearing the fields makes EndOfStream report true and makes repeated calls do
            // nothing.
            this._fileReader = null;
            this._file = null;
        }

        /// <summary>
        /// Shut down the object.
        /// </summary>
        public override void ShutdownDataObject()
        {
            base.ShutdownDataObject();
            this.Dispose();
        }

        /// <summary>
        /// Shut down the object to release the Project file.
        /// </summary>
        public void Dispose()
        {
            this.CloseFile();
        }

        /// <summary>
        /// Holds the lines of the file split by one delimiter.
        /// </summary>
        private class DelimiterInfo
        {
            /// <summary>
            /// The delimiter
            /// </summary>
            private readonly string _delimiter;

            /// <summary>
            /// The maximum number of columns
            /// </summary>
            private int _max;

            /// <summary>
            /// The line with the maximum number of columns
            /// </summary>
            private int _maxLine;

            /// <summary>
            /// List of column lengths
            /// </summary>
            private readonly List<int> _maxLengths;

            /// <summary>
            /// Gets the line with the maximum number of columns
            /// </summary>
            public int MaxLine 
            { 
                get 
                { 
                    return this._maxLine; 
                } 
            }

            /// <summary>
            /// Gets the data count.
            /// </summary>
            public int DataCount { get; private set; }

            /// <summary>
            /// Gets the split lines.
            /// </summary>
            public List<List<string>> SplitLines { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="DelimiterInfo"/> class.
            /// </summary>
            /// <param name="delimiter">delimiter to be used</param>
            public DelimiterInfo(string delimiter)
            {
                this._maxLengths = new List<int>();
                this.DataCount = 0;
                this.SplitLines = new List<List<string>>();
                this._delimiter = delimiter;
                this._max = 0;
                this._maxLine = 0;
            }

            /// <summary>
            /// Adds a line.
            /// </summary>
            /// <param name="line">New line.</param>
            public void AddLine(string line)
            {
                // updating counters
                var words = line.Split(_delimiter.ToCharArray()).Select(word => word.Trim());
                var wordsCount = words.Count();
                double temp;
                var numbers = words.Count(word => double.TryParse(word, System.Globalization.NumberStyles.Any, 
                                                                  System.Globalization.CultureInfo.CurrentCulture, out temp));
                // The strict comparison means the first line with the highest count of numbers is
                // kept as MaxLine.
                if (this._max < numbers)
                {
                    this._max = numbers;
                    this._maxLine = this.SplitLines.Count;
                }

                this.SplitLines.Add(words.ToList());
                this._maxLengths.Add(wordsCount);
                this.SetMaxLengths(wordsCount, this.SplitLines.Count - 1);
                // DataCount is the total number of numeric fields over all lines, and it is used
                // to rank delimiters.
                this.DataCount += numbers;
            }

            /// <summary>
            /// Gets the final dictionary with the names as keys.
            /// </summary>
            /// <param name="names">Dictionary keys</param>
            /// <param name="columns">List of column indices</param>
            /// <param name="readLine">The line from the data is to be read</param>
            /// <returns>Returns the list of doubles.</returns>
            public Dictionary<string, List<double>> GetFinalData(List<string> names, List<int> columns, int readLine)
            {
                Dictionary<string, List<double>> dataLines =
                    columns.ToDictionary(index => names[index], index => new List<double>());

                foreach (var line in this.SplitLines.Skip(readLine))
                {
                    foreach (int index in columns)
                    {
                        try
                        {
                            // An empty cell is stored as the fixed constant shown instead of
                            // failing to parse. Any other text that does not parse aborts the
                            // whole import.
                            dataLines[names[index]].Add(string.IsNullOrEmpty(line[index]) ? 7.888609052210118e-31 : double.Parse(line[index]));
                        }
                        catch (FormatException fe)
                        {
                            throw new UserReadableFailureException(Locale.FailedToImportFile(Locale.InvalidFormat), fe);
                        }
                    }
                }

                return dataLines;
            }

            /// <summary>
            /// Returns a square set of string.
            /// </summary>
            /// <param name="startIndex">line to fill out square set from</param>
            /// <returns>a square set of strings.</returns>
            public List<List<string>> GetSquareData(int startIndex)
            {
                var allLines = new List<List<string>>();
                foreach (var line in this.SplitLines.Skip(startIndex))
                {
                    var square = line.ToList();
                    // Pads every row to the width kept for startIndex, which is the widest row
                    // from there to the end, so the grid is rectangular.
                    while (square.Count < _maxLengths[startIndex])
                    {
                        square.Add(string.Empty);
                    }

                    allLines.Add(square);
                }

                return allLines;
            }

            /// <summary>
            /// Sets a column max length.
            /// </summary>
            /// <param name="max">max length of that column</param>
            /// <param name="row">the row index.</param>
            private void SetMaxLengths(int max, int row)
            {
                // Each entry holds the largest field count of its own row and all later rows.
                // Widening a row pushes backward until an earlier entry is already wide enough.
                // For example, counts 3, 2 and then a new row of 5 give 5, 5, 5.
                this._maxLengths[row] = max;
                if (row == 0 || max <= this._maxLengths[row - 1])
                {
                    return;
                }

                this.SetMaxLengths(Math.Max(max, this.SplitLines[row - 1].Count), row - 1);
            }
        }
    }
}
