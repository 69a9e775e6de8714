// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// Follows containers of one type that produce an output type, so that downstream containers of
    /// the target type are marked modified when such a container signals new outputs.
    /// </summary>
    public partial class OutputsGeneratedListener : IDisposable
    {
        private OutputsGeneratedListener(string sourceType, string outputType, string targetContainerType)
        {
            SourceType = sourceType;
            OutputType = outputType;
            TargetContainerType = targetContainerType;
        }

        public string SourceType { get; private set; }
        public string OutputType { get; private set; }
        public string TargetContainerType { get; private set; }
        public bool IsDisposed { get; private set; }

        public static OutputsGeneratedListener Subscribe(string sourceType, string outputType, string targetContainerType)
        {
            return new OutputsGeneratedListener(sourceType, outputType, targetContainerType);
        }

        public void Dispose() { IsDisposed = true; }
    }
}
