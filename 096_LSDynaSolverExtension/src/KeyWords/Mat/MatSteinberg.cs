using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension;


namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Classe n°55: *MAT_STEINBERG
    /// </summary>
    public class MatSteinberg : Material, IMaterialKeyWord
    {
        /// <summary>
        /// Field layout with 32 fields of width 10, which is four full 80-column card lines. Order
        /// must match GetDefinition2 exactly, or values will land in the wrong columns.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        //--------------------  CONSTRUCTEUR ------------------
        static MatSteinberg()
        {
            // Eight entries per card line: ID to sigm, b to pc, spall to ec3, and ec4 to ec9.
            // Inserting or removing a field shifts every later field onto a different line or
            // column.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                new Tuple<Type, string, int>(typeof(long), "ID", 10),
                new Tuple<Type, string, int>(typeof(double), "ro", 10),
                new Tuple<Type, string, int>(typeof(double), "Go", 10),
                new Tuple<Type, string, int>(typeof(double), "sigo", 10),
                new Tuple<Type, string, int>(typeof(double), "beta", 10),
                new Tuple<Type, string, int>(typeof(double), "n", 10),
                new Tuple<Type, string, int>(typeof(double), "gama", 10),
                new Tuple<Type, string, int>(typeof(double), "sigm", 10),
                new Tuple<Type, string, int>(typeof(double), "b", 10),
                new Tuple<Type, string, int>(typeof(double), "bp", 10),
                new Tuple<Type, string, int>(typeof(double), "h", 10),
                new Tuple<Type, string, int>(typeof(double), "f", 10),
                new Tuple<Type, string, int>(typeof(double), "a", 10),
                new Tuple<Type, string, int>(typeof(double), "tmo", 10),
                new Tuple<Type, string, int>(typeof(double), "gamao", 10),
                new Tuple<Type, string, int>(typeof(double), "sa", 10),
                new Tuple<Type, string, int>(typeof(double), "pc", 10),
                new Tuple<Type, string, int>(typeof(double), "spall", 10),
                new Tuple<Type, string, int>(typeof(double), "rp", 10),
                new Tuple<Type, string, int>(typeof(double), "flag", 10),
                new Tuple<Type, string, int>(typeof(double), "mmn", 10),
                new Tuple<Type, string, int>(typeof(double), "mmx", 10),
                new Tuple<Type, string, int>(typeof(double), "ec0", 10),
                new Tuple<Type, string, int>(typeof(double), "ec1", 10),
                new Tuple<Type, string, int>(typeof(double), "ec2", 10),
                new Tuple<Type, string, int>(typeof(double), "ec3", 10),
                new Tuple<Type, string, int>(typeof(double), "ec4", 10),
                new Tuple<Type, string, int>(typeof(double), "ec5", 10),
                new Tuple<Type, string, int>(typeof(double), "ec6", 10),
                new Tuple<Type, string, int>(typeof(double), "ec7", 10),
                new Tuple<Type, string, int>(typeof(double), "ec8", 10),
                new Tuple<Type, string, int>(typeof(double), "ec9", 10)
            };

        }

        #region Definition avec Property
        // type -> variable -> taillelilgne
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, not a copy, so mutating it alters the layout for all
            // instances.
            return Mydef;
        }

        /// <summary>
        /// ro;640;0E100;0E200; Initial density</para>
        /// </summary>
        /// De Type double
        public double ro { get; set; }

        /// <summary>
        /// Go;1018;0E101;0E201; Useful only if model 2 (elastic, perfectly plastic) is invoked. Then GO is the shear modulus used in the </para>
        /// elastic </para>
        /// </summary>
        /// De Type double
        public double Go { get; set; }

        /// <summary>
        /// sigo;1890;0E102;0E202;Initial yield </para>
        /// </summary>
        /// De Type double
        public double sigo { get; set; }

        /// <summary>
        /// beta;fy;0E103;0E203; Material constant </para>
        /// </summary>
        /// De Type double
        public double beta { get; set; }

        /// <summary>
        /// n;-;0E104;0E204;Hardening constant </para>
        /// </summary>
        /// De Type double
        public double n { get; set; }

        /// <summary>
        /// gama;sigm 0E105;0E205;Material constant </para>
        /// </summary>
        /// De Type double
        public double gama { get; set; }

        /// <summary>
        /// sigm;30;0E106;0E206;Maximum yield. If input as zero,  it is assumed to be infinity </para>
        /// </summary>
        /// De Type double
        public double sigm { get; set; }

        /// <summary>
        /// b;40;0E107;0E207;Pressure multi-plier for Gby/BP. If input B as blank or zero, default is 0.5 </para>
        /// </summary>
        /// De Type double
        public double b { get; set; }

        /// <summary>
        /// bp;50;0E108;0E208;dG/dP </para>
        /// </summary>
        /// De Type double
        public double bp { get; set; }

        /// <summary>
        /// h;60;0E109;0E209;dG/dT </para>
        /// </summary>
        /// De Type double
        public double h { get; set; }

        /// <summary>
        /// f;70;0E110;0E210;dSigma/dP. If input as blank or zero, default is (85/Go)E-?4. </para>
        /// </summary>
        /// De Type double
        public double f { get; set; }

        /// <summary>
        /// a;80;0E111;0E211;dSigma/dT </para>
        /// </summary>
        /// De Type double
        public double a { get; set; }

        /// <summary>
        /// tmo;90;0E112;0E211;Melting Temperature </para>
        /// </summary>
        /// De Type double
        public double tmo { get; set; }

        /// <summary>
        /// gamao;100;0E113;0E213;Gruneisen ratio Yo </para>
        /// 
        /// treatment of the hardening portion if beta(material derviative)  is also equal to 0.0.  beta is stored  in the f1 array  with the other material constants. </para>
        /// </summary>
        /// De Type double
        public double gamao { get; set; }

        /// <summary>
        /// sa;110;0E114;0E214;First order correction to Gruneisen ratio   yo(usually  about 1 or 50)/v </para>
        /// </summary>
        /// De Type double
        public double sa { get; set; }

        /// <summary>
        /// pc;120;0E115;0E215;Cutoff pressure which no reisitance to cracking occur(significantly below material's true failure, used to avoid negative pressures) </para>
        /// </summary>
        /// De Type double
        public double pc { get; set; }

        /// <summary>
        /// spall;130;0E116;0E216;Sall pressure for treatment of death elements and their contribution to subelement pressures. </para>
        /// </summary>
        /// De Type double
        public double spall { get; set; }

        /// <summary>
        /// rp;140;0E117;0E217;Density at spall , RP=-1.E+30 , always. </para>
        /// </summary>
        /// De Type double
        public double rp { get; set; }

        /// <summary>
        /// flag;150;0E118;0E218; Solution flag </para>
        /// 1.0  Model 1, previous capability </para>
        /// 2.0  Elastic perfectly plastic - use GO as input shear modulus. </para>
        /// 3.0  Model 1, including effect of temperature. </para>
        /// </summary>
        /// De Type double
        public double flag { get; set; }

        /// <summary>
        /// mmn;160;0E119;0E219; </para>
        /// P<PCONS pressure dependency option </para>
        /// MMN>=0 Global curve or hardening parameter (ECi ?ECi+1) used throughout the range </para>
        /// </summary>
        /// De Type double
        public double mmn { get; set; }

        /// <summary>
        /// mmx;170;0E120;0E220; </para>
        /// MMX=-/0 Min and Max pressures </para>
        /// </summary>
        /// De Type double
        public double mmx { get; set; }

        /// <summary>
        /// ec0;180;0E121;0E221;Hardening parameter or yield stress for P=0 </para>
        /// </summary>
        /// De Type double
        public double ec0 { get; set; }

        /// <summary>
        /// ec1;190;0E122;0E222;Hardening parameter or yield stress for internal pressure P1 </para>
        /// </summary>
        /// De Type double
        public double ec1 { get; set; }

        /// <summary>
        /// ec2;200;0E123;0E223;Hardening parameter or yield stress for internal pressure P2 </para>
        /// </summary>
        /// De Type double
        public double ec2 { get; set; }

        /// <summary>
        /// ec3;210;0E124;0E224; </para>
        /// </summary>
        /// De Type double
        public double ec3 { get; set; }

        /// <summary>
        /// ec4;220;0E125;0E225; </para>
        /// </summary>
        /// De Type double
        public double ec4 { get; set; }

        /// <summary>
        /// ec5;230;0E126;0E226; </para>
        /// </summary>
        /// De Type double
        public double ec5 { get; set; }

        /// <summary>
        /// ec6;240;0E127;0E227; </para>
        /// </summary>
        /// De Type double
        public double ec6 { get; set; }

        /// <summary>
        /// ec7;250;0E128;0E228; </para>
        /// </summary>
        /// De Type double
        public double ec7 { get; set; }

        /// <summary>
        /// ec8;260;0E129;0E229; </para>
        /// </summary>
        /// De Type double
        public double ec8 { get; set; }

        /// <summary>
        /// ec9;270;0E130;0E230;Hardening parameter or yield stress for internal pressure P7. </para>
        /// </summary>
        /// De Type double
        public double ec9 { get; set; }

        #endregion

        #region Functions taken from base class

        /// <summary>
        /// Render UserSetting options necessary for each type of Material . Like Smooth Strain-Tensor for MatThermalHydro
        /// </summary>
        private List<string> _options = new List<string>();

        public List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Single keyword name, the same as the header in ToString.
        /// </summary>
        readonly List<string> _names = new List<string>
        {
            "*MAT_STEINBERG"
        };

        /// <summary>
        /// The setter replaces this instance's whole options list.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        #endregion


       public override string ToString()
       {
           // Header line, then the four card lines built from the field values.
           return "*MAT_STEINBERG\n" + KeyWordExtensionMethodClass.writeDyna(this); 
       }

        #region Functions og IMaterialKeyWord

        public string DeviatoriqueBehavior
        {
            get { return "Isotropic"; }
        }

        public string StrengthModel
        {
            // The text reported to callers for the strength model this card represents.
            get { return "Steinberg Guinan Strength"; }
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
            // Reported as false, even though tmo is filled from the material.
            get { return false; }
        }

        public bool NeedEos
        {
            // Strength alone gives no pressure response, so an equation of state must accompany
            // this card.
            get { return true; }
        }

        public bool HasOwnFailureModel
        {
            get { return false; }
        }

        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            // Accepted only for 3D solid bodies; every other body type is rejected.
            if (bodytype == GeoBodyTypeEnum.GeoBodySolid)
                return true;
            return false;
        }

        /// <summary>
        /// Left empty because this card references no curve.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {
        }

        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            // Density and the six plasticity properties read by Create are checked; shear modulus
            // is not.
            return material.HasDensity()
                && HasPlasticityValue(material, PlasticityProperties.SteinbergGuinanDerivativedGbydP)
                && HasPlasticityValue(material, PlasticityProperties.SteinbergGuinanHardeningConst)
                && HasPlasticityValue(material, PlasticityProperties.SteinbergGuinanHardeningExponent)
                && HasPlasticityValue(material, PlasticityProperties.SteinbergGuinanMaxYieldStress)
                && HasPlasticityValue(material, PlasticityProperties.SteinbergGuinanMeltingTemperature)
                && HasPlasticityValue(material, PlasticityProperties.SteinbergGuinanYieldStress);
        }

        private static bool HasPlasticityValue(IMaterial material, PlasticityProperties property)
        {
            try
            {
                var value = material.GetpropertyForPlasticity(property)[0];
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public IMaterialKeyWord Create(IMaterial material)
        {
            // New instance; ID is not set here.
            MatSteinberg mat = new MatSteinberg();
            mat.ro = material.GetDensity();
            // For a material that is both elastic and deviatoric, the deviatoric shear modulus
            // assigned next overwrites this value. If neither holds, Go stays 0.
            if (material.IsElastic())
            {
                mat.Go = material.GetPropertyForElasticity(ElasticityProperties.ShearModulus)[0];
            }
            if (material.IsDeviatoric())
            {
                mat.Go = material.GetDeviatoriqueProperty(ShearBulkProperties.ShearModulus)[0];
            }
            // Each plasticity read takes the first entry of the property. Fields not read here
            // (gama, b, h, f, a, gamao, sa, pc, spall, rp, flag, mmn, mmx and ec0 to ec9) keep 0.
            mat.bp = material.GetpropertyForPlasticity(PlasticityProperties.SteinbergGuinanDerivativedGbydP)[0];
            mat.beta = material.GetpropertyForPlasticity(PlasticityProperties.SteinbergGuinanHardeningConst)[0];
            mat.n = material.GetpropertyForPlasticity(PlasticityProperties.SteinbergGuinanHardeningExponent)[0];
            mat.sigm = material.GetpropertyForPlasticity(PlasticityProperties.SteinbergGuinanMaxYieldStress)[0];
            mat.tmo = material.GetpropertyForPlasticity(PlasticityProperties.SteinbergGuinanMeltingTemperature)[0];
            mat.sigo = material.GetpropertyForPlasticity(PlasticityProperties.SteinbergGuinanYieldStress)[0];
            return mat;
        }

        #endregion

        /// <summary>
        /// Lazy getters over the current property values. All 32 entries must mirror Mydef in name
        /// and order.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ro, "ro", 10), 
                Tuple.Create<Func<object>, string, int>(()=> Go, "Go", 10), 
                Tuple.Create<Func<object>, string, int>(()=> sigo, "sigo", 10), 
                Tuple.Create<Func<object>, string, int>(()=> beta, "beta", 10), 
                Tuple.Create<Func<object>, string, int>(()=> n, "n", 10), 
                Tuple.Create<Func<object>, string, int>(()=> gama, "gama", 10), 
                Tuple.Create<Func<object>, string, int>(()=> sigm, "sigm", 10), 
                Tuple.Create<Func<object>, string, int>(()=> b, "b", 10), 
                Tuple.Create<Func<object>, string, int>(()=> bp, "bp", 10), 
                Tuple.Create<Func<object>, string, int>(()=> h, "h", 10), 
                Tuple.Create<Func<object>, string, int>(()=> f, "f", 10), 
                Tuple.Create<Func<object>, string, int>(()=> a, "a", 10), 
                Tuple.Create<Func<object>, string, int>(()=> tmo, "tmo", 10), 
                Tuple.Create<Func<object>, string, int>(()=> gamao, "gamao", 10), 
                Tuple.Create<Func<object>, string, int>(()=> sa, "sa", 10), 
                Tuple.Create<Func<object>, string, int>(()=> pc, "pc", 10), 
                Tuple.Create<Func<object>, string, int>(()=> spall, "spall", 10), 
                Tuple.Create<Func<object>, string, int>(()=> rp, "rp", 10), 
                Tuple.Create<Func<object>, string, int>(()=> flag, "flag", 10), 
                Tuple.Create<Func<object>, string, int>(()=> mmn, "mmn", 10), 
                Tuple.Create<Func<object>, string, int>(()=> mmx, "mmx", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec0, "ec0", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec1, "ec1", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec2, "ec2", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec3, "ec3", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec4, "ec4", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec5, "ec5", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec6, "ec6", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec7, "ec7", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec8, "ec8", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ec9, "ec9", 10) 
            };
        }
    }
}
