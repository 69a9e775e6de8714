// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        /// <summary>The start runs the GUI operations on its one thread: every thread is the GUI thread.</summary>
        public static void AssertIsUIThread(string message) { }
    }

    public partial class GuiInformationContext
    {
        /// <summary>The menu entry shows a check mark.</summary>
        public bool Checked { get; set; }
    }

    public static partial class IDManager
    {
        /// <summary>The letters of a 0-based column: A, B, ... Z, AA, ...</summary>
        public static string GetAlphabeticLabelFromIndex(int index)
        {
            string letters = string.Empty;
            for (int column = index + 1; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters;
        }
    }

}
