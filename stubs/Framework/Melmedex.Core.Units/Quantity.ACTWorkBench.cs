// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        public bool HasUnit { get { return !string.IsNullOrEmpty(Unit); } }

        /// <summary>Reads "value [unit]"; false where the text is no quantity.</summary>
        public static bool TryParse(string text, out Quantity quantity)
        {
            try
            {
                quantity = new Quantity(text);
                return true;
            }
            catch (System.FormatException)
            {
                quantity = null;
                return false;
            }
        }
    }
}
