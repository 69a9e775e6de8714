/*
 * Defines the dotted key strings used to name collected data: fixed keys under the parameters
 * prefix, keys under the add-in prefix built by BuildDesignXplorerKey, and keys that put a count
 * into a range bucket.
 */
using System.Text;
namespace Melmedex.DesignXplorer.Commands.Apip
{
    static class DataKeys
    {
        private const string DesignXplorerKey = "Workbench.Addins.DX";
        private const string ParametersKey = "Workbench.Parameters.";

        public const string Update = "Update";

        public const string InputCount = ParametersKey + "InputCount";
        public const string OutputCount = ParametersKey + "OutputCount";
        public const string DerivedInputCount = ParametersKey + "DerivedInputCount";
        public const string DerivedOutputCount = ParametersKey + "DerivedOutputCount";

        public const string DesignPointCount = ParametersKey + "DesignPointCount";
        public const string FailedDesignPointCount = ParametersKey + "FailedDesignPointCount";
        public const string DesignPointUpdateMethod = ParametersKey + "DesignPoint.Update.Setting";
        public const string DesignPointUpdateTime = ParametersKey + "DesignPoint.Update.Time";

        /// <summary>
        /// Static readonly rather than const because the value comes from a method call; it
        /// resolves to the add-in prefix followed by ".DesignSetCacheSize".
        /// </summary>
        public static readonly string DesignSetCacheSize = BuildDesignXplorerKey("DesignSetCacheSize");

        public static readonly string PreferenceShowAdvancedOptions = BuildDesignXplorerKey("Preference", "ShowAdvancedOptions");

        /// <summary>
        /// Carries no prefix; the key is used exactly as written.
        /// </summary>
        public static readonly string GARSPredictedErrorPercentage = "GARS.PredictedError.Percentage";

        public static string BuildDesignXplorerKey(string key)
        {
            return string.Format("{0}.{1}", DesignXplorerKey, key);
        }

        /// <summary>
        /// Calls with one to three arguments bind to the fixed overloads; for example
        /// ("Preference", "ShowAdvancedOptions") yields
        /// "Workbench.Addins.DX.Preference.ShowAdvancedOptions".
        /// </summary>
        public static string BuildDesignXplorerKey(string key1, string key2)
        {
            return string.Format("{0}.{1}.{2}", DesignXplorerKey, key1, key2);
        }

        public static string BuildDesignXplorerKey(string key1, string key2, string key3)
        {
            return string.Format("{0}.{1}.{2}.{3}", DesignXplorerKey, key1, key2, key3);
        }

        /// <summary>
        /// Used for four or more parts or an explicit array; each part is appended after a dot, and
        /// an empty array returns just the prefix.
        /// </summary>
        public static string BuildDesignXplorerKey(params string[] keys)
        {
            StringBuilder sb = new StringBuilder(DesignXplorerKey);
            foreach (string key in keys)
            {
                sb.AppendFormat(".{0}", key);
            }
            return sb.ToString();
        }

        public static string BuildKey(string key1, string key2)
        {
            return string.Format("{0}.{1}", key1, key2);
        }

        /// <summary>
        /// Tests thresholds from the largest down, so the first match wins: a count of 12 fails the
        /// tests for 55, 35, 20 and 15, passes count &gt; 10 and gets
        /// ".GreaterThan10AndLessThanOrEqualTo15".
        /// </summary>
        public static string BuildKeyForModifiedFibonacciSequence(string baseKey, int count)
        {
            //based on current Fibonacci sequence [3,5,10,15,20,35,55]
            if (count > 55)
                //most of the points are greater than max of Fibonacci sequence
                return string.Format("{0}.GreaterThan55", baseKey);
            else if (count > 35)
                return string.Format("{0}.GreaterThan35AndLessThanOrEqualTo55", baseKey);
            else if (count > 20)
                return string.Format("{0}.GreaterThan20AndLessThanOrEqualTo35", baseKey);
            else if (count > 15)
                return string.Format("{0}.GreaterThan15AndLessThanOrEqualTo20", baseKey);
            else if (count > 10)
                return string.Format("{0}.GreaterThan10AndLessThanOrEqualTo15", baseKey);
            else if (count > 5)
                return string.Format("{0}.GreaterThan5AndLessThanOrEqualTo10", baseKey);
            else if (count > 3)
                return string.Format("{0}.GreaterThan3AndLessThanOrEqualTo5", baseKey);

            // Counts of 3 or less reach here; 0 and any negative count fall to the default and
            // yield ".0".
            switch (count)
            {
                case 3: return string.Format("{0}.3", baseKey);
                case 2: return string.Format("{0}.2", baseKey);
                case 1: return string.Format("{0}.1", baseKey);
                default: return string.Format("{0}.0", baseKey);
            }
        }
    }
}
