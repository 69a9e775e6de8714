// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>Keeps, by container, the output types the container generated since it was last reset.</summary>
    [DataEntity("OutputsGeneratedManagerDataEntityType", Exposure = ExposureLevel.Internal)]
    public partial class OutputsGeneratedManager : DataObject
    {
        private static readonly Dictionary<DataContainerReference, HashSet<string>> generated = new Dictionary<DataContainerReference, HashSet<string>>();

        public OutputsGeneratedManager(string name, DataObjectContainer container) : base(name, container)
        {
        }

        public static void RecordOutputGenerated(DataContainerReference container, string outputType)
        {
            lock (generated)
            {
                HashSet<string> types;
                if (!generated.TryGetValue(container, out types))
                    generated[container] = types = new HashSet<string>();
                types.Add(outputType);
            }
        }

        public static bool WasOutputGenerated(DataContainerReference container, string outputType)
        {
            lock (generated)
            {
                HashSet<string> types;
                return generated.TryGetValue(container, out types) && types.Contains(outputType);
            }
        }
    }
}
