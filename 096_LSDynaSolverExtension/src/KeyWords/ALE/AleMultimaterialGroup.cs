/*
 * Describes one fixed-width keyword card whose three fields, psid, idtype and unused1, take 10, 10
 * and 60 columns, 80 in all. GetDefinition gives each field's type, name and width, and
 * GetDefinition2 pairs the same names and widths, in the same order, with getters for the current
 * values. ToString writes the keyword header line and then whatever writeDyna produces for this
 * instance.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.ALE
{
    public class AleMultimaterialGroup : IKeyWord

    {
        private List<string> _options = new List<string>();

        /// <summary>
        /// *ALE_MULTI-MATERIAL_GROUP
        /// </summary>
        private readonly List<string> _names = new List<string>()
            {
                "*ALE_MULTI-MATERIAL_GROUP"
            };

        /// <summary>
        /// Built once by the static constructor and shared by every instance. GetDefinition hands
        /// out this same list object, so a caller that modifies it changes the definition for all
        /// instances.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        static AleMultimaterialGroup()
        {
            Mydef = new List<Tuple<Type, string, int>>
                {
                    Tuple.Create(typeof(long), "psid", 10),
                    Tuple.Create(typeof(long), "idtype", 10),
                    Tuple.Create(typeof(string), "unused1", 60)
                };
        }

        /// <inheritdoc />
        /// <returns></returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <inheritdoc />
        /// <returns></returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list is built on each call. Each lambda captures this and reads its property
            // only when invoked, so a value changed after the call is still seen. The names and
            // widths must stay in step with Mydef.
            return new List<Tuple<Func<object>, string, int>>()
                {
                    Tuple.Create<Func<object>, string, int>(()=>psid, "psid", 10),
                    Tuple.Create<Func<object>, string, int>(()=>idtype, "idtype", 10),
                    Tuple.Create<Func<object>, string, int>(()=>unused1, "unused1", 60)
                };
        }

        /// <inheritdoc />
        /// <returns></returns>
        public List<string> Names => _names;

        /// <inheritdoc />
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// ID defining a group of *PART_MULTI-MATERIAL_ALE or part sets IDs (see PSIDTYP field).
        /// </summary>
        public long psid { get; set; }

        /// <summary>
        /// Type of id (EQ.0: PSID is a *PART_MULTI-MATERIAL_ALE, EQ.1: PSID is a *SET_PART_MULTI-MATERIAL_ALE).
        /// </summary>
        public long idtype { get; set; }

        /// <summary>
        /// Unused.
        /// </summary>
        public string unused1 { get; set; }

        /// <inheritdoc />
        /// <returns></returns>
        public override string ToString()
        {
            // The header ends in a newline so that the field data starts on its own line.
            string result = "*ALE_MULTI-MATERIAL_GROUP\n";
            return result + this.writeDyna();
        }
    }
}
