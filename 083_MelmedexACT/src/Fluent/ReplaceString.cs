namespace Melmedex.ACT.Fluent
{
    /// <summary>
    /// Escapes text that goes between double quotes in a Scheme expression.
    /// </summary>
    internal static class ReplaceString
    {
        internal static string StringLiteral(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
