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
    /// Classe n°43: *MAT_ELASTIC_PLASTIC_HYDRO
    /// </summary>
    public class MatElasticPlasticHydro : Material, IKeyWord
    {
        /// <summary>
        /// Field layout: type, card field name and column width. It must match GetDefinition2 in
        /// both order and names.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        //--------------------  CONSTRUCTEUR ------------------
        static MatElasticPlasticHydro()
        {
            // Eight width-10 fields form one 80-column line.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                new Tuple<Type, string, int>(typeof(long), "ID", 10),
                new Tuple<Type, string, int>(typeof(double), "ro", 10),
                new Tuple<Type, string, int>(typeof(double), "G", 10),
                new Tuple<Type, string, int>(typeof(double), "sigy", 10),
                new Tuple<Type, string, int>(typeof(double), "eh", 10),
                new Tuple<Type, string, int>(typeof(double), "pc", 10),
                new Tuple<Type, string, int>(typeof(double), "fs", 10),
                new Tuple<Type, string, int>(typeof(double), "charl", 10)
            };

        }

        #region Definition avec Property

        // type -> variable -> taillelilgne
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list; any change to it is seen by all instances.
            return Mydef;
        }

        /// <summary>
        /// ro;640;0E100;0E200;  Mass density </para>
        /// </summary>
        /// De Type double
        public double ro { get; set; }

        /// <summary>
        /// G;10;0E101;0E201;  Elastic shear modulus </para>
        /// </summary>
        /// De Type double
        public double G { get; set; }

        /// <summary>
        /// sigy;20;0E102;0E202;  Yield stress  after failure, set to 1.0E + 9Pa and will be adjusted according  to the damage </para>
        /// </summary>
        /// De Type double
        public double sigy { get; set; }

        /// <summary>
        /// eh;30;0E103;0E203;  Hardeing modulus </para>
        /// </summary>
        /// De Type double
        public double eh { get; set; }

        /// <summary>
        /// pc;40;0E104;0E204;  Cutoff pressure at which no resistance to cracking occur </para>
        /// </summary>
        /// De Type double
        public double pc { get; set; }

        /// <summary>
        /// fs;50;0E105;0E205;  Maximum effective plastic strain beyond which material falls under pure hydrodynamic regime </para>
        /// </summary>
        /// De Type double
        public double fs { get; set; }

        /// <summary>
        /// charl;60;0E106;0E206;  Characterisitc length for material-lookup </para>
        /// </summary>
        /// De Type double
        public double charl { get; set; }

        #endregion

        #region Functions taken from base class

        /// <summary>
        /// Render UserSetting options necessary for each type of Material . Like Smooth Strain-Tensor for MatThermalHydro
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// Keyword name matching the header written by ToString.
        /// </summary>
        public List<string> Names
        {
            get { return _names; }
        }

        readonly List<string> _names = new List<string>
        {
            "*MAT_ELASTIC_PLASTIC_HYDRO"
        };

        /// <summary>
        /// The setter replaces this instance's option list outright.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        #endregion


       public override string ToString()
       {
           // Header first, then field values. This class implements IKeyWord only, so it has no
           // Create or capability queries, and every field must be set by the caller.
           return "*MAT_ELASTIC_PLASTIC_HYDRO\n" + KeyWordExtensionMethodClass.writeDyna(this); 
       }

        /// <summary>
        /// Lazy getters that read the current property values. They must list the same fields in
        /// the same order as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 10), 
                Tuple.Create<Func<object>, string, int>(()=> ro, "ro", 10), 
                Tuple.Create<Func<object>, string, int>(()=> G, "G", 10), 
                Tuple.Create<Func<object>, string, int>(()=> sigy, "sigy", 10), 
                Tuple.Create<Func<object>, string, int>(()=> eh, "eh", 10), 
                Tuple.Create<Func<object>, string, int>(()=> pc, "pc", 10), 
                Tuple.Create<Func<object>, string, int>(()=> fs, "fs", 10), 
                Tuple.Create<Func<object>, string, int>(()=> charl, "charl", 10) 
            };
        }
    }
}
