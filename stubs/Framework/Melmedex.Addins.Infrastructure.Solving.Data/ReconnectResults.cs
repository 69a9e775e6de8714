// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>Whether the results of a finished solver task were taken back.</summary>
    public partial class ReconnectResults
    {
        public ReconnectResults(bool succeeded) { Succeeded = succeeded; }

        public bool Succeeded { get; private set; }
    }
}
