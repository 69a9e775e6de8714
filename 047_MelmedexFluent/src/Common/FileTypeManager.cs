using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;

namespace Melmedex.Fluent.Common
{
    /// <summary>The kinds of file the Fluent cells import or register.</summary>
    public enum FileType
    {
        /// <summary>Any file (a type the dialogs offer besides the Fluent ones).</summary>
        AllFiles,
        /// <summary>A case file, as the import menus offer it.</summary>
        CaseFile,
        /// <summary>A case file alone.</summary>
        Case,
        /// <summary>A case file with its data file beside it (same name, .dat).</summary>
        CaseAndData,
        /// <summary>A data file (solution data).</summary>
        FluentDataSet,
        /// <summary>A mesh file.</summary>
        Mesh,
        SchemeFile,
        UpdateJournalFile
    }

    /// <summary>Knows the Fluent file types by their extensions: the file dialogs' filters and a file's type.</summary>
    public class FileTypeManager
    {
        private static readonly FileTypeManager instance = new FileTypeManager();

        private static readonly Dictionary<FileType, KeyValuePair<string, string[]>> types = new Dictionary<FileType, KeyValuePair<string, string[]>>
        {
            { FileType.AllFiles, new KeyValuePair<string, string[]>("All Files", new[] { ".*" }) },
            { FileType.CaseFile, new KeyValuePair<string, string[]>("Fluent Case Files", new[] { ".cas", ".cas.gz", ".cas.h5" }) },
            { FileType.Case, new KeyValuePair<string, string[]>("Fluent Case Files", new[] { ".cas", ".cas.gz", ".cas.h5" }) },
            { FileType.CaseAndData, new KeyValuePair<string, string[]>("Fluent Case and Data Files", new[] { ".cas", ".cas.gz", ".cas.h5" }) },
            { FileType.FluentDataSet, new KeyValuePair<string, string[]>("Fluent Data Files", new[] { ".dat", ".dat.gz", ".dat.h5" }) },
            { FileType.Mesh, new KeyValuePair<string, string[]>("Fluent Mesh Files", new[] { ".msh", ".msh.gz", ".msh.h5" }) },
            { FileType.SchemeFile, new KeyValuePair<string, string[]>("Scheme Files", new[] { ".scm" }) },
            { FileType.UpdateJournalFile, new KeyValuePair<string, string[]>("Journal Files", new[] { ".jou" }) },
        };

        public static FileTypeManager Instance { get { return instance; } }

        /// <summary>The open dialog's filter for the types: "Name (*.a;*.b)|*.a;*.b|...".</summary>
        public string GetStringForImportFileDialog(IQueryContext context, IEnumerable<FileType> fileTypes)
        {
            return string.Join("|", fileTypes.Select(t =>
            {
                string patterns = string.Join(";", types[t].Value.Select(e => "*" + e));
                return types[t].Key + " (" + patterns + ")|" + patterns;
            }));
        }

        /// <summary>A file's type by its extension; a file of no Fluent type is AllFiles.</summary>
        public FileType GetFileType(IQueryContext context, string path)
        {
            string name = Path.GetFileName(path ?? string.Empty).ToLowerInvariant();
            if (types[FileType.CaseFile].Value.Any(name.EndsWith)) return FileType.CaseFile;
            foreach (FileType type in new[] { FileType.FluentDataSet, FileType.Mesh, FileType.SchemeFile, FileType.UpdateJournalFile })
            {
                if (types[type].Value.Any(name.EndsWith)) return type;
            }
            return FileType.AllFiles;
        }

        /// <summary>The data file of a case: the same name with "dat" for "cas".</summary>
        public static string GetDataFileOfCase(string casePath)
        {
            int at = casePath.LastIndexOf(".cas", StringComparison.OrdinalIgnoreCase);
            return casePath.Substring(0, at) + ".dat" + casePath.Substring(at + 4);
        }

        /// <summary>The solver's command that reads a case, or a case and its data.</summary>
        public static string ReadCommand(string caseFile, string dataFile)
        {
            return dataFile == null
                ? "(read-case \"" + caseFile.Replace("\\", "/") + "\")"
                : "(read-case-data \"" + caseFile.Replace("\\", "/") + "\")";
        }
    }
}
