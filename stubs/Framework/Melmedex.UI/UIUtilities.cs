// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    /// <summary>What a file dialog returned: the chosen path (empty when cancelled) and the filter it matches.</summary>
    public partial class FileDialogReturnData
    {
        public string SelectedPath { get; set; } = "";

        /// <summary>The 0-based index of the filter entry the file matches.</summary>
        public int SelectedFilterIndex { get; set; }

        public bool Cancelled { get { return string.IsNullOrEmpty(SelectedPath); } }
    }

    /// <summary>The host's file dialogs; each takes its answer (a path, or Cancel) from DialogAnswers.</summary>
    public static partial class UIUtilities
    {
        public static FileDialogReturnData ShowOpenFileDialog(string title, bool mustExist, string directory = "", string fileName = "", string filter = "All Files (*.*)|*.*", int filterIndex = 0)
        {
            return Answer(title, filter, filterIndex);
        }

        public static FileDialogReturnData ShowSaveFileDialog(string title, bool overwritePrompt, bool addExtension, string directory = "", string fileName = "", string filter = "All Files (*.*)|*.*", int filterIndex = 0)
        {
            return Answer(title, filter, filterIndex);
        }

        private static FileDialogReturnData Answer(string title, string filter, int filterIndex)
        {
            string answer = DialogAnswers.Next(title);
            var data = new FileDialogReturnData { SelectedFilterIndex = filterIndex };
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return data;
            data.SelectedPath = answer;
            string[] parts = (filter ?? "").Split('|');
            for (int i = 1; i < parts.Length; i += 2)
            {
                string pattern = parts[i].Trim();
                string extension = pattern.StartsWith("*") ? pattern.TrimStart('*') : pattern;
                if (pattern == "*.*" || Path.GetFileName(answer).EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                {
                    data.SelectedFilterIndex = i / 2;
                    break;
                }
            }
            return data;
        }
    }
}
