// Stand-in of the native engine's distribution helper (see Engine.cs): an input parameter's data object makes one when
// it is made; it is given a distribution's settings (its type as "DistributionType" and its attributes under their
// E_DistAttrType names) and evaluates that distribution's moments, density and cumulative distribution
// (DistributionMath, Distributions.cs).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("f8cdd1d7-fa28-4c7d-b6be-7c66ddab1b8e")]
    [Serializable]
    public class DXDistributionHelper : IDXDistributionHelper
    {
        private E_DistType _type;
        private readonly Dictionary<E_DistAttrType, double> _attributes = new Dictionary<E_DistAttrType, double>();

        public void Init(IDXSettings pSettings)
        {
            _type = (E_DistType)Convert.ToInt32(pSettings.get_Setting("DistributionType"));
            _attributes.Clear();
            foreach (E_DistAttrType attribute in Enum.GetValues(typeof(E_DistAttrType)))
                if (pSettings.get_Exists(attribute.ToString()))
                    _attributes[attribute] = Convert.ToDouble(pSettings.get_Setting(attribute.ToString()));
        }
        public double EvalMean() => DistributionMath.Mean(_type, _attributes);
        public double EvalStdDev() => Math.Sqrt(DistributionMath.Variance(_type, _attributes));
        public double EvalSkewness() => DistributionMath.Skewness(_type, _attributes);
        public double EvalKurtosis() => DistributionMath.Kurtosis(_type, _attributes);
        public double EvalPdf(double dblQuantile) => DistributionMath.Pdf(_type, _attributes, dblQuantile);
        public double EvalCdf(double dblQuantile) => DistributionMath.Cdf(_type, _attributes, dblQuantile);
    }
}
