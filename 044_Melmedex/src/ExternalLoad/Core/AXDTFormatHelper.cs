/*
 * Reads AXDT external-data files and turns their column definitions into column records in the
 * data model. UpdateColumnDataForAXDT drives the main path. It resolves the file path through the
 * File and Location properties, then scans the raw bytes for the Data and FaceData section headers
 * with GetAXDTSectionStart and ReadAXDTSection. It caches those byte offsets together with the
 * file size, then seeks to the Data offset, reads the row after the divider and splits it into
 * column definitions. ParseAXDTColumn maps one definition text to a canonical quantity type and
 * unit, and the validity checks read those stored values back through the FileDataProperty
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ExternalLoad.Core.Commands;
using Melmedex.ExternalLoad.Core.DataModel;


namespace Melmedex.ExternalLoad.Core
{
    #pragma warning disable CA1052 // Static holder types should be Static or NotInheritable
    /// <summary>
    /// Holds only static members. The section offsets passed between methods are byte positions in
    /// the file, not character positions, which is what lets GetAXDTColumnDefinitionRow seek
    /// straight to them.
    /// </summary>
    public static class AXDTFormatHelper
    #pragma warning restore CA1052 // Static holder types should be Static or NotInheritable
    {
        #region Public Methods
        
        /// <summary>
        /// Follows the File reference of fileData to its Location path and returns the length on
        /// disk in bytes, narrowed to int. UpdateColumnDataForAXDT compares this value with the
        /// stored size to decide whether the cached section offsets must be recomputed.
        /// </summary>
        public static int GetAXDTFileSize(IQueryContext context, DataReference fileData)
        {
            DataReference fileDataRef = DataModelHelper.GetProperty<DataReference>(context, fileData, "File");
            string location = DataModelHelper.GetProperty<string>(context, fileDataRef, "Location");
            FileInfo info = new FileInfo(location);
            return (int)info.Length;
        }
        
        /// <summary>
        /// Searches forward from byte offset index and returns the line that follows the first line
        /// starting with the divider for heading. A negative index, such as the -1 that
        /// GetAXDTSectionStart gives for a missing section, returns an empty string. If no divider
        /// is found, or the line after it is empty, a warning is published and null is returned.
        /// </summary>
        public static string GetAXDTColumnDefinitionRow(IQueryContext context, DataReference fileData, AXDTSection heading, int index)
        {
            DataReference fileDataRef = DataModelHelper.GetProperty<DataReference>(context, fileData, "File");
            string location = DataModelHelper.GetProperty<string>(context, fileDataRef, "Location");

            string divider = PreviewFileDataAXDT.GetDividerString(heading);

            if (index < 0)
            {
                return string.Empty;
            }
            
            try
            {                
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing.
                using (FileStream fs = new FileStream(location, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                { 
                    // index is a byte offset from GetAXDTSectionStart, and the StreamReader is
                    // created after the seek so its decoding starts at that position.
                    fs.Seek((long)index, SeekOrigin.Begin);
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        string line = null;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // The divider is matched at the start of the line, ignoring case; when
                            // index points at the header itself, the first line read already
                            // matches.
                            if (line.StartsWith(divider, StringComparison.OrdinalIgnoreCase))
                            {
                                // The row right after the divider is the column definition row,
                                // and the loop stops there so later lines are never read.
                                line = sr.ReadLine();
                            break;
                            }
                        }

                        // line is null here when the loop reached end of file without a divider,
                        // and empty when the line after the divider is blank.
                        if (string.IsNullOrEmpty(line))
                        {
                            ErrorHelper.PublishWarningMessage(Message.Format("The given file is not of a valid AXDT format for External Data"));
                            return null;
                        }

                        return line;
                    }
                }
            }
            catch (Exception) 
            {
                throw;
            }
        }

        /// <summary>
        /// Splits the column definition row of the section at index into one string per column. An
        /// empty array comes back when the row is missing, empty or holds no delimiter, so a row
        /// with a single definition also gives an empty array.
        /// </summary>
        public static string[] GetAXDTColumnsArray(IQueryContext context, DataReference fileData, string delimiter, AXDTSection heading, int index)
        {
            try
            {
                string line = GetAXDTColumnDefinitionRow(context, fileData, heading, index);
                if (string.IsNullOrEmpty(line) || !line.Contains(delimiter))
                {
                    return new string[0];
                }

                // Only the first character of delimiter is used for splitting, so with ',' the row
                // "X (X Coordinate) [m],Y (Y Coordinate) [m]" gives two definitions; empty fields
                // between adjacent delimiters are kept.
                char[] delimiterCharArray = { delimiter[0] };
                return line.Split(delimiterCharArray);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Returns the byte offset where the bracketed header for heading begins, or -1 when the
        /// file ends without it. The file is read in 4096-byte blocks.
        /// </summary>
        public static int GetAXDTSectionStart(IQueryContext context, DataReference fileData, AXDTSection heading)
        {
            DataReference fileDataRef = DataModelHelper.GetProperty<DataReference>(context, fileData, "File");
            string location = DataModelHelper.GetProperty<string>(context, fileDataRef, "Location");
            string divider = PreviewFileDataAXDT.GetDividerString(heading);

            byte[] buffer = new byte[4096];

            try
            { 
                using (FileStream fs = new FileStream(location, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    int bytesRead = 0;

                    int sectionLocation = -1;
                    int currentOffset = 0;

                    bool foundSection = false;

                    StringBuilder token = new StringBuilder();
                    while ((bytesRead = fs.Read(buffer, 0, 4096)) > 0)
                    {
                        // foundSection and token are passed back in for each block, so a header
                        // split across two blocks is still found.
                        foundSection = ReadAXDTSection(buffer, bytesRead, foundSection, divider, ref currentOffset, ref sectionLocation, ref token);

                        // foundSection can also be true when a '[' is still open at the end of a
                        // block, so the location must be set as well before the scan stops.
                        if (foundSection && sectionLocation != -1)
                        {
                            break;
                        }
                    }

                    return sectionLocation;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a display title from title, the Message.Format text for "Section Name" and the
        /// stored SectionName, or "Data" when none is set; for example, "Load" with no section name
        /// becomes "Load : " + that text + " - Data".
        /// </summary>
        public static string AppendSectionName(string title, DataReference fileDataProperty)
        {
            string sectionName = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileDataProperty, "SectionName");
            title = title + " : " + Message.Format("Section Name");
            title += " - ";
            title += string.IsNullOrEmpty(sectionName) ? "Data" : sectionName;

            return title;
        }

        /// <summary>
        /// Returns the trimmed text between the first '[' and the last ']' of definition. It
        /// returns "Unknown" when there are no brackets, when the brackets are empty, or when
        /// quantityType is null or empty; quantityType plays no other part.
        /// </summary>
        public static string ParseUnitType(string quantityType, string definition)
        {
            string unit = "Unknown";
            // The pattern is greedy: "T (Temperature) [K]" gives "K", but "a [m] b [s]" gives "m]
            // b [s".
            Match bracketMatch = Regex.Match(definition, "\\[(.*)\\]");
            if (bracketMatch.Success && !string.IsNullOrEmpty(quantityType))
            {
                string unitName = bracketMatch.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(unitName))
                {
                    unit = unitName;
                }
            }

            return unit;
        }

        /// <summary>
        /// Checks unit against the list UnitsManager returns for quantityType, ignoring case by
        /// upper-casing both sides with the invariant culture.
        /// </summary>
        public static bool IsUnitInQuantityType(string quantityType, string unit)
        {
            ReadOnlyCollection<string> units = UnitsManager.GetQuantityUnits(quantityType);

            #pragma warning disable CA1309 // ReplaceWithStringComparison
            // For Length, "foot" in any casing is accepted before the list is consulted, whether
            // or not the list holds it.
            if (quantityType == "Length")
            {
                if (unit.ToUpperInvariant() == "FOOT")
                {
                    return true;
                }
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison

            foreach (string unitName in units)
            {
                #pragma warning disable CA1309 // ReplaceWithStringComparison
                if (unitName.ToUpperInvariant() == unit.ToUpperInvariant())
                {
                    return true;
                }
                #pragma warning restore CA1309 // ReplaceWithStringComparison
            }

            return false;
        }

        /// <summary>
        /// Returns the answer from UnitsManager unchanged. ParseAXDTColumn calls it only after
        /// IsUnitInQuantityType has failed, to decide whether to record the unit as
        /// UnknownFileUnit.
        /// </summary>
        public static bool IsUnitValidForQuantityType(string quantityType, string unit)
        {
            if (UnitsManager.IsValidQuantityUnit(quantityType, unit))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the DataType, QuantityType and Unit of column from one definition text and returns
        /// the same column object. The quantity type comes from the parentheses and the unit from
        /// the brackets; both stay "Unknown" when the definition has no parentheses.
        /// </summary>
        public static ExternalLoadColumnData ParseAXDTColumn(ExternalLoadColumnData column, string definition, DataReference fileDataProperty)
        {
            string unit = "Unknown";
            string dataType = "Unknown";
            definition = definition.Trim();

            // Greedy like ParseUnitType: the capture runs from the first '(' to the last ')'.
            Match parenthesesMatch = Regex.Match(definition, "\\((.*)\\)");
            if (parenthesesMatch.Success)
            {
                dataType = parenthesesMatch.Groups[1].Value.Trim();
                #pragma warning disable CA1309 // ReplaceWithStringComparison
                // Coordinate names are matched ignoring case but stored with canonical spelling,
                // because AXDTUnitsHaveSameCoordinates compares them exactly.
                if (dataType.ToUpperInvariant() == "X Coordinate".ToUpperInvariant())
                {
                    dataType = "X Coordinate";
                    unit = ParseUnitType("Length", definition);
                    // Each coordinate column also sends its length unit to fileDataProperty
                    // through a command that finishes before parsing continues, so a definition
                    // without brackets sends "Unknown".
                    SetCoordinateLengthUnit.InvokeAndWait(CurrentContext.AsCommandContext, fileDataProperty, unit, "X Coordinate");
                }
                #pragma warning restore CA1309 // ReplaceWithStringComparison
                #pragma warning disable CA1309 // ReplaceWithStringComparison
                else if (dataType.ToUpperInvariant() == "Y Coordinate".ToUpperInvariant())
                {
                    dataType = "Y Coordinate";
                    unit = ParseUnitType("Length", definition);
                    SetCoordinateLengthUnit.InvokeAndWait(CurrentContext.AsCommandContext, fileDataProperty, unit, "Y Coordinate");
                }
                #pragma warning restore CA1309 // ReplaceWithStringComparison
                #pragma warning disable CA1309 // ReplaceWithStringComparison
                else if (dataType.ToUpperInvariant() == "Z Coordinate".ToUpperInvariant())
                {
                    dataType = "Z Coordinate";
                    unit = ParseUnitType("Length", definition);
                    SetCoordinateLengthUnit.InvokeAndWait(CurrentContext.AsCommandContext, fileDataProperty, unit, "Z Coordinate");
                }
                #pragma warning restore CA1309 // ReplaceWithStringComparison
                #pragma warning disable CA1309 // ReplaceWithStringComparison
                else if (dataType.ToUpperInvariant() == "Thickness".ToUpperInvariant())
                {
                    dataType = "Thickness";
                    unit = ParseUnitType("Length", definition);
                }
                #pragma warning restore CA1309 // ReplaceWithStringComparison
                #pragma warning disable CA1309 // ReplaceWithStringComparison
                else if (dataType.ToUpperInvariant() == "Displacement".ToUpperInvariant())
                {
                    // Displacement is taken as a length here, before MapAXDTQuantityType is
                    // reached, so in this method its unit is not checked against a units list.
                    dataType = "Displacement";
                    unit = ParseUnitType("Length", definition);
                }
                #pragma warning restore CA1309 // ReplaceWithStringComparison
                else
                {
                    // Any other name must be one that MapAXDTQuantityType knows; otherwise the
                    // column gets type "Unknown" and unit "Unknown".
                    dataType = MapAXDTQuantityType(dataType);
                    if (!string.IsNullOrEmpty(dataType))
                    {
                        unit = ParseUnitType(dataType, definition);
                        // For "P (Pressure) [psi]", unit is "psi". If psi is not in the Pressure
                        // list but UnitsManager accepts it for Pressure, it is also saved in
                        // UnknownFileUnit, while Unit keeps "psi".
                        if (unit != "Unknown" && !IsUnitInQuantityType(dataType, unit))
                        {
                            if (IsUnitValidForQuantityType(dataType, unit))
                            {
                                column.UnknownFileUnit = unit;
                            }
                        }
                    }
                    else
                    {
                        dataType = "Unknown";
                    }
                }
            }

            // DataType and QuantityType always receive the same value.
            column.DataType = dataType;
            column.QuantityType = dataType;
            column.Unit = unit;

            return column;
        }

        /// <summary>
        /// Returns true only for an AXDT file whose coordinate columns share one non-empty unit: X
        /// and Y for 2D, or X, Y and Z for 3D. Any other format or dimension setting gives false.
        /// </summary>
        public static bool AXDTUnitsHaveSameCoordinates(DataReference fileData)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            FormatType format = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, "FormatType");
            string xUnits = string.Empty;
            string yUnits =string.Empty;
            string zUnits = string.Empty;
            if (format == FormatType.Axdt)
            {
                foreach (DataReference item in DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, "ColumnsData"))
                {
                    // Types are compared exactly, relying on the canonical spelling that
                    // ParseAXDTColumn stores; if a type appears more than once, the unit of the
                    // last such column is used.
                    string type = DataModelHelper.GetProperty<string>(context, item, "DataType");
                    if (type == "X Coordinate")
                    {
                        xUnits = DataModelHelper.GetProperty<string>(context, item, "Unit");
                    }
                    else if (type == "Y Coordinate")
                    {
                        yUnits = DataModelHelper.GetProperty<string>(context, item, "Unit");
                    }
                    else if (type == "Z Coordinate")
                    {
                        zUnits = DataModelHelper.GetProperty<string>(context, item, "Unit");
                    }
                }

                DimensionsType dimensions = DataModelHelper.GetProperty<DimensionsType>(context, fileDataProperty, "Dimensions");
                {
                    bool coordinatesOK = false;
                    if (dimensions == DimensionsType.Dimension2D)
                    {
                        if (!string.IsNullOrEmpty(xUnits) && xUnits == yUnits)
                        {
                            coordinatesOK = true;
                        }
                    }
                    else if (dimensions == DimensionsType.Dimension3D)
                    {
                        
                        if (!string.IsNullOrEmpty(xUnits) && xUnits == yUnits && xUnits == zUnits)
                        {
                            coordinatesOK = true;
                        }

                    }

                    if (!coordinatesOK)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
          

        }

        /// <summary>
        /// Returns false for a non-AXDT file, or when any column still has an "Unknown" type or
        /// unit. An AXDT file with no column records is reported valid.
        /// </summary>
        public static bool IsAXDTValid(DataReference fileData)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            FormatType format = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, "FormatType");
            if (format == FormatType.Axdt)
            {
                List<DataReference> columnsData = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, "ColumnsData");

                foreach (DataReference item in columnsData)
                {
                    string quantityType = DataModelHelper.GetProperty<string>(context, item, "DataType");
                    string unit = DataModelHelper.GetProperty<string>(context, item, "Unit");

                    if (unit == "Unknown" || quantityType == "Unknown")
                    {
                        return false;
                    }
                }

                return true;
            }
 
            return false;
        }

        /// <summary>
        /// Turns a quantity name in any casing into one of 13 canonical spellings, for example
        /// "heat flux" into "Heat Flux". Any other name gives an empty string, which
        /// ParseAXDTColumn records as "Unknown".
        /// </summary>
        public static string MapAXDTQuantityType(string quantityType)
        {
            quantityType = quantityType.ToUpperInvariant();
            if (quantityType == "Temperature".ToUpperInvariant())
            {
                return "Temperature";
            }
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Pressure".ToUpperInvariant())
            {
                return "Pressure";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Heat Transfer Coefficient".ToUpperInvariant())
            {
                return "Heat Transfer Coefficient";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Displacement".ToUpperInvariant())
            {
                return "Displacement";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Thickness".ToUpperInvariant())
            {
                return "Thickness";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Heat Flux".ToUpperInvariant())
            {
                return "Heat Flux";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Heat Generation".ToUpperInvariant())
            {
                return "Heat Generation";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Heat Rate".ToUpperInvariant())
            {
                return "Heat Rate";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Force".ToUpperInvariant())
            {
                return "Force";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Velocity".ToUpperInvariant())
            {
                return "Velocity";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Stress".ToUpperInvariant())
            {
                return "Stress";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Strain".ToUpperInvariant())
            {
                return "Strain";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            #pragma warning disable CA1309 // ReplaceWithStringComparison
            else if (quantityType == "Body Force Density".ToUpperInvariant())
            {
                return "Body Force Density";
            }
            #pragma warning restore CA1309 // ReplaceWithStringComparison
            else
            {
                return string.Empty;
            }
        }

        public static bool IsAXDTFormatType(DataReference fileData)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            FormatType format = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, "FormatType");
            if (format == FormatType.Axdt)
            {
                return true;
            }

            return false;
        }

        public static void UpdateColumnDataForAXDT(IFullContext context, DataReference fileData)
        {
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            ExternalLoadFileDataProperty fileDataPropertyBinder = context.Project.Bind<ExternalLoadFileDataProperty>(fileDataProperty);
            fileDataPropertyBinder.CoordinateSystemType = CoordinateSystemType.Cartesian;
            fileDataPropertyBinder.DelimiterType = DelimiterType.Comma;
            fileDataPropertyBinder.DelimiterCharacter = ",";
            fileDataPropertyBinder.StartImportAtLine = 1;
            // A stored size of -1 means the offsets were never computed. Otherwise they are
            // recomputed only when the file size on disk differs from the stored one, and the
            // cached offsets are reused while the size is unchanged.
            if (fileDataPropertyBinder.AxdtFileSize == -1 || fileDataPropertyBinder.AxdtFileSize != AXDTFormatHelper.GetAXDTFileSize(context, fileData))
            {
                fileDataPropertyBinder.AxdtFileSize = AXDTFormatHelper.GetAXDTFileSize(context, fileData);
                // Each section is found by its own scan from the start of the file, and a section
                // that is not found is stored as -1.
                fileDataPropertyBinder.AxdtDataSection = AXDTFormatHelper.GetAXDTSectionStart(context, fileData, AXDTSection.Data);
                fileDataPropertyBinder.AxdtFaceDataSection = AXDTFormatHelper.GetAXDTSectionStart(context, fileData, AXDTSection.FaceData);
            }

            // This must run after the offsets are refreshed, because it seeks to AxdtDataSection;
            // with -1 it gets an empty row and therefore an empty column array.
            string[] columns = AXDTFormatHelper.GetAXDTColumnsArray(context, fileData, fileDataPropertyBinder.DelimiterCharacter, AXDTSection.Data, fileDataPropertyBinder.AxdtDataSection);
            ExternalDataHelper.UpdateColumnsData(context, fileDataProperty, "", columns);
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Scans one block byte by byte and advances currentOffset for every byte. A '[' starts a
        /// new token, and each byte is then appended until ']'. A closed token that starts with
        /// heading (ignoring case) sets sectionLocation and returns true; otherwise the method
        /// returns whether a token is still open, which the caller passes back in.
        /// </summary>
        private static bool ReadAXDTSection(byte[] buffer, int bytesRead, bool foundSection, string heading, ref int currentOffset, ref int sectionLocation, ref StringBuilder token)
        {
            int i = 0;
            for (i = 0; i < bytesRead; i++)
            {
                currentOffset++;
                // Each byte is cast straight to char, so header text is compared as single-byte
                // characters.
                if (buffer[i] == 0x5B) // [
                {
                    // A second '[' before a ']' throws away the text gathered so far.
                    token = new StringBuilder();
                    foundSection = true;
                }

                if (foundSection)
                {
                    token.Append((char)buffer[i]);
                }

                if (buffer[i] == 0x5D) // ]
                {
                    if (foundSection)
                    {
                        foundSection = false;
                        if (token.ToString().StartsWith(heading, StringComparison.OrdinalIgnoreCase))
                        {
                            // currentOffset already counts the ']'. So when heading is the whole
                            // bracketed token, say 6 characters with ']' at byte 105, this gives
                            // 106 - 6 = 100, the offset of its '['.
                            sectionLocation = currentOffset - heading.Length;
                            return true;
                        }
                    }
                }
            }

            return foundSection;
        }

        #endregion // Private Methods
    }
}
