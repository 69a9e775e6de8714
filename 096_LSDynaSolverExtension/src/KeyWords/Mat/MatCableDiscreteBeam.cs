/*
 * Builds the cable discrete-beam material keyword as an ordered list of fields. GetDefinition
 * returns a shared static layout of field type, name and width. GetDefinition2 pairs the same
 * names and widths with getters over this instance. ToString prints the keyword name on its own
 * line and then whatever writeDyna produces, so both lists must stay in the same order.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatCableDiscreteBeam : Material, IKeyWord
    {
        #region overwrite dans la classe mere

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double ro { get; set; }
        public double E { get; set; }
        public Int64 lcid { get; set; }
        public string unused1 { get; set; }
        #endregion

        private List<string> _options = new List<string>();
        /// <summary>
        /// Built once by the static constructor and shared by every instance; callers get this same
        /// list object, not a copy.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatCableDiscreteBeam()
        {

            // Five entries whose widths total 80; each name and width must match the matching
            // entry in GetDefinition2.
            Mydef = new  List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "ro", 10),
                Tuple.Create(typeof (Double), "E", 10),
                Tuple.Create(typeof (Int64), "lcid", 10),
                Tuple.Create(typeof (string), "unused1", 40)
            };
        }

        private readonly List<string> _names = new List<string> { "*MAT_CABLE_DISCRETE_BEAM" };
        public List<string> Names
        {
            get { return _names; }
        }

        public List<string> Options { get { return _options; } set { _options = value; } }

        public override string ToString()
        {
            return "*MAT_CABLE_DISCRETE_BEAM" + "\n" + this.writeDyna();
        }

        /// <summary>
        /// Returns a fresh instance rather than filling this one: only density and modulus come
        /// from the material, so lcid stays 0 and unused1 stays null.
        /// </summary>
        public IKeyWord Create(IMaterial material)
        {
            var mat = new MatCableDiscreteBeam
             {
                 ro = material.GetDensity(),
                 E = material.E()
             };
            return mat;
        }
        /// <summary>
        /// Accepts a curve id and does nothing with it; lcid is not touched here.
        /// </summary>
        public void SetCurveId(int myid)
        {}

        /// <summary>
        /// Each lambda reads its property when it is invoked, not when the list is built, so later
        /// assignments still appear in the output.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => ID), "ID", 10),
                Tuple.Create(new Func<object>(() => ro), "ro", 10),
                Tuple.Create(new Func<object>(() => E), "E", 10),
                Tuple.Create(new Func<object>(() => lcid), "lcid", 10),
                Tuple.Create(new Func<object>(() => unused1), "unused1", 40)
            };
        }
    }
}
