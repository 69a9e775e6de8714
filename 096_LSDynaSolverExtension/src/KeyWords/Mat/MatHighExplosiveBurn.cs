using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension;


namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Classe n°1: *MAT_HIGH_EXPLOSIVE_BURN
    /// </summary>
    public class MatHighExplosiveBurn : Material, IMaterialKeyWord
    {
        /// <summary>
        /// Field layout shared by every instance: value type, card field name and column width. Its
        /// order is the order fields appear on the card and must match GetDefinition2 entry for
        /// entry.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        //--------------------  CONSTRUCTEUR ------------------
        static MatHighExplosiveBurn()
        {
            // Eight fields of width 10 fill one 80-column card line.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                new Tuple<Type, string, int>(typeof(long), "ID", 10),
                new Tuple<Type, string, int>(typeof(double), "ro", 10),
                new Tuple<Type, string, int>(typeof(double), "d", 10),
                new Tuple<Type, string, int>(typeof(double), "pcj", 10),
                new Tuple<Type, string, int>(typeof(double), "beta", 10),
                new Tuple<Type, string, int>(typeof(double), "k", 10),
                new Tuple<Type, string, int>(typeof(double), "g", 10),
                new Tuple<Type, string, int>(typeof(double), "sigy", 10)
            };

        }

        #region Definition avec Property
        // type -> variable -> taillelilgne
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, not a copy, so a caller that changes it changes the
            // layout for every instance.
            return Mydef;
        }

        /// <summary>
        /// ro;640;0E100;0E200;The calculated pressure can be viewed as the pressure in the high explosive and the pressure in the void area.</para>
        /// </summary>
        /// De Type double
        public double ro { get; set; }

        /// <summary>
        /// d;1880;0E101;0E201;This is the detonation velocity. For PBX-9501, the detonation velocity is 8.8E+05 mm/sec. </para>
        /// </summary>
        /// De Type double
        public double d { get; set; }

        /// <summary>
        /// pcj;1040;0E102;0E202;The density of the high explosive must be placed in field RO; and its initial pressure must be placed in field PCJ. </para>
        /// </summary>
        /// De Type double
        public double pcj { get; set; }

        /// <summary>
        /// beta;-;0E103;0E203;For the standard JWL Equation Of State, field BETA=1 </para>
        /// This option can also be used with beta burn first order and second order too. </para>
        /// In those cases, use the flags IFail and JFail below </para>
        /// </summary>
        /// De Type double
        public double beta { get; set; }

        /// <summary>
        /// k;800;0E104;0E204;Burn function (DEF=1). </para>
        /// BETA = 0.0    Programmed Burn. </para>
        /// BETA < 0.    First order burn </para>
        /// BETA >0.0    Second order burn. </para>
        /// DEF<0.0    Honrad(Hornrad  not spelled correctly.) HORN(radius,N), e.g., HORN(r,3) </para>
        /// DEF>0.0    Table function number </para>
        /// 1    r(t/k) </para>
        /// 2    1-r(t/k) </para>
        /// 3    1-(1-r(t/k))**limit </para>
        /// 4    1-abs(2r(t/k)-1) </para>
        /// 5    min(r(t/k),2-r(t/k) </para>
        /// 6    (r(t/k))**limit </para>
        /// 7    (1-r(t/k))**limit </para>
        /// 8    1-r(t/k))/0.5, 0.5<r(t/k) <1 </para>
        /// 0, 0<r(t/k)<=0.5 </para>
        /// 9    user defined function using the programming interface </para>
        /// </summary>
        /// De Type double
        public double k { get; set; }

        /// <summary>
        /// g;0;0E105;0E205;This is the burn front growth rate. If G=0.0 (default) the detonation point is assumed to be somewhere in burn location defined in the *INITIAL_DETONATION </para>
        /// card </para>
        /// </summary>
        /// De Type double
        public double g { get; set; }

        /// <summary>
        /// sigy;0;0E106;0E206;Yield Stress in the burned gas- probably from 2000-10000 kbar but can be observed to pull on the "burned" gas at 20,30 kbar. </para>
        /// </summary>
        /// De Type double
        public double sigy { get; set; }

        #endregion

        #region Functions taken from base class

        /// <summary>
        /// Render UserSetting options necessary for each type of Material . Like Smooth Strain-Tensor for MatThermalHydro
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// Keyword names this class answers to; a single entry matching the header that ToString
        /// writes.
        /// </summary>
        public List<string> Names
        {
            get { return _names; }
        }

        readonly List<string> _names = new List<string>
        {
            "*MAT_HIGH_EXPLOSIVE_BURN"
        };

        /// <summary>
        /// User-setting options for this instance; the setter replaces the whole list rather than
        /// merging into it.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        #endregion


       public override string ToString()
       {
           // The keyword header goes on its own line, followed by the field text that writeDyna
           // builds from this instance.
           return "*MAT_HIGH_EXPLOSIVE_BURN\n" + KeyWordExtensionMethodClass.writeDyna(this); 
       }

        #region Functions og IMaterialKeyWord

        public string DeviatoriqueBehavior
        {
            get { return "Explosive"; }
        }

        public string StrengthModel
        {
            get { return ""; }
        }

        public string PlasticityMethod
        {
            get { return ""; }
        }

        public string FailureModel
        {
            get { return ""; }
        }

        public bool HasTemperatureDependency
        {
            get { return false; }
        }

        /// <summary>
        /// Burn material carries no pressure response of its own, so an equation of state must be
        /// paired with it.
        /// </summary>
        public bool NeedEos
        {
            get { return true; }
        }

        public bool HasOwnFailureModel
        {
            get { return false; }
        }

        /// <summary>
        /// Density is checked, and so are the three JWL properties that Create reads.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            return material.HasDensity()
                && material.GetPropertyForJWL(JWLPropertiesEnum.DetonationVelocity).Any()
                && material.GetPropertyForJWL(JWLPropertiesEnum.ChapmanJougetPressure).Any()
                && material.GetPropertyForJWL(JWLPropertiesEnum.DetonationBulkModulus).Any();
        }

        /// <summary>
        /// Accepted for every body type.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Left empty because this card references no curve.
        /// </summary>
        public void SetCurveId(int id, int curveid)
        {
        }

        /// <summary>
        /// Returns a new instance; the current one is left unchanged. ID is not set here.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            // Takes the first entry of each JWL property. k is filled from the detonation bulk
            // modulus. beta, g and sigy are not set and are written as 0.
            MatHighExplosiveBurn matNew = new MatHighExplosiveBurn()
            {
                ro = material.GetDensity(),
                d = material.GetPropertyForJWL(JWLPropertiesEnum.DetonationVelocity)[0],
                pcj = material.GetPropertyForJWL(JWLPropertiesEnum.ChapmanJougetPressure)[0],
                k = material.GetPropertyForJWL(JWLPropertiesEnum.DetonationBulkModulus)[0],
            };
            return matNew;
        }

        #endregion

        /// <summary>
        /// Getters read the live property values each time they are called. Names and widths must
        /// stay aligned with Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ro, "ro", 10), 
                Tuple.Create<Func<object>, string, int>(()=> d, "d", 10), 
                Tuple.Create<Func<object>, string, int>(()=> pcj, "pcj", 10), 
                Tuple.Create<Func<object>, string, int>(()=> beta, "beta", 10), 
                Tuple.Create<Func<object>, string, int>(()=> k, "k", 10), 
                Tuple.Create<Func<object>, string, int>(()=> g, "g", 10), 
                Tuple.Create<Func<object>, string, int>(()=> sigy, "sigy", 10) 
            };
        }
    }
}
