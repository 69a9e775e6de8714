using Melmedex.Core.Commands;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Checks whether the Live DM project has been extracted or not.
    /// </summary>
    [Query("IsProjectExtracted", Exposure = Core.DataSpecs.ExposureLevel.Public)]
    public partial class IsProjectExtractedQuery : IQuery
    {
        /// <summary>
        /// Name selects the project whose extraction state is checked; it goes to the repository
        /// unchanged, so an empty or null name is not rejected here.
        /// </summary>
        [Parameter]
        public string Name;
        /// <summary>
        /// Returns true if the live project has been extracted.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> ReturnValue { get; set; }

        public void Execute(IQueryContext context)
        {
            // Extracted means no extraction is pending, so the result is the negation of
            // IsDataExtractionPending.
            bool retValue = !RepositoryModel.Instance.Repository.IsDataExtractionPending(Name);
            ReturnValue.Set(retValue);
        }

    } // class
} // namespace
