/*
 * Builds equation-of-state keyword objects for a material from two shared static tables keyed by
 * the same names: prototype keywords that each declare a Behavior, and creation delegates. Both
 * tables must be assigned through the internal setters before any create call. When nothing
 * matches, or the matched name has no delegate, a linear polynomial keyword is returned instead of
 * an error.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension
{
    internal static class EosFactory
    {
        private static Dictionary<string, IEosKeyWord> _eos;
        private static Dictionary<string, EosDelegate> _factories;
        public static Dictionary<string, IEosKeyWord> EosDictionary { get => _eos; internal set => _eos = value; }
        public static Dictionary<string, EosDelegate> Factory { get => _factories; internal set => _factories = value; }

        public static IEosKeyWord CreateEos(IMaterial material)
        {
            string behavior = "";
            if (material.HasEos())
            {
                behavior = material.GetEosType();
            }
            // A material without an EOS searches with an empty behavior, so it can only match a
            // prototype whose Behavior is empty. Among several matches, the first in the
            // dictionary's enumeration is used.
            var search = from eos in _eos
                where eos.Value.Behavior == behavior
                select eos.Key;
            if (search.Any())
            {
                string desiredMaterial = search.First();
                if (_factories.ContainsKey(desiredMaterial))
                {
                    return _factories[desiredMaterial](material);
                }
            }
            return new global::LSDynaSolverExtension.KeyWords.Eos.EosLinearPolynomial();
        }

        /// <summary>
        /// Skips the behavior match: the caller names the keyword directly, and an unknown name
        /// gets the same linear polynomial fallback.
        /// </summary>
        public static IEosKeyWord CreateEos(string eosName, IMaterial material)
        {
            if (_factories.ContainsKey(eosName))
            {
                return _factories[eosName](material);
            }
            return new global::LSDynaSolverExtension.KeyWords.Eos.EosLinearPolynomial();
        }
    }
}
