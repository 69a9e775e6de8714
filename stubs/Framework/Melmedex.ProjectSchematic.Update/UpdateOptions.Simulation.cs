// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Update
{
    public partial class UpdateOptions
    {
        /// <summary>The licence use statistics id the update was started under, if any.</summary>
        public string LicenseStatsId { get; set; }

        /// <summary>The licence the update holds for its editor, if any.</summary>
        public string HeldLicenseId { get; set; }
    }
}
