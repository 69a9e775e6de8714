/*
 * Builds the thermal-expansion add-on material keyword from an engineering-data material. Create
 * reads an isotropic, instantaneous expansion coefficient and either stores a single value in mult
 * or turns several points into a curve. SetCurveId later numbers that curve and links it through
 * lcid. The card fields are exposed twice, once as a static list of type, name and width entries
 * and once as getter closures, and ToString puts the keyword header in front of the writeDyna
 * output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.KeyWords.Define;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    using M = MaterialClassExtension;

    public class MatAddThermalExpansion : FEM.Material, IMaterialKeyWord
    {
        private List<string> _options = new List<string>();

        // define
        private readonly List<string> _names = new List<string> { "*MAT_ADD_THERMAL_EXPANSION" };

        /// <summary>
        /// Holds a single keyword name, which is the same header text that ToString writes.
        /// </summary>
        public List<string> Names => _names;

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// The header line and a newline come first, followed by whatever writeDyna produces for
        /// this instance.
        /// </summary>
        public override string ToString() => "*MAT_ADD_THERMAL_EXPANSION\n" + this.writeDyna();

        public String DeviatoriqueBehavior
        {
            get { return ""; }
        }
        public String StrengthModel
        {
            get { return ""; }
        }
        public String PlasticityMethod
        {
            get { return ""; }
        }
        /// <summary>
        /// This is the only descriptor here that returns non-empty text; the other three return
        /// empty strings.
        /// </summary>
        public String FailureModel
        {
            get { return "Plastic Strain Failure"; }
        }

        public bool HasTemperatureDependency
        {
            get { return false; }
        }
        public bool NeedEos
        {
            get { return false; }
        }
        public bool HasOwnFailureModel { get { return false; } }
        

        /// <summary>
        /// Only the presence of density and a thermal coefficient is checked here; the behavior and
        /// method of the coefficient are examined later in Create.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
            => M.HasDensity(material) && M.HasThermalCoefficient(material);
        /// <summary>
        /// Accepts every body type without looking at the material.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// With no curves this does nothing. Otherwise only the first curve gets the id, and lcid
        /// is set to the same value so the card refers to that curve.
        /// </summary>
        public void SetCurveId(int id, int curveid)
        {
            if (Curves.Any())
            {
                Curves[0].ID = id;
                lcid = Curves[0].ID;
            }
        }

        public IMaterialKeyWord Create(IMaterial material)
        {
             // All three multipliers start at 1, while lcid, lcidy and lcidz keep their default of
             // 0 unless they are set later.
             var mat = new MatAddThermalExpansion{mult = 1, multy = 1, multz = 1};
            if (M.HasThermalCoefficient(material))
            {
                var behavior = M.GetThermalCoefficientBehavior(material);
                var method = M.GetThermalCoefficientMethod(material);

                // For any other behavior or method, the material comes back with multipliers of 1
                // and no curve.
                if (behavior == "Isotropic" && method == "Instantaneous")
                {
                    var pts = M.GetIsotropicThermalCoefficientCurve(material, "Coefficient of Thermal Expansion");

                    // For example, three points give a three-point DefineCurve; mult stays 1 and
                    // lcid stays 0 until SetCurveId is called.
                    if (pts.Count > 1)
                    {
                        var def = new DefineCurve();
                        foreach (var pt in pts)
                            def.AddPoint(pt.Item1, pt.Item2);

                        mat.Curves.Add(def);
                    }
                    else if (pts.Count == 1)
                    {
                        // For example, a single point (20, 1.2e-5) gives mult = 1.2e-5, lcid = 0
                        // and no curve. With zero points, neither branch runs.
                        var alpha = pts[0].Item2;

                        mat.mult = alpha;
                        mat.lcid = 0;
                    }
                }
            }
            return mat;
        }


        /// <summary>
        /// The static layout list is shared by every instance, so it must not be changed.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;
        /* https://www.dynasupport.com/manuals/ls-dyna-manual-r11.0-vol-ii/mat */
        /* http://lsdyna.melmedex.com/mediawiki/index.php?title=Category:Material */

        private static readonly List <Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(long), "ID", 10),
            Tuple.Create(typeof(long), "lcid", 10),
            Tuple.Create(typeof(double), "mult", 10),
            Tuple.Create(typeof(long), "lcidy", 10),
            Tuple.Create(typeof(double), "multy", 10),
            Tuple.Create(typeof(long), "lcidz", 10),
            Tuple.Create(typeof(double), "multz", 10),
            Tuple.Create(typeof(string), "unused1", 10)


        };

        /// <summary>
        /// Each closure reads its property when it is invoked, so values set after this call still
        /// show up. The names and widths match Mydef entry for entry, and the 8 fields × 10
        /// characters make 80 in total.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<Object>, string, int>(() => ID, "ID", 10),
                Tuple.Create<Func<Object>, string, int>(() => lcid, "lcid", 10),
                Tuple.Create<Func<Object>, string, int>(() => mult, "mult", 10),
                Tuple.Create<Func<Object>, string, int>(() => lcidy, "lcidy", 10),
                Tuple.Create<Func<Object>, string, int>(() => multy, "multy", 10),
                Tuple.Create<Func<Object>, string, int>(() => lcidz, "lcidz", 10),
                Tuple.Create<Func<Object>, string, int>(() => multz, "multz", 10),
                Tuple.Create<Func<Object>, string, int>(() => unused1, "unused1", 10),
            };

        /// <summary>
        /// Create writes 0 here for a single constant coefficient, and SetCurveId overwrites it
        /// with the curve id.
        /// </summary>
        public long lcid { get; set; }
        public double mult { get; set; }
        public long lcidy { get; set; }
        public double multy { get; set; }
        public long lcidz { get; set; }
        public double multz { get; set; }
        
        /// <summary>
        /// Never assigned in this class, so it stays null unless a caller sets it.
        /// </summary>
        public string unused1 { get; set; }
        
    }
}
