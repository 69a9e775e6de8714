/*
 * Maps an engineering-data material onto the LS-DYNA keyword card named in _names.
 * IsCompletelyDefinedBy tests whether the source material has the needed density, elasticity and
 * plasticity values. Create then copies those values into a fresh instance and picks the hardening
 * rule code from the material's "Hardening Type" qualifier. Each field is described twice, in the
 * same order: by the shared static Mydef (type, name, column width) and by GetDefinition2 (getter,
 * name, width). ToString writes a header line followed by the output of writeDyna, and
 * setCoordinateSystemId, if called after Create, overwrites aopt on the returned instance.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// An instance plays two roles: one acts as a factory through Create, and each instance Create
    /// returns holds the values that are written out.
    /// </summary>
    public class Mat3ParameterBarlat2 : global::LSDynaSolverExtension.FEM.Material, IOrientedMaterialKeyWord
    {

        /// <summary>
        /// Built once in the static constructor and shared by every instance; GetDefinition hands
        /// out this same list object, so a change made through it is seen by all instances.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        static Mat3ParameterBarlat2()
        {
            // The widths add up to 80 in each run of entries. The first three runs are 8 × 10, the
            // fourth is unused2's 30 plus five tens, and the last is 8 × 10 again, so the 38
            // entries fill five 80-column groups.
            Mydef = new List<Tuple<Type, string, int>>
            {
                 Tuple.Create(typeof(long),"ID",10 ),
                 Tuple.Create(typeof(double),"ro",10 ),
                 Tuple.Create(typeof(double),"E",10 ),
                 Tuple.Create(typeof(double),"pr",10 ),
                 Tuple.Create(typeof(long),"hr",10 ),
                 Tuple.Create(typeof(double),"k",10 ),
                 Tuple.Create(typeof(double),"n",10 ),
                 Tuple.Create(typeof(long),"iter",10 ),
                 Tuple.Create(typeof(double),"m",10 ),
                 Tuple.Create(typeof(double),"r00",10 ),
                 Tuple.Create(typeof(double),"r45",10 ),
                 Tuple.Create(typeof(double),"r90",10 ),
                 Tuple.Create(typeof(long),"lcid",10 ),
                 Tuple.Create(typeof(double),"e0",10 ),
                 Tuple.Create(typeof(double),"spi",10 ),
                 Tuple.Create(typeof(double),"p3",10 ),
                 Tuple.Create(typeof(long),"aopt",10 ),
                 Tuple.Create(typeof(double),"c",10 ),
                 Tuple.Create(typeof(double),"p",10 ),
                 Tuple.Create(typeof(long),"vlcid",10 ),
                 Tuple.Create(typeof(string),"unused1",10 ),
                 Tuple.Create(typeof(double),"pb",10 ),
                 Tuple.Create(typeof(double),"nlp",10 ),
                 Tuple.Create(typeof(double),"htb",10 ),
                 Tuple.Create(typeof(string),"unused2",30 ),
                 Tuple.Create(typeof(double),"a1",10 ),
                 Tuple.Create(typeof(double),"a2",10 ),
                 Tuple.Create(typeof(double),"a3",10 ),
                 Tuple.Create(typeof(double),"htc",10 ),
                 Tuple.Create(typeof(double),"htd",10 ),
                 Tuple.Create(typeof(double),"v1",10 ),
                 Tuple.Create(typeof(double),"v2",10 ),
                 Tuple.Create(typeof(double),"v3",10 ),
                 Tuple.Create(typeof(double),"d1",10 ),
                 Tuple.Create(typeof(double),"d2",10 ),
                 Tuple.Create(typeof(double),"d3",10 ),
                 Tuple.Create(typeof(double),"beta",10 ),
                 Tuple.Create(typeof(double),"htflag",10 )
            };

        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Values Create does not set (iter, lcid, spi, p3, vlcid, pb, nlp, htb, htc, htd, htflag,
        /// a1–a3, v1–v3, d1–d3) keep their type defaults: 0 for the numbers and null for unused1
        /// and unused2.
        /// </summary>
        public double ro { get; set; }
        public double E { get; set; }
        public double pr { get; set; }
        public long hr { get; set; }
        public double k { get; set; }
        public double n { get; set; }
        public long iter { get; set; }
        public double m { get; set; }
        public double r00 { get; set; }
        public double r45 { get; set; }
        public double r90 { get; set; }
        public long lcid { get; set; }
        public double e0 { get; set; }
        public double spi { get; set; }
        public double p3 { get; set; }
        /// <summary>
        /// Set only by setCoordinateSystemId, which stores the negated id; it stays 0 otherwise.
        /// </summary>
        public long aopt { get; set; }
        public double c { get; set; }
        public double p { get; set; }
        public long vlcid { get; set; }
        public string unused1 { get; set; }
        public double pb { get; set; }
        public double nlp { get; set; }
        public double htb { get; set; }
        public string unused2 { get; set; }
        public double a1 { get; set; }
        public double a2 { get; set; }
        public double a3 { get; set; }
        public double htc { get; set; }
        public double htd { get; set; }
        public double v1 { get; set; }
        public double v2 { get; set; }
        public double v3 { get; set; }
        public double d1 { get; set; }
        public double d2 { get; set; }
        public double d3 { get; set; }
        public double beta { get; set; }
        public double htflag { get; set; }

        readonly List<string> _names = new List<string>()
        {
            "*MAT_3-PARAMETER_BARLAT2",
        };
        /// <summary>
        /// The Options setter replaces this list with the caller's own list object, and the getter
        /// returns the live list, so callers can also add to it in place.
        /// </summary>
        private List<string> _options = new List<string>();

        public List<string> Names
        {
            get { return _names; }
        }

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// This and the descriptor properties below return constants that do not depend on any
        /// field value; StrengthModel is virtual so a subclass can report a different name.
        /// </summary>
        public string DeviatoriqueBehavior
        {
            get { return "Isotropic"; }
        }

        public virtual string StrengthModel
        {
            get { return "3 Parameter Barlat Hardening"; }
        }


        public string PlasticityMethod
        {
            get { return "Exponential"; }
        }

        public string FailureModel
        {
            get { return ""; }
        }

        public bool HasTemperatureDependency
        {
            get { return false; }
        }

        public bool NeedEos
        {
            get { return false; }
        }

        public bool HasOwnFailureModel
        {
            get { return false; }
        }

        /// <summary>
        /// Density and elasticity are checked, and so are the plasticity values read in Create.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api)
        {
            // Short-circuits: if density or elasticity is missing, the plasticity lookup is
            // skipped. The nine properties listed are exactly the ones Create reads at index 0.
            // The hardening-type qualifier is not checked, because Create accepts any value there.
            return material.HasDensityAndElasticity()
                && material.HasPlasticityValues(PlasticityProperties.HardeningConstantK,
                    PlasticityProperties.HardeningExponentn, PlasticityProperties.BarlatExponent,
                    PlasticityProperties.LankfordParameter0, PlasticityProperties.LankfordParameter45,
                    PlasticityProperties.LankfordParameter90, PlasticityProperties.StrainRateConstantC,
                    PlasticityProperties.StrainRateConstantP, PlasticityProperties.InitialYieldStrain);
        }

        /// <summary>
        /// Accepts every body type without reading any of its arguments.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Create attaches no curve to this keyword, so there is nothing to renumber and the call
        /// leaves the object unchanged.
        /// </summary>
        public void SetCurveId(int id, int curveid)
        {

        }

        /// <summary>
        /// Builds and returns a new instance instead of filling this one. Each plasticity property
        /// is taken from element 0 of the returned list, so this relies on every list having at
        /// least one entry, which is what IsCompletelyDefinedBy tests for.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            // beta is fixed at 1 whatever the source material holds, and ID is not assigned here.
            var mm = new Mat3ParameterBarlat2()
            {
                ro = material.GetDensity(),
                E = material.E(),
                pr = material.pr(),
                k = material.GetpropertyForPlasticity(PlasticityProperties.HardeningConstantK)[0],
                n = material.GetpropertyForPlasticity(PlasticityProperties.HardeningExponentn)[0],
                beta = 1,
                m = material.GetpropertyForPlasticity(PlasticityProperties.BarlatExponent)[0],
                r00 = material.GetpropertyForPlasticity(PlasticityProperties.LankfordParameter0)[0],
                r45 = material.GetpropertyForPlasticity(PlasticityProperties.LankfordParameter45)[0],
                r90 = material.GetpropertyForPlasticity(PlasticityProperties.LankfordParameter90)[0],
                c = material.GetpropertyForPlasticity(PlasticityProperties.StrainRateConstantC)[0],
                p = material.GetpropertyForPlasticity(PlasticityProperties.StrainRateConstantP)[0],
                e0 = material.GetpropertyForPlasticity(PlasticityProperties.InitialYieldStrain)[0]
            };
            // The comparison is exact and case-sensitive. "Swift" gives hr 2, "Gosh" gives hr 5,
            // and anything else, null included, leaves hr at 0.
            var hardeningType = material.GetqualifierForPlasticity("Hardening Type");
            if (hardeningType == "Swift")
            {
                mm.hr = 2;
            }
            else if (hardeningType == "Gosh")
            {
                mm.hr = 5;
            }
            return mm;
        }

        /// <summary>
        /// Stores the id negated, e.g. id 7 gives aopt -7 and id 0 gives 0. Create does not call
        /// this, so the caller runs it on the instance Create returned.
        /// </summary>
        public void setCoordinateSystemId(long id)
        {
            aopt = -id;
        }

        /// <summary>
        /// A header line ending in a newline, followed by the field values as produced by
        /// writeDyna.
        /// </summary>
        public override string ToString()
        {
            var s = "*MAT_3-PARAMETER_BARLAT\n";
            s += this.writeDyna();
            return s;
        }

        /// <summary>
        /// Builds a new list on each call. Each getter reads its property when invoked, not when
        /// the list is built, so values changed later still show up. Names, order and widths match
        /// Mydef entry for entry, with ID coming from the base class.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=>ID,"ID",10 ),
                Tuple.Create<Func<object>, string, int>(()=>ro,"ro",10 ),
                Tuple.Create<Func<object>, string, int>(()=>E,"E",10 ),
                Tuple.Create<Func<object>, string, int>(()=>pr,"pr",10 ),
                Tuple.Create<Func<object>, string, int>(()=>hr,"hr",10 ),
                Tuple.Create<Func<object>, string, int>(()=>k,"k",10 ),
                Tuple.Create<Func<object>, string, int>(()=>n,"n",10 ),
                Tuple.Create<Func<object>, string, int>(()=>iter,"iter",10 ),
                Tuple.Create<Func<object>, string, int>(()=>m,"m",10 ),
                Tuple.Create<Func<object>, string, int>(()=>r00,"r00",10 ),
                Tuple.Create<Func<object>, string, int>(()=>r45,"r45",10 ),
                Tuple.Create<Func<object>, string, int>(()=>r90,"r90",10 ),
                Tuple.Create<Func<object>, string, int>(()=>lcid,"lcid",10 ),
                Tuple.Create<Func<object>, string, int>(()=>e0,"e0",10 ),
                Tuple.Create<Func<object>, string, int>(()=>spi,"spi",10 ),
                Tuple.Create<Func<object>, string, int>(()=>p3,"p3",10 ),
                Tuple.Create<Func<object>, string, int>(()=>aopt,"aopt",10 ),
                Tuple.Create<Func<object>, string, int>(()=>c,"c",10 ),
                Tuple.Create<Func<object>, string, int>(()=>p,"p",10 ),
                Tuple.Create<Func<object>, string, int>(()=>vlcid,"vlcid",10 ),
                Tuple.Create<Func<object>, string, int>(()=>unused1,"unused1",10 ),
                Tuple.Create<Func<object>, string, int>(()=>pb,"pb",10 ),
                Tuple.Create<Func<object>, string, int>(()=>nlp,"nlp",10 ),
                Tuple.Create<Func<object>, string, int>(()=>htb,"htb",10 ),
                Tuple.Create<Func<object>, string, int>(()=>unused2,"unused2",30 ),
                Tuple.Create<Func<object>, string, int>(()=>a1,"a1",10 ),
                Tuple.Create<Func<object>, string, int>(()=>a2,"a2",10 ),
                Tuple.Create<Func<object>, string, int>(()=>a3,"a3",10 ),
                Tuple.Create<Func<object>, string, int>(()=>htc,"htc",10 ),
                Tuple.Create<Func<object>, string, int>(()=>htd,"htd",10 ),
                Tuple.Create<Func<object>, string, int>(()=>v1,"v1",10 ),
                Tuple.Create<Func<object>, string, int>(()=>v2,"v2",10 ),
                Tuple.Create<Func<object>, string, int>(()=>v3,"v3",10 ),
                Tuple.Create<Func<object>, string, int>(()=>d1,"d1",10 ),
                Tuple.Create<Func<object>, string, int>(()=>d2,"d2",10 ),
                Tuple.Create<Func<object>, string, int>(()=>d3,"d3",10 ),
                Tuple.Create<Func<object>, string, int>(()=>beta,"beta",10 ),
                Tuple.Create<Func<object>, string, int>(()=>htflag,"htflag",10 )

    };
        }


    }
}
