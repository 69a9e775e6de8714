// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {

    }
}
