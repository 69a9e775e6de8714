/*
 * Answers the internal IsVersionControlled query for one repository item. It applies the same path
 * normalization, resolution and ThrowIfInvalid checks as the lock query, then returns the item's
 * IsUnderVersionControl result as the query value.
 */
namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataSpecs;
    using Melmedex.EKM.Models;
    using com.melmedex.ingress.connector.model;

    [Query("IsVersionControlled", Exposure = ExposureLevel.Internal)]
    public class IsVersionControlledQuery : IQuery
    {
        //--------------------------------------------------------------------------
        // Define Input Parameters
        //--------------------------------------------------------------------------
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;

        //--------------------------------------------------------------------------
        // Define Output Parameters
        //--------------------------------------------------------------------------
        [Parameter(IsReturnValue = true)]
        public Output<bool> ReturnValue { set; get; }

        //--------------------------------------------------------------------------
        // Execute the Query
        //--------------------------------------------------------------------------
        public void Execute(IQueryContext context)
        {
            // The path is rewritten before resolution, so later steps and the stored parameter
            // both see the replaced separators.
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            string actualPath = Repository.GetActualPath(RepositoryPath);
            // Any lookup or permission check that fails here stops the query before a value is
            // set.
            ModelObject modelObject = ThrowIfInvalid(actualPath, true);
            ReturnValue.Set(modelObject.IsUnderVersionControl());
        }

        /// <summary>
        /// The checks match IsLockedQuery.ThrowIfInvalid, and the object returned is the one
        /// produced by the lookup.
        /// </summary>
        public static ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            ModelObject modelObject = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfNoPermission(modelObject);
            CommandHelper.ThrowIfExtracting(path);

            return modelObject;
        }
    }
}
