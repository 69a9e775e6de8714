/*
 * Fixed lists of format types, grouped by kind of external data: standard file data, material
 * field data, trace files, and the trace formats that come with supporting files.
 */
namespace Melmedex.ExternalLoad.Common.DataModel
{
    using System.Collections.Generic;
    using Melmedex.ExternalLoad.Core.DataModel;

    /// <summary>
    /// OutputFormatTypeLists
    /// These are the different type lists for input and ouput of data. 
    /// </summary>
    internal class OutputFormatTypeLists
    {
        public static List<FormatType> StandardExternalFileDataTypes = new List<FormatType>() {
            FormatType.Cdb,
            FormatType.Axdt, FormatType.Delimited,
            FormatType.UserDefined
        };

        /// <summary>
        /// A subset of the standard list, without Cdb and Axdt.
        /// </summary>
        public static List<FormatType> MaterialFieldDataTypes = new List<FormatType>() {
            FormatType.Delimited,
            FormatType.UserDefined
        };

        /// <summary>
        /// Seven trace formats, none shared with the standard or material field lists.
        /// </summary>
        public static List<FormatType> TraceFileDataTypes = new List<FormatType>() {
            FormatType.Anf,
            FormatType.Brd,
            FormatType.Mcm,
            FormatType.Sip,
            FormatType.Tgz,
            FormatType.Bool,
            FormatType.Cond
        };

        /// <summary>
        /// Both entries also appear in TraceFileDataTypes, so this list is a subset of it.
        /// </summary>
        public static List<FormatType> TraceFileWithSupportFilesDataTypes = new List<FormatType>() {
            FormatType.Bool,
            FormatType.Cond
        };
    }
}
