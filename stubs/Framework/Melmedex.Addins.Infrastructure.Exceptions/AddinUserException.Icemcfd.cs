// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Exceptions
{
    public partial class AddinUserException
    {
    }
}
