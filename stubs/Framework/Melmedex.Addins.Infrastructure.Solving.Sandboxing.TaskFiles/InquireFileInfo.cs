// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    /// <summary>A file watched while the run goes on: what it shows and how often (seconds) it is read.</summary>
    public partial class InquireFileInfo
    {
        public InquireFileInfo(string purpose, int intervalSeconds)
        {
            Purpose = purpose;
            IntervalSeconds = intervalSeconds;
        }

        public string Purpose { get; private set; }
        public int IntervalSeconds { get; private set; }
    }
}
