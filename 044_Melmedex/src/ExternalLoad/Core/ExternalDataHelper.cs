/*
 * Keeps the column-data objects of external-load file entries in step with each file's format. It
 * also builds display titles, maps file extensions to file types, and checks units, scale
 * expressions and support files. Each column entry point works out either a column count (from a
 * delimited line, a user format string, or zero for CDB and binary files) or a parsed data row,
 * then hands it to an UpdateColumnsData overload. That overload rewrites the "ColumnsData" list
 * held by the entry's property object. Properties are read and written by string name through
 * DataModelHelper, so each key must match the data object's property name. Some methods use the
 * context passed in and others use CurrentContext.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core.Commands;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalLoad.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// Holds no state: every member is static and works only through the references and contexts
    /// passed in or through CurrentContext.
    /// </summary>
    internal class ExternalDataHelper
    {
        /// <summary>
        /// Reads the delimiter from the entry's property object and splits the configured start
        /// line of the file on it. The column list is then resized to that field count. For
        /// example, a start line "1,2,3" with delimiter "," gives 3 columns.
        /// </summary>
        public static void UpdateColumnsDataForDelimiter(IFullContext context, DataReference fileData)
        {
            DataReference fileDataProperty = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            string delimiter = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, fileDataProperty, "DelimiterCharacter");
            int columns = GetColumnsCount(context, fileData, delimiter);
            UpdateColumnsData(context, fileDataProperty, columns);
        }

        /// <summary>
        /// CDB entries get an empty column list: resizing to 0 removes every column from the list
        /// and deletes each removed object from its container.
        /// </summary>
        public static void UpdateColumnDataForCdb(IFullContext context, DataReference fileData)
        {
            DataReference fileDataProperty = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            UpdateColumnsData(context, fileDataProperty, 0);
        }

        /// <summary>
        /// Marks the Output object of every file entry under the setup container as Dirty. Entries
        /// whose Output is null are skipped.
        /// </summary>
        public static void SetAllFileDataDirtyFlag(IFullContext context, DataContainerReference container)
        {
            List<DataReference> filesData = GetFilesData(context, container);
            foreach (var fileData in filesData)
            {
                DataReference output = DataModelHelper.GetProperty<DataReference>(context, fileData, "Output");
                if (output != null)
                {
                    DataModelHelper.SetProperty<bool>(context, output, "Dirty", true);
                }
            }
        }

        /// <summary>
        /// Single-entry form of SetAllFileDataDirtyFlag. It expects the entry to have an Output
        /// object, since the null check is not made here.
        /// </summary>
        public static void SetFileDataDirtyFlag(IFullContext context, DataReference fileData)
        {
            DataReference output = DataModelHelper.GetProperty<DataReference>(context, fileData, "Output");
            DataModelHelper.SetProperty<bool>(context, output, "Dirty", true);
        }

        /// <summary>
        /// Refreshes column data for every file entry of a setup container, choosing the path by
        /// format type. Delimited entries reread the file's start line, and AXDT entries go to
        /// AXDTFormatHelper. Other formats keep their columns as they are. A null container or
        /// missing external-load data returns with no change, and entries with no property object
        /// are skipped.
        /// </summary>
        public static void UpdateColumnsData(IFullContext context, DataContainerReference setupContainer)
        {
            if (setupContainer == null)
                return;

            DataReference externalLoadFilesContainerData = CommonHelper.GetExternalLoadDataReference(context, setupContainer);
            if (externalLoadFilesContainerData == null)
                return;

            List<DataReference> filesData = DataModelHelper.GetProperty<List<DataReference>>(context, externalLoadFilesContainerData, "FilesData");
            foreach (DataReference fileData in filesData)
            {
                DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
                if (fileDataProperty == null)
                    continue;

                FormatType format_type = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, "FormatType");
                if (format_type == FormatType.Delimited)
                    UpdateColumnsDataForDelimiter(context, fileData);
                else if (format_type == FormatType.Axdt)
                    AXDTFormatHelper.UpdateColumnDataForAXDT(context, fileData);
            }
        }

        /// <summary>
        /// Cleans each non-null column object through ICleanable while leaving the list itself, and
        /// so its count, unchanged.
        /// </summary>
        public static void CleanColumnsData(IQueryContext context, DataReference fileDataProperty)
        {
            List<DataReference> columnsDataList = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, "ColumnsData");
            foreach (var columnDataReference in columnsDataList)
            {
                if (columnDataReference != null)
                {
                    ICleanable columnsData = context.Project.Bind<ICleanable>(columnDataReference);
                    columnsData.Clean();
                }
            }
        }

        /// <summary>
        /// Resizes the entry's "ColumnsData" list to the requested count. When growing, every
        /// existing column is first reinitialised with an empty section, and new empty columns are
        /// appended. When shrinking, columns are removed from the tail and deleted from the
        /// container, and the remaining ones keep their data. Equal counts change nothing and skip
        /// the write-back.
        /// </summary>
        public static void UpdateColumnsData(IFullContext context, DataReference fileDataProperty, int columns)
        {
            List<DataReference> columnsDataList = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, "ColumnsData");
            // The old count is taken from the list before any change, and it decides both the
            // branch and how many objects are added or removed.
            int oldColumns = columnsDataList.Count;

            // A null result, or an object that is not a DataObjectContainer, ends the method
            // before the list or any object is touched.
            DataObjectContainer doContainer = context.Project.GetContainerObject(fileDataProperty.Container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            if (doContainer == null)
                return;

            // With equal counts the existing columns and their settings stay as they are, so
            // re-running a column update on an unchanged file keeps the user's column setup.
            if (columns != oldColumns)
            {
                if (columns > oldColumns)
                {
                    //Dimension of data has modified, data not valid now.
                    foreach (var dRef in columnsDataList)
                    {
                        ExternalLoadColumnData colData = context.Project.Bind<ExternalLoadColumnData>(dRef);
                        // Once the column count changes, earlier per-column settings no longer
                        // line up with the fields, so each existing column is reset. For example,
                        // going from 2 to 4 columns resets the 2 old ones and appends 2 fresh
                        // ones.
                        colData.Init(String.Empty);
                    }

                    int number = columns - oldColumns;
                    for (int i = 0; i < number; i++)
                    {
                        // The write lock is taken once for each new column and covers creating the
                        // object in the container and appending its reference.
                        using (context.ContainerWriteLock(fileDataProperty.Container))
                        {
                            ExternalLoadColumnData cData = new ExternalLoadColumnData("ExternalLoadColumnData", doContainer);
                            cData.Init(String.Empty);
                            columnsDataList.Add(cData.GetDataReference());
                        }
                    }
                }
                else
                {
                    int number = oldColumns - columns;
                    for (int i = 0; i < number; i++)
                    {
                        using (context.ContainerWriteLock(fileDataProperty.Container))
                        {
                            // The index stays at the target count on every pass, because after
                            // RemoveAt the next tail element shifts into that slot. For example,
                            // going from 5 to 3 columns removes index 3 twice, which drops the old
                            // fourth and fifth columns.
                            DataReference cData = columnsDataList[columns];
                            ExternalLoadColumnData extColData = context.Project.Bind<ExternalLoadColumnData>(cData);
                            columnsDataList.RemoveAt(columns);

                            // The object is bound before its reference is removed, so it can still
                            // be deleted from the container afterwards. This leaves no list entry
                            // pointing at a deleted object.
                            doContainer.DeleteDataObject(extColData);
                        }
                    }
                }
                // Changes to the local list are stored on the property object only by this write,
                // which runs just when the count changed.
                DataModelHelper.SetProperty(context, fileDataProperty, "ColumnsData", columnsDataList);
            }
        }

        /// <summary>
        /// Chooses a file-type reference by file extension and falls back to the generic
        /// "ExternalLoadFileType" for unknown extensions. A null path gives a null extension and so
        /// a null result. A path with no extension gives an empty string, which takes the fallback.
        /// </summary>
        public static DataReference GetInputFileTypeReference(IQueryContext context, string filePath)
        {
            var extension = Path.GetExtension(filePath);
            if (extension == null)
                return null;
            extension = extension.ToLowerInvariant();

            DataReference fileType;

            // The extension is lowercased, so ".CSV" and ".csv" map to the same type. The
            // lowercasing uses the invariant culture.
            if (extension.ToLower(CultureInfo.CurrentCulture) == ".txt")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "TextFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".csv")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "CSVFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".cdb")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "CDBFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".uns")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "ICEMCFDMeshFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".msh")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "FluentMeshFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".cas")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "FluentCaseFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".bdf")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "NastranBulkDataFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".dat")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "NastranDataFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".nas")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "NastranFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".op2")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "NastranResultsFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".inp")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "AbaqusInputFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".odb")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "AbaqusOutputFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".fil")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "AbaqusResultsFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".axdt")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "AXDTFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".info")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "InfoFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".bool")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "BOOLFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".cond")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "CONDFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".brd")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "BRDFileType");
            else if (extension.ToLower(CultureInfo.CurrentCulture) == ".k")
                fileType = GetFileTypeQuery.InvokeAndWait(context, "LSDYNAInputFileType");
            else
                fileType = GetFileTypeQuery.InvokeAndWait(context, "ExternalLoadFileType");
            // Each branch makes one GetFileTypeQuery call, so only the matching type is queried.
            // For example, "loads.CSV" becomes ".csv" and yields "CSVFileType".
            return fileType;
        }

        /// <summary>
        /// Builds a fresh column list from one parsed row, with one column object per field. Each
        /// object is initialised with the section name and then parsed from its field by
        /// AXDTFormatHelper.ParseAXDTColumn. The method does not read the previous "ColumnsData"
        /// list; the stored list is replaced by what ColumnsDataHelper.AddColumnData assembles.
        /// </summary>
        public static void UpdateColumnsData(IFullContext context, DataReference fileDataProperty, String section, String[] dataRow)
        {
            List<DataReference> oldColumnsData = new List<DataReference>();
            // The field count of the row sets the column count, so a row of 6 fields yields 6 new
            // column objects.
            int columns = dataRow.Length;

            DataObjectContainer doContainer = context.Project.GetContainerObject(fileDataProperty.Container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            if (doContainer == null)
                return;

            List<DataReference> newColumnsData = new List<DataReference>();
            for (int i = 0; i < columns; ++i)
            {
                ExternalLoadColumnData columnData;
                // The lock covers only the creation of the object inside the container; Init and
                // parsing run after it is released.
                using (context.ContainerWriteLock(fileDataProperty.Container))
                {
                    columnData = new ExternalLoadColumnData("ExternalLoadColumnData", doContainer);
                }

                columnData.Init(section);

                // ParseAXDTColumn returns the column object, and the returned object is the one
                // whose reference is kept.
                columnData = AXDTFormatHelper.ParseAXDTColumn(columnData, dataRow[i], fileDataProperty);
                newColumnsData.Add(columnData.GetDataReference());
            }

            // The destination list starts empty, so its final content is whatever AddColumnData
            // puts into it from the new columns for this section.
            ColumnsDataHelper.AddColumnData(oldColumnsData, newColumnsData, section);
            DataModelHelper.SetProperty(context, fileDataProperty, "ColumnsData", oldColumnsData);

            //Set column data type keeping the same unit
            foreach (DataReference columnsRef in oldColumnsData)
            {
                // Each column's data type is read, reset to "Not Used", and then applied again
                // through SetColumnDataType, so the command runs as a real change. The unit is
                // captured before the command and written back after it. This replaces whatever
                // unit the command leaves with the one the column already had. The command runs
                // with CurrentContext's command context, not the context passed in.
                string dataType = DataModelHelper.GetProperty<string>(context, columnsRef, "DataType");
                DataModelHelper.SetProperty<string>(context, columnsRef, "DataType", "Not Used");
                string unit = DataModelHelper.GetProperty<string>(context, columnsRef, "Unit");
                SetColumnDataType.InvokeAndWait(CurrentContext.AsCommandContext, fileDataProperty, columnsRef, dataType);
                DataModelHelper.SetProperty<string>(context, columnsRef, "Unit", unit);
            }
        }

        /// <summary>
        /// Parses the user-defined format string into DataFormat entries and resizes the columns to
        /// the count they describe. A null or empty format string skips parsing, which leaves the
        /// list empty and so clears the columns. An unrecognised string throws
        /// UserReadableFailureException before any column is changed.
        /// </summary>
        public static void UpdateColumnsData(IFullContext context, DataReference fileDataProperty)
        {
            string formatString = DataModelHelper.GetProperty<string>(context, fileDataProperty, "FormatString");

            List<DataFormat> dataFormats = new List<DataFormat>();
            if (!String.IsNullOrEmpty(formatString) && !DataFormat.IsValidFormatString(formatString, ref dataFormats))
            {
                //user enter a invalid format which DataFormat can't recognize
                throw new UserReadableFailureException(Message.Format("Invalid Format"));
            }

            int columns = GetColumnsCount(dataFormats);
            UpdateColumnsData(context, fileDataProperty, columns);
        }

        /// <summary>
        /// Binary files carry no column data, so the column list is cleared through the resize to
        /// 0.
        /// </summary>
        public static void UpdateColumnsDataForBinaryFile(IFullContext context, DataReference fileDataProperty)
        {
            UpdateColumnsData(context, fileDataProperty, 0);
        }

        /// <summary>
        /// Adds up the Count of every format whose DataType is not 'x'; 'x' entries add no columns.
        /// For example, counts 3 and 1 on two other types plus an 'x' entry with count 2 give 4. An
        /// empty list gives 0.
        /// </summary>
        public static int GetColumnsCount(List<DataFormat> dataFormats)
        {
            int columns = 0;
            foreach (var dataFormat in dataFormats)
            {
                if (dataFormat.DataType != 'x')
                {
                    columns += dataFormat.Count;
                }
            }

            return columns;
        }

        /// <summary>
        /// Returns the number of delimiter-separated fields on the configured start line, which is
        /// numbered from 1. It returns 0 when there is no property object, the start line is below
        /// 1, the delimiter is empty, or the file has fewer lines than the start line.
        /// </summary>
        public static int GetColumnsCount(IQueryContext context, DataReference fileData, string delimiter)
        {
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            if (fileDataProperty == null)
                return 0;

            int line = DataModelHelper.GetProperty<int>(context, fileDataProperty, "StartImportAtLine");
            if (1 > line || delimiter.Length == 0)
                return 0;

            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context, fileData, "File");
            string filepath = DataModelHelper.GetProperty<string>(context, fileRef, "Location");

            try
            {
                // FileShare.ReadWrite lets the file be read while another process holds it open
                // for writing.
                using (FileStream file = new System.IO.FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader stream = new StreamReader(file))
                    {
                        int count = 1;

                        string lineString = stream.ReadLine();
                        while ((count != line) && (lineString != null))
                        {
                            lineString = stream.ReadLine();
                            count++;
                        }

                        // A file shorter than the start line runs out of lines, and that is
                        // reported as zero columns rather than an error.
                        if (lineString == null)
                            return 0;

                        // A delimiter stored as the two characters backslash and t is turned into
                        // a real tab before splitting.
                        if (delimiter == "\\t")
                        {
                            delimiter = "\t";
                        }

                        // Only the first character of the delimiter is used, so ";;" splits on
                        // ";".
                        char[] delimiterValue = { delimiter[0] };
                        // Split keeps empty fields, so "a,,b" and "a,b," both count 3 fields, and
                        // an empty start line counts 1.
                        string[] columns = lineString.Split(delimiterValue);

                        return columns.Length;
                    }
                }
            }
            catch (Exception)
            {
                // Open and read errors are rethrown unchanged to the caller.
                throw;
            }
        }



        /// <summary>
        /// Builds the title text for a file entry from its location and format settings. The result
        /// is empty when the entry has no File reference or its format type matches none of the
        /// listed branches. The outer string.Format with "{0}" only passes through the text
        /// produced by Message.Format.
        /// </summary>
        public static String GetTitle(DataReference fileData, DataReference fileDataProperty)
        {
            string title = String.Empty;
            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, fileData, "File");
            if (fileRef == null)
                return title;

            string fileLocation = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileRef, "Location");
            FormatType formatType = DataModelHelper.GetProperty<FormatType>(CurrentContext.AsQueryContext, fileDataProperty, "FormatType");
            if (formatType == FormatType.UserDefined)
            {
                string customFormatString = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileDataProperty, "FormatString");
                if (String.IsNullOrEmpty(customFormatString))
                {
                    // An empty user format string is shown with the localised word "Empty" in
                    // place of the format.
                    title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : Format - {1}", fileLocation, Message.Format("Empty")));
                }
                else
                {
                    title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : Format - {1}", fileLocation, customFormatString));
                }
            }

            else if (formatType == FormatType.Delimited)
            {
                DelimiterType delimiterType = DataModelHelper.GetProperty<DelimiterType>(CurrentContext.AsQueryContext, fileDataProperty, "DelimiterType");
                string delimiter;
                // For the Tab delimiter type the localised word "Tab" is shown instead of the
                // stored character. Other types show the stored DelimiterCharacter in quotes, or
                // "Empty" when it is null or empty.
                if (delimiterType == DelimiterType.Tab)
                {
                    delimiter = Message.Format("Tab");
                }
                else
                {
                    delimiter = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileDataProperty, "DelimiterCharacter");
                }

                if (String.IsNullOrEmpty(delimiter))
                {
                    title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : Delimiter - {1}",
                                                                        fileLocation,
                                                                        (Message.Format("Empty"))
                                                                        ));
                }
                else
                {
                    title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : Delimiter - '{1}'",
                                                                        fileLocation,
                                                                        delimiter
                                                                        ));
                }
            }
            else if (formatType == FormatType.Cdb)
            {
                // CDB, TGZ, BRD, MCM, SIP and ANF titles name the format and state that there is
                // no column data, with no further detail.
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'CDB' - No Columns Data",
                                                                        fileLocation
                                                                        ));
            }
            else if (formatType == FormatType.Tgz)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'TGZ' - No Columns Data",
                                                                        fileLocation
                                                                        ));
            }
            else if (formatType == FormatType.Brd)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'BRD' - No Columns Data",
                                                                        fileLocation
                                                                        ));
            }
            else if (formatType == FormatType.Mcm)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'MCM' - No Columns Data",
                                                                        fileLocation
                                                                        ));
            }
            else if (formatType == FormatType.Sip)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'SIP' - No Columns Data",
                                                                        fileLocation
                                                                        ));
            }
            else if (formatType == FormatType.Anf)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'ANF' - No Columns Data",
                                                                        fileLocation
                                                                        ));
            }
            else if (formatType == FormatType.Axdt)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'AXDT'",
                                                                        fileLocation
                                                                        ));
                // AXDT, BOOL and COND titles pass through AXDTFormatHelper.AppendSectionName, so
                // they carry the section name as well.
                title = AXDTFormatHelper.AppendSectionName(title, fileDataProperty);
            }
            else if (formatType == FormatType.Bool)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'BOOL' - No Columns Data",
                                                                        fileLocation
                                                                        ));
                title = AXDTFormatHelper.AppendSectionName(title, fileDataProperty);
            }
            else if (formatType == FormatType.Cond)
            {
                title = string.Format(CultureInfo.CurrentCulture, "{0}", Message.Format("File - {0} : FormatType - 'COND' - No Columns Data",
                                                                        fileLocation
                                                                        ));
                title = AXDTFormatHelper.AppendSectionName(title, fileDataProperty);
            }

            return title;
        }

        /// <summary>
        /// Maps a column data-type name to the quantity-type name used for unit checks. Unknown
        /// names give an empty string. "Displacement" and "Thickness" both map to "Length", "Body
        /// Force Density" maps to "Specific Weight", and "Y Coordinate" maps to "Angle".
        /// </summary>
        public static string GetQuantityType(String dataType)
        {
            string quantityType = string.Empty;
            switch (dataType)
            {
                case "Y Coordinate":
                    quantityType = "Angle";
                    break;
                case "Temperature":
                    quantityType = "Temperature";
                    break;
                case "Pressure":
                    quantityType = "Pressure";
                    break;
                case "Heat Transfer Coefficient":
                    quantityType = "Heat Transfer Coefficient";
                    break;
                case "Displacement":
                case "Thickness":
                    quantityType = "Length";
                    break;
                case "Heat Flux":
                    quantityType = "Heat Flux";
                    break;
                case "Heat Generation":
                    quantityType = "Heat Generation";
                    break;
                case "Heat Rate":
                    quantityType = "Heat Rate";
                    break;
                case "Force":
                    quantityType = "Force";
                    break;
                case "Velocity":
                    quantityType = "Velocity";
                    break;
                case "Stress":
                    quantityType = "Stress";
                    break;
                case "Strain":
                    quantityType = "Strain";
                    break;
                case "Body Force Density":
                    quantityType = "Specific Weight";
                    break;
            }

            return quantityType;
        }

        /// <summary>
        /// Refreshes the tooltip and validity flag of the X, Y and Z scale expressions in that
        /// order. Each call reads Dimensions on its own.
        /// </summary>
        public static void UpdateScalXyzExpressionsStatus(DataReference externalLoadFileDataProperty)
        {
            UpdateScaleXExpressionStatus(externalLoadFileDataProperty);
            UpdateScaleYExpressionStatus(externalLoadFileDataProperty);
            UpdateScaleZExpressionStatus(externalLoadFileDataProperty);
        }

        /// <summary>
        /// Evaluates the ScaleX expression against the entry's Dimensions and writes the outcome
        /// through SetEntityPropertyCommand. A valid expression shows itself as the tooltip, and an
        /// invalid one shows the evaluator's error message with ScaleXValid set to false.
        /// </summary>
        public static void UpdateScaleXExpressionStatus(DataReference externalLoadFileDataProperty)
        {
            IProtectedContext context = CurrentContext.AsCommandContext;
            string expressionX = DataModelHelper.GetProperty<string>(context, externalLoadFileDataProperty, "ScaleX");
            DimensionsType dimensionType = DataModelHelper.GetProperty<DimensionsType>(context, externalLoadFileDataProperty, "Dimensions");
            ExpressionResults result = EvaluateExpression(expressionX, dimensionType);
            SetEntityPropertyCommand.InvokeAndWait(context, externalLoadFileDataProperty, "ScaleXToolTip", result.ToolTipMessage);
            SetEntityPropertyCommand.InvokeAndWait(context, externalLoadFileDataProperty, "ScaleXValid", result.ValidExpression);
        }

        /// <summary>
        /// Same steps as the X form, applied to ScaleY and its tooltip and validity properties.
        /// </summary>
        public static void UpdateScaleYExpressionStatus(DataReference externalLoadFileDataProperty)
        {
            IProtectedContext context = CurrentContext.AsCommandContext;
            string expressionY = DataModelHelper.GetProperty<string>(context, externalLoadFileDataProperty, "ScaleY");
            DimensionsType dimensionType = DataModelHelper.GetProperty<DimensionsType>(context, externalLoadFileDataProperty, "Dimensions");
            ExpressionResults result = EvaluateExpression(expressionY, dimensionType);
            SetEntityPropertyCommand.InvokeAndWait(context, externalLoadFileDataProperty, "ScaleYToolTip", result.ToolTipMessage);
            SetEntityPropertyCommand.InvokeAndWait(context, externalLoadFileDataProperty, "ScaleYValid", result.ValidExpression);
        }

        /// <summary>
        /// Same steps as the X form, applied to ScaleZ and its tooltip and validity properties.
        /// </summary>
        public static void UpdateScaleZExpressionStatus(DataReference externalLoadFileDataProperty)
        {
            IProtectedContext context = CurrentContext.AsCommandContext;
            string expressionZ = DataModelHelper.GetProperty<string>(context, externalLoadFileDataProperty, "ScaleZ");
            DimensionsType dimensionType = DataModelHelper.GetProperty<DimensionsType>(context, externalLoadFileDataProperty, "Dimensions");
            ExpressionResults result = EvaluateExpression(expressionZ, dimensionType);
            SetEntityPropertyCommand.InvokeAndWait(context, externalLoadFileDataProperty, "ScaleZToolTip", result.ToolTipMessage);
            SetEntityPropertyCommand.InvokeAndWait(context, externalLoadFileDataProperty, "ScaleZValid", result.ValidExpression);
        }

        /// <summary>
        /// True only when the entry's format type is Cdb.
        /// </summary>
        public static bool IsCdbFormatType(DataReference fileData)
        {
            IQueryContext context = CurrentContext.AsQueryContext;

            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            FormatType formatType = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, "FormatType");
            if (formatType == FormatType.Cdb)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the entry's format type is in OutputFormatTypeLists.TraceFileDataTypes.
        /// </summary>
        public static bool IsTraceFileFormatType(DataReference fileData)
        {
            IQueryContext context = CurrentContext.AsQueryContext;

            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            FormatType formatType = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, "FormatType");
            if (OutputFormatTypeLists.TraceFileDataTypes.Contains(formatType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the entry has at least one supporting file.
        /// </summary>
        public static bool HasSupportFile(DataReference fileData)
        {
            DataReference fileDataProperty = CommonHelper.GetFileDataProperty(fileData);
            if (CommonHelper.GetSupportingFiles(fileDataProperty).Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when any supporting file's location ends in ".info". The comparison is ordinal and
        /// case-sensitive, so ".INFO" does not match, unlike the lowercased extension check in
        /// GetInputFileTypeReference.
        /// </summary>
        public static bool HasValidInfoSupportFile(DataReference fileData)
        {
            DataReference fileDataProperty = CommonHelper.GetFileDataProperty(fileData);
            List<DataReference> supportingFiles = CommonHelper.GetSupportingFiles(fileDataProperty);
            foreach (var supportFile in supportingFiles)
            {
                ExternalLoadSupportingFileData suppData = DataModelHelper.TryBind<ExternalLoadSupportingFileData>(CurrentContext.AsQueryContext, supportFile);
                // .info file is used as the input
                string location = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, suppData.File, "Location");
                if (!String.IsNullOrEmpty(location) && Path.GetExtension(location).Equals(".info", StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the main file first and then each supporting file, returning at the first one
        /// flagged as a repository file. Each lookup casts the "IsRepositoryFile" entry of the
        /// returned dictionary to bool, so that key must be present with a bool value.
        /// </summary>
        public static bool IsFileDataFromRepository(DataReference fileData)
        {
            DataReference fileDataRef = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, fileData, "File");
            System.Collections.Generic.Dictionary<string, object> properties = GetFileEntityPropertiesQuery.InvokeAndWait(CurrentContext.AsQueryContext, fileDataRef);
            if ((bool)properties["IsRepositoryFile"])
            {
                return true;
            }

            DataReference fileDataProperty = CommonHelper.GetFileDataProperty(fileData);
            var supportingFiles = CommonHelper.GetSupportingFiles(fileDataProperty);
            foreach (var support_file in supportingFiles)
            {
                fileDataRef = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, support_file, "File");
                properties = GetFileEntityPropertiesQuery.InvokeAndWait(CurrentContext.AsQueryContext, fileDataRef);

                if ((bool)properties["IsRepositoryFile"])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The format must be in both the trace-file list and the trace-file-with-support-files
        /// list, and it is read once for each check.
        /// </summary>
        public static bool IsTraceFileFormatWithSupportFile(DataReference fileData)
        {
            if (IsTraceFileFormatType(fileData))
            {
                FormatType formatType = GetFormatType(fileData);
                if (OutputFormatTypeLists.TraceFileWithSupportFilesDataTypes.Contains(formatType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null, not an empty list, when the container is null or has no external-load
        /// data, so callers that loop over the result need to handle null.
        /// </summary>
        public static List<DataReference> GetFilesData(IFullContext context, DataContainerReference container)
        {
            if (container == null)
                return null;

            DataReference externalLoadFilesContainerData = CommonHelper.GetExternalLoadDataReference(context, container);
            if (externalLoadFilesContainerData == null)
                return null;

            List<DataReference> filesData = DataModelHelper.GetProperty<List<DataReference>>(context, externalLoadFilesContainerData, "FilesData");
            return filesData;
        }

        /// <summary>
        /// Reads the entry's "Master" flag through the shared query context.
        /// </summary>
        public static bool IsMaster(DataReference fileDataRef)
        {
            return DataModelHelper.GetProperty<bool>(GetContext(), fileDataRef, "Master");
        }

        /// <summary>
        /// Reads the format type through CommonHelper's property lookup, not through the
        /// "FileDataProperty" read used elsewhere.
        /// </summary>
        public static FormatType GetFormatType(DataReference fileData)
        {
            DataReference fileDataProperty = CommonHelper.GetFileDataProperty(fileData);
            return DataModelHelper.GetProperty<FormatType>(GetContext(), fileDataProperty, "FormatType");
        }

        /// <summary>
        /// Returns the current query context that the short helpers above use.
        /// </summary>
        public static IQueryContext GetContext()
        {
            return CurrentContext.AsQueryContext;
        }

        /// <summary>
        /// Starts from a valid result whose tooltip is the expression itself. Only an evaluator
        /// message longer than one character marks it invalid and replaces the tooltip, so an empty
        /// or one-character message counts as success.
        /// </summary>
        public static ExpressionResults EvaluateExpression(string expression, DimensionsType dimensionsType)
        {
            ExpressionResults result = new ExpressionResults();
            result.ValidExpression = true;
            result.ToolTipMessage = expression;

            var errorMsg = ExpressionEvaluationHelper.EvaluateExpression(expression, dimensionsType);
            if (errorMsg.Length > 1)
            {
                result.ValidExpression = false;
                result.ToolTipMessage = errorMsg;
            }
            return result;
        }
        /// <summary>
        /// Picks the first name "File1", "File2" and so on that no main or supporting file already
        /// uses as its FileIdentifier. Main files and supporting files are both counted in sum,
        /// duplicates included. For example, identifiers File1 and File3 give sum 2, and the method
        /// returns File2; identifiers File1 and File2 return File3. A null supporting-file list is
        /// skipped.
        /// </summary>
        public static string GetFileIdentifier(IQueryContext context, IEnumerable<DataReference> filesData)
        {
            HashSet<string> identifiersSet = new HashSet<string>();
            int sum = 0;
            string identifier = null;
            foreach (var fileDataRef in filesData)
            {
                //Get Main File Identifier
                DataReference fileDataProperty = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, fileDataRef, "FileDataProperty");
                identifier = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, fileDataProperty, "FileIdentifier");
                identifiersSet.Add(identifier);
                sum++;

                List<DataReference> supportingFiles = CommonHelper.GetSupportingFiles(fileDataProperty);
                if (supportingFiles != null)
                {
                    foreach (var supportFile in supportingFiles)
                    {
                        //Get SupportFile identifier
                        identifier = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, supportFile, "FileIdentifier");
                        identifiersSet.Add(identifier);
                        sum++;
                    }
                } 
            }
            // There are at most sum distinct identifiers, so among File1 to File{sum+1} at least
            // one is free. The loop tries the first sum names, and the final return supplies
            // File{sum+1} when all of those are taken.
            for (int i = 1; i <= sum; i++)
            {
                string result = Message.Format("File{0}", i);
                if (!identifiersSet.Contains(result))
                    return result;
            }

            return Message.Format("File{0}", (sum + 1));
        }

        /// <summary>
        /// Delegates the check of whether a unit belongs to a quantity type to AXDTFormatHelper.
        /// </summary>
        public static bool IsUnitValid(string quantityType, string unit)
        {
            return AXDTFormatHelper.IsUnitInQuantityType(quantityType, unit);
        }

        /// <summary>
        /// Checks the entry's seven unit properties in order and returns false at the first one
        /// that is empty or not valid for its quantity type. The length unit and the three origin
        /// units must be Length units, and the three theta units must be Angle units.
        /// </summary>
        public static bool EnsureUnitsAreWB2Valid(DataReference fileData)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            string unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "LengthUnit");
            if (String.IsNullOrEmpty(unit) || !IsUnitValid("Length", unit))
            {
                return false;
            }
            unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "OriginXUnit");
            if (String.IsNullOrEmpty(unit) || !IsUnitValid("Length", unit))
            {
                return false;
            }
            unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "OriginYUnit");
            if (String.IsNullOrEmpty(unit) || !IsUnitValid("Length", unit))
            {
                return false;
            }
            unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "OriginZUnit");
            if (String.IsNullOrEmpty(unit) || !IsUnitValid("Length", unit))
            {
                return false;
            }
            unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "ThetaXYUnit");
            if (String.IsNullOrEmpty(unit) || !IsUnitValid("Angle", unit))
            {
                return false;
            }
            unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "ThetaYZUnit");
            if (String.IsNullOrEmpty(unit) || !IsUnitValid("Angle", unit))
            {
                return false;
            }
            unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "ThetaZXUnit");
            if (String.IsNullOrEmpty(unit) || !IsUnitValid("Angle", unit))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the external-load data of the setup container and passes it, with the files, to
        /// CommonHelper to refresh the setup object's icon.
        /// </summary>
        internal static void UpdateSetupDataObjectIcon(IFullContext context, DataContainerReference setupContainer, DataReference[] files)
        {
            DataReference externalLoadFilesContainerData = CommonHelper.GetExternalLoadDataReference(context, setupContainer);
            CommonHelper.UpdateSetupDataObjectIcon(context, setupContainer, externalLoadFilesContainerData, files);
        }

        /// <summary>
        /// Reads the "MaterialFieldData" flag from the entry's property object through the current
        /// query context.
        /// </summary>
        internal static bool IsMaterialFieldData(DataReference externalLoadFileDataProperty)
        {
            return DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, externalLoadFileDataProperty, "MaterialFieldData");
        }
    }
}
