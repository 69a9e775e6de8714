using Melmedex.Core.Commands;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Checks whether the Live DM project has been uploaded or not.
    /// </summary>
    [Query("IsProjectUploaded", Exposure = Core.DataSpecs.ExposureLevel.Public)]
    public partial class IsProjectUploadedQuery : IQuery
    {
        /// <summary>
        /// Name is never read by Execute, so the result does not depend on it.
        /// </summary>
        [Parameter]
        public string Name;
        /// <summary>
        /// Returns true if the live project is successfully uploaded.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> ReturnValue { get; set; }

        public void Execute(IQueryContext context)
        {
            // The repository model decides for its current project only; no project name is passed
            // in.
            bool retValue = RepositoryModel.Instance.IsProjectUploaded();
            ReturnValue.Set(retValue);
        }

    } // class
} // namespace
