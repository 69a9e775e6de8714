// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    public partial class GeneratedMeshOutputForAQWAModelProvider
    {
        public const string ReferenceType = "GeneratedMeshOutputForAQWAModelProvider";
        public const string szGeneratedMeshOutputForAQWAModelProvider = ReferenceType;
        public const string PropertyKey_PMDBFile = "PMDBFile";
        public const string PropertyKey_ACMOFile = "ACMOFile";

        /// <summary>The geometry database of the assembled mesh handed to the AQWA model.</summary>
        public DataReference PMDBFile;

        /// <summary>The mesh file of the assembled mesh handed to the AQWA model.</summary>
        public DataReference ACMOFile;
    }
}
