/*
 * Answers the internal IsLocked query for one repository item. It normalizes the path's
 * backslashes, resolves the result through Repository, and passes it to ThrowIfInvalid, which runs
 * the connection, lookup, permission and extraction checks and returns the item. The
 * repository-level lock test then decides: an unlocked item gives false, a locked item with no
 * user name gives true, and otherwise the item's own IsLocked check for that user name gives the
 * answer.
 */
namespace Melmedex.EKM.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataSpecs;
    using Melmedex.EKM.Models;
    using com.melmedex.ingress.connector.model;

    [Query("IsLocked", Exposure = ExposureLevel.Internal)]
    public class IsLockedQuery : IQuery
    {
        //--------------------------------------------------------------------------
        // Define Input Parameters
        //--------------------------------------------------------------------------
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;

        [Parameter(IsOptional = true)]
        public string Username;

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
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            string actualPath = Repository.GetActualPath(RepositoryPath);
            ModelObject modelObject = ThrowIfInvalid(actualPath, true);
            if (!Repository.IsLocked(modelObject))
            {
                ReturnValue.Set(false);
                return;
            }

            // An empty Username counts the same as an omitted one, so any lock at all yields true.
            if (string.IsNullOrEmpty(Username))
            {
                ReturnValue.Set(true);
                return;
            }

            // This line runs only when the item is locked and a user name was supplied.
            ReturnValue.Set(modelObject.IsLocked(Username));
        }

        /// <summary>
        /// The checks run in a fixed order: connection, then the lookup that produces the item,
        /// then the permission check on that item. The extraction check on the path comes last, and
        /// the item from the lookup is returned.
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
