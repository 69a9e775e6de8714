// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public partial class OutputsGeneratedListener
    {
        /// <summary>Listens for each of the output types; disposing it stops them all.</summary>
        public static OutputsGeneratedListener Subscribe(string sourceType, List<string> outputTypes, string targetContainerType)
        {
            var listener = Subscribe(sourceType, string.Join(",", outputTypes), targetContainerType);
            return listener;
        }
    }
}
