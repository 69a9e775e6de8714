// Stand-in of the native engine's distribution manager (see Engine.cs): the distributions of uncertain input
// parameters (Six Sigma Analysis). A distribution keeps its type's own attributes (in the order 017 indexes them);
// given another type it keeps its mean and standard deviation and takes the new type's attributes from them; attached
// to an input that it was not yet fitted to, it is placed on the input's range (mean in the middle, three standard
// deviations to either bound). DistributionMath evaluates the moments, density and cumulative distribution of each
// type, for the distributions and for the distribution helper (DistributionHelper.cs). Kurtosis is the excess one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.ParameterManager;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;
using A = Melmedex.DesignXplorer.ParameterManager.E_DistAttrType;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("60f67f93-536d-4bbf-964b-05bcfc9d7b9d")]
    [Serializable]
    public class DistributionManager : IDistributionManagerItf
    {
        private readonly List<Distribution> _items = new List<Distribution>();

        public IDistributionItf AddDistribution()
        {
            Distribution d = new Distribution("D" + (_items.Count + 1));
            _items.Add(d);
            return d;
        }
        /// <summary>
        /// In this stub only adding works: removing, clearing, counting and getting a distribution
        /// by ID or index each throw, whereas the engine's manager carries out each of these
        /// through the same interface.
        /// </summary>
        public void RemoveDistribution(string bsId) => throw Unused();
        public void Clear() => throw Unused();
        public int Count => throw Unused();
        public IDistributionItf get_Item(object vt_IdOr0BasedIdx) => throw Unused();
    }

    [Serializable]
    public class Distribution : IDistributionItf
    {
        /// <summary>Points of the density handed for its chart.</summary>
        private const int PdfPointCount = 51;

        internal readonly DistributionAttributes Attributes;
        private E_DistType _type;
        private bool _hasType;

        internal Distribution(string id) { ID = id; Attributes = new DistributionAttributes(this); }

        internal string ID { get; }
        /// <summary>Whether its attributes were set, or it was placed on an input's range.</summary>
        internal bool Placed { get; set; }

        /// <summary>The type; a new type takes the mean and standard deviation of the one it replaces.</summary>
        public E_DistType Type
        {
            get => _type;
            set
            {
                if (_hasType && value == _type) return;
                double mean = 0, sd = 1;
                if (_hasType)
                {
                    mean = Mean;
                    sd = Math.Sqrt(DistributionMath.Variance(_type, Attributes.Values));
                }
                _type = value;
                _hasType = true;
                Attributes.Set(DistributionMath.FromMoments(value, mean, sd));
            }
        }
        public E_BoundType BoundType { get; set; }
        public IDistributionAttributesItf DistributionAttributes => Attributes;
        public double Mean => DistributionMath.Mean(_type, Attributes.Values);
        /// <summary>Its support's lower bound (eBound_Both), or where its density is drawn from (eBound_Pdf).</summary>
        public double LowerBound => BoundType == E_BoundType.eBound_Pdf ? DistributionMath.PdfRange(_type, Attributes.Values).Item1 : DistributionMath.Support(_type, Attributes.Values).Item1;
        public double UpperBound => BoundType == E_BoundType.eBound_Pdf ? DistributionMath.PdfRange(_type, Attributes.Values).Item2 : DistributionMath.Support(_type, Attributes.Values).Item2;
        /// <summary>x and density, interleaved, at evenly spaced points of the density's range.</summary>
        public double[] PdfPoints
        {
            get
            {
                var values = Attributes.Values;
                var range = DistributionMath.PdfRange(_type, values);
                double[] points = new double[2 * PdfPointCount];
                for (int i = 0; i < PdfPointCount; i++)
                {
                    double x = range.Item1 + (range.Item2 - range.Item1) * i / (PdfPointCount - 1);
                    points[2 * i] = x;
                    points[2 * i + 1] = DistributionMath.Pdf(_type, values, x);
                }
                return points;
            }
        }
        public int PdfPointsCount => PdfPointCount;

        /// <summary>Places a distribution not yet fitted on an input's range (finite bounds).</summary>
        internal void PlaceOn(double lower, double upper)
        {
            if (Placed || !_hasType || double.IsInfinity(lower) || double.IsInfinity(upper) || !(lower < upper)) return;
            Attributes.Set(DistributionMath.FromMoments(_type, (lower + upper) / 2, (upper - lower) / 6));
            Placed = true;
        }
    }

    [Serializable]
    public class DistributionAttributes : IDistributionAttributesItf
    {
        private readonly Distribution _owner;
        private readonly List<DistributionAttribute> _items = new List<DistributionAttribute>();

        internal DistributionAttributes(Distribution owner) { _owner = owner; }

        internal Dictionary<A, double> Values => _items.ToDictionary(a => a.Type, a => a.Value);

        /// <summary>The type's attributes, in their order, with these values.</summary>
        internal void Set(List<KeyValuePair<A, double>> values)
        {
            _items.Clear();
            foreach (var v in values) _items.Add(new DistributionAttribute(this, v.Key, v.Value));
        }

        /// <summary>A value set from outside: refused (and left as it was) if the attributes no longer make a
        /// distribution, unless they are set one at a time under manual validation.</summary>
        internal void Change(DistributionAttribute attribute, double value, ref double field)
        {
            double old = field;
            field = value;
            if (!ManualValidation && !DistributionMath.IsValid(_owner.Type, Values))
            {
                field = old;
                throw new ArgumentException("A value of " + value + " for " + attribute.Type + " makes an invalid combination of the distribution's attributes.");
            }
            _owner.Placed = true;
        }

        public int Count => _items.Count;
        public IDistributionAttributeItf this[int index] => _items[index];
        public IDistributionAttributeItf get_DistributionAttributeByType(E_DistAttrType type) => _items.FirstOrDefault(a => a.Type == type);
        public bool ManualValidation { get; set; }
    }

    [Serializable]
    public class DistributionAttribute : IDistributionAttributeItf
    {
        private readonly DistributionAttributes _owner;
        private double _value;

        internal DistributionAttribute(DistributionAttributes owner, E_DistAttrType type, double value)
        {
            _owner = owner;
            Type = type;
            _value = value;
        }

        public E_DistAttrType Type { get; }
        public double Value { get => _value; set => _owner.Change(this, value, ref _value); }
    }

    /// <summary>Moments, density and cumulative distribution of each distribution type, from its attributes.</summary>
    internal static class DistributionMath
    {
        private static double V(Dictionary<A, double> a, A key) => a.TryGetValue(key, out double v) ? v : double.NaN;

        private static KeyValuePair<A, double> P(A key, double value) => new KeyValuePair<A, double>(key, value);

        /// <summary>A type's attributes (in the order 017 indexes them) with the given mean and standard deviation.</summary>
        internal static List<KeyValuePair<A, double>> FromMoments(E_DistType type, double mean, double sd)
        {
            switch (type)
            {
                case E_DistType.eDistType_Normal:
                    return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_Mean, mean), P(A.eDistAttrType_Stddev, sd) };
                case E_DistType.eDistType_Truncated_Normal:
                    // Truncated three deviations either side (the mean stays, the deviation shrinks a little).
                    return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_Mean, mean), P(A.eDistAttrType_Stddev, sd), P(A.eDistAttrType_L, mean - 3 * sd), P(A.eDistAttrType_U, mean + 3 * sd) };
                case E_DistType.eDistType_Lognormal:
                    {
                        // mean = exp(m + s^2/2), variance = (exp(s^2) - 1) mean^2; a mean not above 0 takes m = 0, s = 1.
                        double s2 = mean > 0 ? Math.Log(1 + sd * sd / (mean * mean)) : 1;
                        double m = mean > 0 ? Math.Log(mean) - s2 / 2 : 0;
                        return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_Logmean, m), P(A.eDistAttrType_Logstddev, Math.Sqrt(s2)) };
                    }
                case E_DistType.eDistType_Exponential:
                    // mean = L + 1/lambda, deviation = 1/lambda.
                    return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_Lambda, 1 / sd), P(A.eDistAttrType_L, mean - sd) };
                case E_DistType.eDistType_Beta:
                    // Symmetric, r = t = 2: deviation = (U - L) / (2 sqrt(5)).
                    return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_r, 2), P(A.eDistAttrType_t, 2), P(A.eDistAttrType_L, mean - sd * Math.Sqrt(5)), P(A.eDistAttrType_U, mean + sd * Math.Sqrt(5)) };
                case E_DistType.eDistType_Weibull:
                    {
                        // Exponent 2; scale and lower bound from the mean and deviation.
                        const double k = 2;
                        double g1 = Gamma(1 + 1 / k), g2 = Gamma(1 + 2 / k);
                        double scale = sd / Math.Sqrt(g2 - g1 * g1);
                        double lower = mean - scale * g1;
                        return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_weibullK, k), P(A.eDistAttrType_weibullLambda, lower + scale), P(A.eDistAttrType_L, lower) };
                    }
                case E_DistType.eDistType_Triangular:
                    // Symmetric: variance = half-width^2 / 6.
                    return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_L, mean - sd * Math.Sqrt(6)), P(A.eDistAttrType_Mode, mean), P(A.eDistAttrType_U, mean + sd * Math.Sqrt(6)) };
                case E_DistType.eDistType_Uniform:
                    // variance = width^2 / 12.
                    return new List<KeyValuePair<A, double>> { P(A.eDistAttrType_L, mean - sd * Math.Sqrt(3)), P(A.eDistAttrType_U, mean + sd * Math.Sqrt(3)) };
                default:
                    throw new ArgumentException("Unknown distribution type: " + type);
            }
        }

        internal static bool IsValid(E_DistType type, Dictionary<A, double> a)
        {
            double l = V(a, A.eDistAttrType_L), u = V(a, A.eDistAttrType_U);
            switch (type)
            {
                case E_DistType.eDistType_Normal: return V(a, A.eDistAttrType_Stddev) > 0;
                case E_DistType.eDistType_Truncated_Normal: return V(a, A.eDistAttrType_Stddev) > 0 && l < u;
                case E_DistType.eDistType_Lognormal: return V(a, A.eDistAttrType_Logstddev) > 0;
                case E_DistType.eDistType_Exponential: return V(a, A.eDistAttrType_Lambda) > 0 && !double.IsNaN(l);
                case E_DistType.eDistType_Beta: return V(a, A.eDistAttrType_r) > 0 && V(a, A.eDistAttrType_t) > 0 && l < u;
                case E_DistType.eDistType_Weibull: return V(a, A.eDistAttrType_weibullK) > 0 && V(a, A.eDistAttrType_weibullLambda) > l;
                case E_DistType.eDistType_Triangular: return l < u && V(a, A.eDistAttrType_Mode) >= l && V(a, A.eDistAttrType_Mode) <= u;
                case E_DistType.eDistType_Uniform: return l < u;
                default: return false;
            }
        }

        internal static double Mean(E_DistType type, Dictionary<A, double> a)
        {
            double l = V(a, A.eDistAttrType_L), u = V(a, A.eDistAttrType_U);
            switch (type)
            {
                case E_DistType.eDistType_Normal: return V(a, A.eDistAttrType_Mean);
                case E_DistType.eDistType_Truncated_Normal:
                    {
                        TruncatedNormal(a, out double mu, out double sigma, out double alpha, out double beta, out double z);
                        return mu + sigma * (Phi(alpha) - Phi(beta)) / z;
                    }
                case E_DistType.eDistType_Lognormal:
                    {
                        double s = V(a, A.eDistAttrType_Logstddev);
                        return Math.Exp(V(a, A.eDistAttrType_Logmean) + s * s / 2);
                    }
                case E_DistType.eDistType_Exponential: return l + 1 / V(a, A.eDistAttrType_Lambda);
                case E_DistType.eDistType_Beta:
                    {
                        double r = V(a, A.eDistAttrType_r), t = V(a, A.eDistAttrType_t);
                        return l + (u - l) * r / (r + t);
                    }
                case E_DistType.eDistType_Weibull:
                    {
                        double k = V(a, A.eDistAttrType_weibullK);
                        return l + (V(a, A.eDistAttrType_weibullLambda) - l) * Gamma(1 + 1 / k);
                    }
                case E_DistType.eDistType_Triangular: return (l + V(a, A.eDistAttrType_Mode) + u) / 3;
                case E_DistType.eDistType_Uniform: return (l + u) / 2;
                default: throw new ArgumentException("Unknown distribution type: " + type);
            }
        }

        internal static double Variance(E_DistType type, Dictionary<A, double> a)
        {
            double l = V(a, A.eDistAttrType_L), u = V(a, A.eDistAttrType_U);
            switch (type)
            {
                case E_DistType.eDistType_Normal: return Math.Pow(V(a, A.eDistAttrType_Stddev), 2);
                case E_DistType.eDistType_Truncated_Normal:
                    {
                        TruncatedNormal(a, out double mu, out double sigma, out double alpha, out double beta, out double z);
                        double d = (Phi(alpha) - Phi(beta)) / z;
                        double alphaTerm = double.IsInfinity(alpha) ? 0 : alpha * Phi(alpha);
                        double betaTerm = double.IsInfinity(beta) ? 0 : beta * Phi(beta);
                        return sigma * sigma * (1 + (alphaTerm - betaTerm) / z - d * d);
                    }
                case E_DistType.eDistType_Lognormal:
                    {
                        double s2 = Math.Pow(V(a, A.eDistAttrType_Logstddev), 2);
                        return (Math.Exp(s2) - 1) * Math.Exp(2 * V(a, A.eDistAttrType_Logmean) + s2);
                    }
                case E_DistType.eDistType_Exponential: return 1 / Math.Pow(V(a, A.eDistAttrType_Lambda), 2);
                case E_DistType.eDistType_Beta:
                    {
                        double r = V(a, A.eDistAttrType_r), t = V(a, A.eDistAttrType_t);
                        return (u - l) * (u - l) * r * t / ((r + t) * (r + t) * (r + t + 1));
                    }
                case E_DistType.eDistType_Weibull:
                    {
                        double k = V(a, A.eDistAttrType_weibullK), s = V(a, A.eDistAttrType_weibullLambda) - l;
                        double g1 = Gamma(1 + 1 / k);
                        return s * s * (Gamma(1 + 2 / k) - g1 * g1);
                    }
                case E_DistType.eDistType_Triangular:
                    {
                        double c = V(a, A.eDistAttrType_Mode);
                        return (l * l + u * u + c * c - l * u - l * c - u * c) / 18;
                    }
                case E_DistType.eDistType_Uniform: return (u - l) * (u - l) / 12;
                default: throw new ArgumentException("Unknown distribution type: " + type);
            }
        }

        internal static double Skewness(E_DistType type, Dictionary<A, double> a)
        {
            double l = V(a, A.eDistAttrType_L), u = V(a, A.eDistAttrType_U);
            switch (type)
            {
                case E_DistType.eDistType_Normal:
                case E_DistType.eDistType_Uniform: return 0;
                case E_DistType.eDistType_Truncated_Normal: return NumericMoment(type, a, 3);
                case E_DistType.eDistType_Lognormal:
                    {
                        double e = Math.Exp(Math.Pow(V(a, A.eDistAttrType_Logstddev), 2));
                        return (e + 2) * Math.Sqrt(e - 1);
                    }
                case E_DistType.eDistType_Exponential: return 2;
                case E_DistType.eDistType_Beta:
                    {
                        double r = V(a, A.eDistAttrType_r), t = V(a, A.eDistAttrType_t);
                        return 2 * (t - r) * Math.Sqrt(r + t + 1) / ((r + t + 2) * Math.Sqrt(r * t));
                    }
                case E_DistType.eDistType_Weibull:
                    {
                        double k = V(a, A.eDistAttrType_weibullK);
                        double g1 = Gamma(1 + 1 / k), g2 = Gamma(1 + 2 / k), g3 = Gamma(1 + 3 / k);
                        return (g3 - 3 * g1 * g2 + 2 * g1 * g1 * g1) / Math.Pow(g2 - g1 * g1, 1.5);
                    }
                case E_DistType.eDistType_Triangular:
                    {
                        double c = V(a, A.eDistAttrType_Mode);
                        double q = l * l + u * u + c * c - l * u - l * c - u * c;
                        return Math.Sqrt(2) * (l + u - 2 * c) * (2 * l - u - c) * (l - 2 * u + c) / (5 * Math.Pow(q, 1.5));
                    }
                default: throw new ArgumentException("Unknown distribution type: " + type);
            }
        }

        /// <summary>The excess kurtosis (0 for a normal distribution).</summary>
        internal static double Kurtosis(E_DistType type, Dictionary<A, double> a)
        {
            switch (type)
            {
                case E_DistType.eDistType_Normal: return 0;
                case E_DistType.eDistType_Uniform: return -6.0 / 5;
                case E_DistType.eDistType_Triangular: return -3.0 / 5;
                case E_DistType.eDistType_Exponential: return 6;
                case E_DistType.eDistType_Truncated_Normal: return NumericMoment(type, a, 4) - 3;
                case E_DistType.eDistType_Lognormal:
                    {
                        double s2 = Math.Pow(V(a, A.eDistAttrType_Logstddev), 2);
                        return Math.Exp(4 * s2) + 2 * Math.Exp(3 * s2) + 3 * Math.Exp(2 * s2) - 6;
                    }
                case E_DistType.eDistType_Beta:
                    {
                        double r = V(a, A.eDistAttrType_r), t = V(a, A.eDistAttrType_t);
                        return 6 * ((r - t) * (r - t) * (r + t + 1) - r * t * (r + t + 2)) / (r * t * (r + t + 2) * (r + t + 3));
                    }
                case E_DistType.eDistType_Weibull:
                    {
                        double k = V(a, A.eDistAttrType_weibullK);
                        double g1 = Gamma(1 + 1 / k), g2 = Gamma(1 + 2 / k), g3 = Gamma(1 + 3 / k), g4 = Gamma(1 + 4 / k);
                        return (g4 - 4 * g1 * g3 + 6 * g1 * g1 * g2 - 3 * Math.Pow(g1, 4)) / Math.Pow(g2 - g1 * g1, 2) - 3;
                    }
                default: throw new ArgumentException("Unknown distribution type: " + type);
            }
        }

        internal static double Pdf(E_DistType type, Dictionary<A, double> a, double x)
        {
            double l = V(a, A.eDistAttrType_L), u = V(a, A.eDistAttrType_U);
            switch (type)
            {
                case E_DistType.eDistType_Normal:
                    {
                        double sigma = V(a, A.eDistAttrType_Stddev);
                        return Phi((x - V(a, A.eDistAttrType_Mean)) / sigma) / sigma;
                    }
                case E_DistType.eDistType_Truncated_Normal:
                    {
                        if (x < l || x > u) return 0;
                        TruncatedNormal(a, out double mu, out double sigma, out double alpha, out double beta, out double z);
                        return Phi((x - mu) / sigma) / (sigma * z);
                    }
                case E_DistType.eDistType_Lognormal:
                    {
                        if (x <= 0) return 0;
                        double s = V(a, A.eDistAttrType_Logstddev);
                        return Phi((Math.Log(x) - V(a, A.eDistAttrType_Logmean)) / s) / (x * s);
                    }
                case E_DistType.eDistType_Exponential:
                    {
                        double lambda = V(a, A.eDistAttrType_Lambda);
                        return x < l ? 0 : lambda * Math.Exp(-lambda * (x - l));
                    }
                case E_DistType.eDistType_Beta:
                    {
                        if (x < l || x > u) return 0;
                        double r = V(a, A.eDistAttrType_r), t = V(a, A.eDistAttrType_t), y = (x - l) / (u - l);
                        return Math.Exp((r - 1) * Math.Log(y) + (t - 1) * Math.Log(1 - y) - LogBeta(r, t)) / (u - l);
                    }
                case E_DistType.eDistType_Weibull:
                    {
                        if (x < l) return 0;
                        double k = V(a, A.eDistAttrType_weibullK), s = V(a, A.eDistAttrType_weibullLambda) - l, z = (x - l) / s;
                        return k / s * Math.Pow(z, k - 1) * Math.Exp(-Math.Pow(z, k));
                    }
                case E_DistType.eDistType_Triangular:
                    {
                        double c = V(a, A.eDistAttrType_Mode);
                        if (x < l || x > u) return 0;
                        return x < c ? 2 * (x - l) / ((u - l) * (c - l)) : 2 * (u - x) / ((u - l) * (u - c));
                    }
                case E_DistType.eDistType_Uniform: return x < l || x > u ? 0 : 1 / (u - l);
                default: throw new ArgumentException("Unknown distribution type: " + type);
            }
        }

        internal static double Cdf(E_DistType type, Dictionary<A, double> a, double x)
        {
            double l = V(a, A.eDistAttrType_L), u = V(a, A.eDistAttrType_U);
            switch (type)
            {
                case E_DistType.eDistType_Normal: return NormalCdf((x - V(a, A.eDistAttrType_Mean)) / V(a, A.eDistAttrType_Stddev));
                case E_DistType.eDistType_Truncated_Normal:
                    {
                        if (x <= l) return 0;
                        if (x >= u) return 1;
                        TruncatedNormal(a, out double mu, out double sigma, out double alpha, out double beta, out double z);
                        return (NormalCdf((x - mu) / sigma) - NormalCdf(alpha)) / z;
                    }
                case E_DistType.eDistType_Lognormal:
                    return x <= 0 ? 0 : NormalCdf((Math.Log(x) - V(a, A.eDistAttrType_Logmean)) / V(a, A.eDistAttrType_Logstddev));
                case E_DistType.eDistType_Exponential: return x <= l ? 0 : 1 - Math.Exp(-V(a, A.eDistAttrType_Lambda) * (x - l));
                case E_DistType.eDistType_Beta:
                    if (x <= l) return 0;
                    if (x >= u) return 1;
                    return IncompleteBeta(V(a, A.eDistAttrType_r), V(a, A.eDistAttrType_t), (x - l) / (u - l));
                case E_DistType.eDistType_Weibull:
                    {
                        if (x <= l) return 0;
                        double k = V(a, A.eDistAttrType_weibullK), s = V(a, A.eDistAttrType_weibullLambda) - l;
                        return 1 - Math.Exp(-Math.Pow((x - l) / s, k));
                    }
                case E_DistType.eDistType_Triangular:
                    {
                        double c = V(a, A.eDistAttrType_Mode);
                        if (x <= l) return 0;
                        if (x >= u) return 1;
                        return x < c ? (x - l) * (x - l) / ((u - l) * (c - l)) : 1 - (u - x) * (u - x) / ((u - l) * (u - c));
                    }
                case E_DistType.eDistType_Uniform: return x <= l ? 0 : x >= u ? 1 : (x - l) / (u - l);
                default: throw new ArgumentException("Unknown distribution type: " + type);
            }
        }

        /// <summary>The support (an unbounded side is infinite).</summary>
        internal static Tuple<double, double> Support(E_DistType type, Dictionary<A, double> a)
        {
            double l = V(a, A.eDistAttrType_L), u = V(a, A.eDistAttrType_U);
            switch (type)
            {
                case E_DistType.eDistType_Normal: return Tuple.Create(double.NegativeInfinity, double.PositiveInfinity);
                case E_DistType.eDistType_Lognormal: return Tuple.Create(0.0, double.PositiveInfinity);
                case E_DistType.eDistType_Exponential:
                case E_DistType.eDistType_Weibull: return Tuple.Create(l, double.PositiveInfinity);
                default: return Tuple.Create(l, u);
            }
        }

        /// <summary>Where the density is drawn: the support, an unbounded side cut where 1e-4 of the probability is left.</summary>
        internal static Tuple<double, double> PdfRange(E_DistType type, Dictionary<A, double> a)
        {
            const double z = 3.719; // the normal quantile of 1 - 1e-4
            double l = V(a, A.eDistAttrType_L);
            switch (type)
            {
                case E_DistType.eDistType_Normal:
                    {
                        double mu = V(a, A.eDistAttrType_Mean), sigma = V(a, A.eDistAttrType_Stddev);
                        return Tuple.Create(mu - z * sigma, mu + z * sigma);
                    }
                case E_DistType.eDistType_Lognormal:
                    {
                        double m = V(a, A.eDistAttrType_Logmean), s = V(a, A.eDistAttrType_Logstddev);
                        return Tuple.Create(Math.Exp(m - z * s), Math.Exp(m + z * s));
                    }
                case E_DistType.eDistType_Exponential: return Tuple.Create(l, l + Math.Log(1e4) / V(a, A.eDistAttrType_Lambda));
                case E_DistType.eDistType_Weibull:
                    {
                        double k = V(a, A.eDistAttrType_weibullK), s = V(a, A.eDistAttrType_weibullLambda) - l;
                        return Tuple.Create(l, l + s * Math.Pow(Math.Log(1e4), 1 / k));
                    }
                default: return Support(type, a);
            }
        }

        private static void TruncatedNormal(Dictionary<A, double> a, out double mu, out double sigma, out double alpha, out double beta, out double z)
        {
            mu = V(a, A.eDistAttrType_Mean);
            sigma = V(a, A.eDistAttrType_Stddev);
            alpha = (V(a, A.eDistAttrType_L) - mu) / sigma;
            beta = (V(a, A.eDistAttrType_U) - mu) / sigma;
            z = NormalCdf(beta) - NormalCdf(alpha);
        }

        /// <summary>A standardized central moment (order 3 or 4) of a bounded distribution, by Simpson's rule.</summary>
        private static double NumericMoment(E_DistType type, Dictionary<A, double> a, int order)
        {
            var range = PdfRange(type, a);
            double mean = Mean(type, a), sd = Math.Sqrt(Variance(type, a));
            const int n = 400;
            double h = (range.Item2 - range.Item1) / n, sum = 0;
            for (int i = 0; i <= n; i++)
            {
                double x = range.Item1 + i * h;
                double w = i == 0 || i == n ? 1 : i % 2 == 1 ? 4 : 2;
                sum += w * Math.Pow((x - mean) / sd, order) * Pdf(type, a, x);
            }
            return sum * h / 3;
        }

        /// <summary>The standard normal density.</summary>
        private static double Phi(double z) => double.IsInfinity(z) ? 0 : Math.Exp(-z * z / 2) / Math.Sqrt(2 * Math.PI);

        /// <summary>The standard normal cumulative distribution (complementary error function, Chebyshev fit, 1.2e-7).</summary>
        internal static double NormalCdf(double z)
        {
            double x = -z / Math.Sqrt(2);
            double t = 1 / (1 + 0.5 * Math.Abs(x));
            double erfc = t * Math.Exp(-x * x - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 + t * (-0.18628806
                + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 + t * (-0.82215223 + t * 0.17087277)))))))));
            return 0.5 * (x >= 0 ? erfc : 2 - erfc);
        }

        /// <summary>The gamma function (Lanczos approximation).</summary>
        internal static double Gamma(double x) => Math.Exp(LogGamma(x));

        private static double LogGamma(double x)
        {
            double[] c = { 76.18009172947146, -86.50532032941677, 24.01409824083091, -1.231739572450155, 0.1208650973866179e-2, -0.5395239384953e-5 };
            double y = x, tmp = x + 5.5;
            tmp -= (x + 0.5) * Math.Log(tmp);
            double ser = 1.000000000190015;
            foreach (double ci in c) ser += ci / ++y;
            return -tmp + Math.Log(2.5066282746310005 * ser / x);
        }

        private static double LogBeta(double r, double t) => LogGamma(r) + LogGamma(t) - LogGamma(r + t);

        /// <summary>The regularized incomplete beta function I_y(r, t) (continued fraction).</summary>
        private static double IncompleteBeta(double r, double t, double y)
        {
            double front = Math.Exp(r * Math.Log(y) + t * Math.Log(1 - y) - LogBeta(r, t));
            if (y < (r + 1) / (r + t + 2)) return front * BetaFraction(r, t, y) / r;
            return 1 - front * BetaFraction(t, r, 1 - y) / t;
        }

        private static double BetaFraction(double r, double t, double y)
        {
            const double tiny = 1e-300;
            double qab = r + t, qap = r + 1, qam = r - 1, c = 1, d = 1 - qab * y / qap;
            if (Math.Abs(d) < tiny) d = tiny;
            d = 1 / d;
            double h = d;
            for (int m = 1; m <= 200; m++)
            {
                int m2 = 2 * m;
                double aa = m * (t - m) * y / ((qam + m2) * (r + m2));
                d = 1 + aa * d; if (Math.Abs(d) < tiny) d = tiny;
                c = 1 + aa / c; if (Math.Abs(c) < tiny) c = tiny;
                d = 1 / d;
                h *= d * c;
                aa = -(r + m) * (qab + m) * y / ((r + m2) * (qap + m2));
                d = 1 + aa * d; if (Math.Abs(d) < tiny) d = tiny;
                c = 1 + aa / c; if (Math.Abs(c) < tiny) c = tiny;
                d = 1 / d;
                double del = d * c;
                h *= del;
                if (Math.Abs(del - 1) < 3e-12) break;
            }
            return h;
        }
    }
}
