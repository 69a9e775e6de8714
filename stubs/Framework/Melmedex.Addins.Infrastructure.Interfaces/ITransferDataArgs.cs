// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>What a downstream container asks for when it acquires a data connection.</summary>
    public interface ITransferDataArgs
    {
    }
}
