// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A data object that writes its member data as text.</summary>
    public interface IWriteMemberDataToString
    {
        string WriteMemberDataToString();
    }
}
