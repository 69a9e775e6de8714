// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAttribute
    {
        /// <summary>The command's name as scripts call it: its Name.</summary>
        public string NameInApi
        {
            get { return Name; }
            set { Name = value; }
        }
    }
}
