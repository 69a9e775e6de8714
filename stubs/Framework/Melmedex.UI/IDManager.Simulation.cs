// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public static partial class IDManager
    {
        /// <summary>The label of a system column by its index: A, B, ... Z, AA, ...</summary>
        public static string GetAlphabeticLabelFromIndex(int index)
        {
            string letters = string.Empty;
            for (int column = index + 1; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters;
        }
    }
}
