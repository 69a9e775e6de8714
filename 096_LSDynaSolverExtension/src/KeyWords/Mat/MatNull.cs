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
    /// Classe n°2: *MAT_NULL
    /// </summary>
    public class MatNull : Material, IMaterialKeyWord
    {
        /// <summary>
        /// Field layout shared by every instance: type, card field name and column width. Its order
        /// must match GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        //--------------------  CONSTRUCTEUR ------------------
        static MatNull()
        {
            // Eight fields of width 10 make one 80-column card line.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                new Tuple<Type, string, int>(typeof(long), "ID", 10),
                new Tuple<Type, string, int>(typeof(double), "ro", 10),
                new Tuple<Type, string, int>(typeof(double), "pc", 10),
                new Tuple<Type, string, int>(typeof(double), "mu", 10),
                new Tuple<Type, string, int>(typeof(double), "terod", 10),
                new Tuple<Type, string, int>(typeof(double), "cerod", 10),
                new Tuple<Type, string, int>(typeof(double), "ym", 10),
                new Tuple<Type, string, int>(typeof(double), "pr", 10)
            };

        }

        #region Definition avec Property

        // type -> variable -> taillelilgne
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list itself, so changing it affects every instance.
            return Mydef;
        }

        /// <summary>
        /// ro;640;0E100;0E200;Mass Density. </para>
        /// </summary>
        /// De Type double
        public double ro { get; set; }

        /// <summary>
        /// pc;10;0E101;0E201;Cutoff Pressure (Tensile) at which no element stiffness is calculated (optional). </para>
        /// </summary>
        /// De Type double
        public double pc { get; set; }

        /// <summary>
        /// mu;20;0E102;0E202;Dynamic Viscosity coefficient (optional). </para>
        /// </summary>
        /// De Type double
        public double mu { get; set; }

        /// <summary>
        /// terod;30;0E103;0E203;Optional for *CONTROL_ALE use. Tensor viscosity damping values in N/m2s. </para>
        /// </summary>
        /// De Type double
        public double terod { get; set; }

        /// <summary>
        /// cerod;40;0E104;0E204;Optional for *CONTROL_ALE use. Rotational viscosity damping values in N/m2s. </para>
        /// </summary>
        /// De Type double
        public double cerod { get; set; }

        /// <summary>
        /// ym;50;0E105;0E205;Young’s Modulus (optional). Used to calculate the suggested bulk viscosity if it is set to zero in the air material </para>
        /// </summary>
        /// De Type double
        public double ym { get; set; }

        /// <summary>
        /// pr;60;0E106;0E206;Poisson’s Ratio (optional). Used to calculate the suggested bulk viscosity if it is set to zero in the air material </para>
        /// </summary>
        /// De Type double
        public double pr { get; set; }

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
        /// Single keyword name, the same text ToString writes as the header.
        /// </summary>
        readonly List<string> _names = new List<string>
        {
            "*MAT_NULL"
        };

        /// <summary>
        /// The setter swaps the whole options list for this instance.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        #endregion


       public override string ToString()
       {
           // The header line comes first, then the fields in GetDefinition2 order.
           return "*MAT_NULL\n" + KeyWordExtensionMethodClass.writeDyna(this); 
       }

        #region Functions og IMaterialKeyWord

        public string DeviatoriqueBehavior
        {
            get { return ""; }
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

        public bool NeedEos
        {
            // A null material has no pressure response of its own, so the card needs an equation
            // of state alongside it.
            get { return true; }
        }

        public bool HasOwnFailureModel
        {
            get { return false; }
        }

        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            // Density is the only property Create reads, so it is enough for a full definition.
            return material.HasDensity();
        }

        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Left empty because no curve is referenced by this card.
        /// </summary>
        public void SetCurveId(int id, int curveid)
        {
        }

        /// <summary>
        /// Only ro is taken from the material. pc, mu, terod, cerod, ym and pr keep their default
        /// of 0, and ID is not set.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            MatNull matNew = new MatNull()
            {
                ro = material.GetDensity(),
            };
            return matNew;
        }

        #endregion

        /// <summary>
        /// Getters are evaluated lazily against the current property values. Order and names must
        /// match Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ro, "ro", 10), 
                Tuple.Create<Func<object>, string, int>(()=> pc, "pc", 10), 
                Tuple.Create<Func<object>, string, int>(()=> mu, "mu", 10), 
                Tuple.Create<Func<object>, string, int>(()=> terod, "terod", 10), 
                Tuple.Create<Func<object>, string, int>(()=> cerod, "cerod", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ym, "ym", 10), 
                Tuple.Create<Func<object>, string, int>(()=> pr, "pr", 10) 
            };
        }
    }
}
