// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        /// <summary>
        /// What tells the object apart from the others of its base name: for the second and later ones (named
        /// "Base:N" by their container) " N", for the first an empty string.
        /// </summary>
        public string NameQualifier
        {
            get
            {
                int at = Name == null ? -1 : Name.LastIndexOf(':');
                return at < 0 ? string.Empty : " " + Name.Substring(at + 1);
            }
        }
    }
}
