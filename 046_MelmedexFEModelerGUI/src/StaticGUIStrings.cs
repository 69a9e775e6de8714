/*
 * Holds the file-dialog filter strings and extension lists that
 * ShowOpenFileDialogForInputFileSelection uses to validate a chosen file, plus the Data view name.
 * Each filter string is a run of "label|pattern" pairs starting with the localized prompt, and
 * each extension array has one entry per pair in the same order.
 */
namespace Melmedex.FEModeler.GUI
{
    using System;

    class StaticGUIStrings
    {
        public StaticGUIStrings()
        {
        }

        /// <summary>
        /// Keeps the nine standard formats in the same positions and appends five more, so a filter
        /// position names the same format in both lists.
        /// </summary>
        internal static string BetaSelectionFilterInputFiles = Melmedex.Core.Locale.Message.Format("Please select your Mesh Format") +
             "|*." +
            "|ABAQUS Input (*.inp)|*.inp" +
            "|CFX Input (*.def;*.res)|*.def;*.res" +
            "|Mesh Input (*.cmdb;*.meshdat)|*.cmdb;*.meshdat" +
            "|Fluent Input (*.msh;*.cas)|*.msh;*.cas" +
            "|ICEM Input (*.uns)|*.uns" +
            "|Mechanical APDL Input (*.cdb)|*.cdb" +
            "|NASTRAN Bulk Data (*.bdf;*.dat;*.nas)|*.bdf;*.dat;*.nas" +
            "|Mechanical Input (*.dsdb;*.mechdat)|*.dsdb;*.mechdat" +
            "|STL Input (*.stl)|*.stl" +
            "|ACMO Input (*.acmo;*.dat)|*acmo;*.dat" +
            "|Mechanical APDL Results (*.rst;*.rth)|*.rst;*.rth" +
            "|ABAQUS Results (*.odb;*.fil)|*.odb;*.fil" +
            "|NASTRAN Results (*.op2)|*.op2" +
            "|SAMCEF Results (*.des;*.fac)|*.des;*.fac"
            ;

        /// <summary>
        /// Entries are dotless suffixes separated by semicolons; entry k must describe filter pair
        /// k, and the dialog code casts k minus one to ModelType, so reordering changes which
        /// format is reported.
        /// </summary>
        internal static string[] BetaSelectionFilterExtensions = new string[]
        {
            "zeuhzefhkcvgx8573", // whatever as long as it's not an extension
            "inp",
            "def;res",
            "cmdb;meshdat",
            "msh;cas",
            "uns",
            "cdb",
            "bdf;dat;nas",
            "dsdb;mechdat",
            "stl",
            "acmo;dat",
            "rst;rth",
            "odb;fil",
            "op2",
            "des;fac"
        };

        internal static string SelectionFilterInputFiles = Melmedex.Core.Locale.Message.Format("Please select your Mesh Format") +
             "|*." +
            "|ABAQUS Input (*.inp)|*.inp" +
            "|CFX Input (*.def;*.res)|*.def;*.res" +
            "|Mesh Input (*.cmdb;*.meshdat)|*.cmdb;*.meshdat" +
            "|Fluent Input (*.msh;*.cas)|*.msh;*.cas" +
            "|ICEM Input (*.uns)|*.uns" +
            "|Mechanical APDL Input (*.cdb)|*.cdb" +
            "|NASTRAN Bulk Data (*.bdf;*.dat;*.nas)|*.bdf;*.dat;*.nas" +
            "|Mechanical Input (*.dsdb;*.mechdat)|*.dsdb;*.mechdat" +
            "|STL Input (*.stl)|*.stl"
            ;

        internal static string[] SelectionFilterExtensions = new string[]
        {
            "zeuhzefhkcvgx8573", // whatever as long as it's not an extension
            "inp",
            "def;res",
            "cmdb;meshdat",
            "msh;cas",
            "uns",
            "cdb",
            "bdf;dat;nas",
            "dsdb;mechdat",
            "stl"
        };

        /// <summary>
        /// Compared with workspace view names by GetSelectedReference.
        /// </summary>
        internal static readonly String DataName = "Data";
    }
}
