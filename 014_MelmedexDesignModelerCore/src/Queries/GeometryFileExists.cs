using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using System.IO;
namespace Melmedex.DesignModeler.Core.Queries
{
    /// <summary>
    /// Tells whether the input Geometry File Path exists or not.
    /// </summary>
    [Query("GeometryFileExists", Namespace = "Geometry", Exposure = ExposureLevel.Public)]
    public partial class GeometryFileExists : IQuery
    {
        #region Parameters

        /// <summary>
        /// FilePath
        /// </summary>
        [Parameter]
        public string FilePath;

        /// <summary>
        /// Output parameter - whether geometry file exists or not!
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> Exists;

        #endregion

        #region Runner Method

        public void Execute(IQueryContext context)
        {
            // Specially recognised paths count as existing without touching the disk, so they are
            // checked before any file lookup.
            if (Addin.IsFilePathSpecial(FilePath))
            {
                Output.SetIfNotNull(Exists, true);
                return;
            }


            // A null or empty path yields false, and otherwise the answer comes from the file
            // system.
            bool result = !string.IsNullOrEmpty(FilePath) && File.Exists(FilePath);
            Output.SetIfNotNull(Exists, result);
        }
        #endregion
    }
}
