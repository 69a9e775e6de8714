// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    /// <summary>Settings handed to a client's Show and Hide; the add-ins pass none.</summary>
    public partial class ApplicationSettings
    {
    }
}
