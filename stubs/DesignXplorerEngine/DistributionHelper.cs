// Stand-in of the native engine's distribution helper (see Engine.cs): an input parameter's data object makes one when
// it is made; it is given a distribution's settings (type and attributes) to evaluate.
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Utils;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("f8cdd1d7-fa28-4c7d-b6be-7c66ddab1b8e")]
    public class DXDistributionHelper : IDXDistributionHelper
    {
        private IDXSettings _settings;

        public void Init(IDXSettings pSettings) => _settings = pSettings;
        public double EvalMean() => throw Unused();
        public double EvalStdDev() => throw Unused();
        public double EvalSkewness() => throw Unused();
        public double EvalKurtosis() => throw Unused();
        public double EvalPdf(double dblQuantile) => throw Unused();
        public double EvalCdf(double dblQuantile) => throw Unused();
    }
}
