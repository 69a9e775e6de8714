// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class ArgumentListAttribute
    {
        /// <summary>The command's arguments come as one list, unnamed.</summary>
        public ArgumentListAttribute() { Names = new string[0]; }
    }
}
