using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    public class CSVDataParser
    {
        readonly IParametersInfo _paramInfo;
        readonly List<string> _errors = new List<string>();
        /// <summary>
        /// Only a whole field made of P and digits passes this check, for example "P12"; "P12x" or
        /// "xP12" does not.
        /// </summary>
        readonly Regex _IMIDSpacesReg = new Regex(@"^\s*P[0-9]+\s*$");
        readonly Regex _IMIDReg = new Regex(@"P[0-9]+");

        Dictionary<string, int> _dataIndexFromHeader;

        public CSVDataParser(IParametersInfo paramInfo)
        {
            InputParameterData = null;
            OutputParameterData = null;
            Line = String.Empty;
            HeaderProvidesOutputValues = false;
            HasNameColumn = false;
            LineProvidesOutputValues = false;
            LineIsComment = false;
            LineIsEmpty = false;
            LineIsDataHeader = false;
            LineNumber = 0;
            _paramInfo = paramInfo;
        }

        string Line { get; set; }

        public int LineNumber {get; private set;}

        public bool LineIsDataHeader { get; private set; }

        public bool LineIsEmpty { get; private set; }

        public bool LineIsComment { get; private set; }

        bool LineProvidesOutputValues { get; set; }
        
        public IEnumerable<string> Errors { get { return _errors; } }

        // indicates that a data line was parsed before any valid data table header.
        public bool HeaderLineIsMissing {get; private set;}

        // indicates if the previously parsed data table header provides an initial column for a non-parameter table entry label.
        public bool HasNameColumn { get; private set; }

        public bool HeaderProvidesOutputValues { get; private set; }

        // key is parameter data reference; value is input value
        public Dictionary<object, string> InputParameterData { get; private set; }

        // key is parameter data reference; value is output value
        // important: must be separate from the input value dictionary because the parameter data reference keys may
        // be the same (when writing to the Values property) or not (when updating the Results property)
        public Dictionary<object, string> OutputParameterData { get; private set; }

        /// <summary>
        /// Forgets the header, so the next data line fails as header-missing until a header line is
        /// parsed again.
        /// </summary>
        public void Rewind()
        {
            LineNumber = 0;
            HeaderLineIsMissing = false;
            _dataIndexFromHeader = null;
            HasNameColumn = false;
            HeaderProvidesOutputValues = false;
        }

        /// <summary>
        /// Process the new line.
        /// </summary>
        public bool ParseLine(string line)
        {
            // All spaces are removed before anything else, so " P1 , P2 " reads the same as
            // "P1,P2" and values can't contain spaces.
            Line = line.Replace(" ", String.Empty);
            LineNumber++;
            // Per-line state is reset here, but the header index and header flags remain from the
            // last valid header.
            HeaderLineIsMissing = false;
            _errors.Clear();
            LineIsDataHeader = false;
            LineIsComment = Line.StartsWith("#");
            LineIsEmpty = String.IsNullOrEmpty(Line);
            if (LineIsComment || LineIsEmpty)
                return true;
            string[] fields = SplitLine(Line);
            // A header can show up again in the middle of the data and replaces the column mapping
            // for the lines after it.
            if (IsValidHeader(fields))
                return (_errors.Count <= 0);
            if (_dataIndexFromHeader == null)
            {
                _errors.Insert(0, Message.Format("line {0} is not a valid data header line.", LineNumber));
                HeaderLineIsMissing = true;
                return false;
            }
            if (_errors.Count > 0)
                return false;
            // header line was read
            InputParameterData = new Dictionary<object, string>();
            OutputParameterData = new Dictionary<object, string>();
            int i;
            if (HeaderProvidesOutputValues)
            {
                // The header provides input names and values.
                // produce input parameter collection
                i = 0;
                foreach (string imid in _paramInfo.EnabledInputsIMID)
                {
                    // Only input values need to be present on every line; a line shorter than the
                    // header produces an error.
                    if (_dataIndexFromHeader[imid] >= fields.Length || String.IsNullOrEmpty(fields[_dataIndexFromHeader[imid]]))
                    {
                        _errors.Add(Message.Format("line {0}: value is not specified for the parameter {1}.", LineNumber, imid));
                        return false;
                    }
                    // Keying by position works because EnabledInputDataReferences is in the same
                    // order as EnabledInputsIMID.
                    InputParameterData.Add(_paramInfo.EnabledInputDataReferences[i], fields[_dataIndexFromHeader[imid]]);
                    i++;
                }
                // check if output parameter values are not empty
                bool isFilled = true;
                bool isEmpty = true;
                foreach (string imid in _paramInfo.EnabledOutputsIMID)
                    if (_dataIndexFromHeader[imid] >= fields.Length || String.IsNullOrEmpty(fields[_dataIndexFromHeader[imid]]))
                        isFilled = false;
                    else
                        isEmpty = false;
                // A line must give all output values or none; one with only some of them is
                // rejected.
                if (!(isFilled || isEmpty))
                {
                    _errors.Add(Message.Format("line {0}: values are expected for all or none of the output parameters.", LineNumber));
                    return false;
                }
                // With no output values the output dictionary stays empty, and the line counts as
                // an input-only point.
                LineProvidesOutputValues = isFilled;
                if (LineProvidesOutputValues)
                {
                    // produce output parameter collection
                    i = 0;
                    foreach (string imid in _paramInfo.EnabledOutputsIMID)
                    {
                        OutputParameterData.Add(_paramInfo.EnabledOutputDataReferences[i], fields[_dataIndexFromHeader[imid]]);
                        i++;
                    }
                }
            }
            else
            {
                // The header provides input names only. No output values provided. Any values
                // data are accessed not thru ValueProperty but thru ResultProperty.
                // read input data collection
                i = 0;
                foreach (string imid in _paramInfo.EnabledInputsIMID)
                {
                    // No check for empty values is made here, so an empty input value reaches
                    // GetInputValuesDictionary.
                    InputParameterData.Add(
                        _paramInfo.EnabledInputDataReferences[i],
                        _dataIndexFromHeader[imid] < fields.Length ? fields[_dataIndexFromHeader[imid]] : String.Empty
                        );
                    i++;
                }
                // output parameter collection is empty
            }
            return (_errors.Count <= 0);
        }

        public Dictionary<DataReference, object> GetInputValuesDictionary()
        {
            Dictionary<DataReference, object> docSetValueCommand = new Dictionary<DataReference, object>();
            foreach (KeyValuePair<object, string> entry in InputParameterData)
            {
                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> paramProps = _paramInfo.CachedProperties(entry.Key);
                InputParameterDataObject.enumParameterNature Nature = (InputParameterDataObject.enumParameterNature)paramProps["Nature"];
                object valueData = null;
                // Discrete integer values must parse as int; one bad value makes the whole result
                // null instead of skipping that entry.
                if (Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                {
                    InputParameterDataObject.enumDiscreteType DiscreteType = (InputParameterDataObject.enumDiscreteType)paramProps["DiscreteType"];
                    int integerValue;
                    if (DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
                    {
                        if (int.TryParse(entry.Value, out integerValue) == false)
                            return null;
                        valueData = Convert.ToInt32(entry.Value);
                    }
                    else
                        valueData = entry.Value;
                }
                else
                {
                    // Continuous values use the invariant culture, so "1.5" is read the same
                    // everywhere, and a text that is not a number makes the whole result null.
                    double numericValue;
                    if (!double.TryParse(entry.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out numericValue))
                        return null;
                    Quantity quantity = new Quantity(numericValue, (string)paramProps["DataUnits"]);
                    valueData = quantity;
                }
                if (valueData != null)
                    docSetValueCommand.Add(entry.Key as DataReference, valueData);
            }
            return docSetValueCommand;
        }

        public static string[] SplitLine(string line)
        {
            List<string> fields = new List<string>(line.Split(','));
            // Trailing empty fields are dropped, so "P1,P2,," becomes two fields; a line of commas
            // only leaves an empty list.
            while (fields.Count > 0 && String.IsNullOrEmpty(fields[fields.Count - 1]))
                fields.RemoveAt(fields.Count - 1);
            return fields.ToArray();
        }

        /// <summary>
        /// determine data field indices for IMID tokens, and if present also for the 'Name field.
        /// The logic:
        ///     * the first token is considered to be the 'Name field if it is not valid as an IMID token
        ///     * all other tokens must be valid as an IMID.
        /// If the first token is no valid IMID then no parameter info procesing is stared.
        ///     
        /// The latter may happen for a data file without header lines but
        /// data values in the first field, so such file cannot be processed without this restriction on the first word.
        /// Thus, the chance for successful detection of the header line is diminished
        /// but this restriction is simple and robust.
        /// 
        /// Further checks are to ensure that valid IMIDs are in fact present in the appropriate parameter collections,
        /// to ensure that no 'Name field is present if all parameter fields are input or all are output parameter fields,
        /// to check that the number of parameter fields if equal to the number of enabled or enabled and derived parameters.
        /// </summary>
        public bool IsValidHeader(string[] fields)
        {
            int fieldsCount = fields.Length;
            bool hasNameColumn = false;
            List<string> IMIDFields = new List<string>();
            // Only the first field can act as the name column; any other field that is not an IMID
            // keeps the line from being a header.
            for (int i = 0; i < fieldsCount; i++)
            {
                string IMID;
                if (FieldIsIMID(fields[i], out IMID))
                    IMIDFields.Add(IMID);
                else if (i == 0) // assume it is a data label field
                    hasNameColumn = true;
            }
            // With fields "Name,P1,P2" there are 2 IMIDs out of 3 and the name is first, so the
            // line is a header candidate.
            if ((IMIDFields.Count == fieldsCount) || ((IMIDFields.Count == (fieldsCount - 1)) && (hasNameColumn != false)))
            {
                // satisfies the above header tokens count criterion for the file without or with header token
                // explicitly labeling the 'Name' field as the first word (not required for the first data column, though).
                // but this criterion is not sufficient to detect if the header is valid,
                // need further more checks
                List<string> errors = new List<string>();
                // These flags are set only once the content checks pass, so a rejected header
                // candidate leaves the previous header's state in place.
                bool headerProvidesOutputValues = false;
                int inputDataValuesCount = 0;
                int outputDataValuesCount = 0;
                foreach (string imid in IMIDFields)
                {
                    if (_paramInfo.EnabledInputsOutputsIMID.Contains(imid))
                    {
                        if (_paramInfo.EnabledInputsIMID.Contains(imid))
                            inputDataValuesCount++;
                        else
                            outputDataValuesCount++;
                    }
                    else if (_paramInfo.DisabledInputsIMID.Contains(imid))
                        errors.Add(Message.Format("line {0}: parameter {1} is disabled, so it cannot appear in the imported data.", LineNumber, imid));
                    else if (!_paramInfo.DerivedOutputsIMID.Contains(imid))
                        errors.Add(Message.Format("line {0}: parameter {1} does not exist in the project, so it cannot appear in the imported data.", LineNumber, imid));
                }
                if (inputDataValuesCount != _paramInfo.EnabledInputsCount)
                    errors.Add(Message.Format("line {0}: values are not specified for all of the enabled input parameters.", LineNumber));
                if (outputDataValuesCount > 0)
                {
                    // There are data values for one or more of the output parameters. This is allowed when
                    // the data point has to be ignored but the sample points to update the output parameters.
                    // Output parameters of derived types are never considered here.
                    int outputParametersCount = _paramInfo.EnabledOutputsCount;
                    if (outputDataValuesCount != outputParametersCount)
                        errors.Add(Message.Format(
                            "line {0}: data are provided only for {1} of the {2} output parameters. Data should be provided for all or none of the output parameters.",
                            LineNumber, outputDataValuesCount, outputParametersCount));
                    headerProvidesOutputValues = true;
                }
                List<string> indexedIMIDFields = IMIDFields.Where(imid => !_paramInfo.DerivedOutputsIMID.Contains(imid)).ToList();
                if (indexedIMIDFields.Distinct().Count() != indexedIMIDFields.Count)
                    errors.Add(Message.Format("line {0}: a parameter appears more than once in the header.", LineNumber));
                if (errors.Count == 0)
                {
                    LineIsDataHeader = true;
                    HasNameColumn = hasNameColumn;
                    HeaderProvidesOutputValues = headerProvidesOutputValues;
                    // return header
                    _dataIndexFromHeader = new Dictionary<string, int>(IMIDFields.Count);
                    // The column index counts derived columns as well, so each IMID keeps the
                    // position it has in the line.
                    int iIndex = hasNameColumn ? 1 : 0;
                    foreach (string IMID in IMIDFields)
                    {
                        if (!_paramInfo.DerivedOutputsIMID.Contains(IMID))
                            _dataIndexFromHeader.Add(IMID, iIndex);
                        iIndex++;
                    }
                    return true;
                }
                _errors.AddRange(errors);
            }
            return false;
        }

        public bool FieldIsIMID(string field, out string imid)
        {
            if (_IMIDSpacesReg.IsMatch(field))
            {
                Match m = _IMIDReg.Match(field);
                imid = m.Value;
                return m.Success;
            }
            imid = String.Empty;
            return false;
        }
    }
}
