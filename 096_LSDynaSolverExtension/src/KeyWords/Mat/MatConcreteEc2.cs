using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    using M = MaterialClassExtension;

    /// <summary>
    /// Maps engineering-data concrete properties onto one *MAT_CONCRETE_EC2 card; every field is
    /// written with a width of 10 characters, in the order given by Mydef.
    /// </summary>
    public class MatConcreteEc2 : FEM.Material, IMaterialKeyWord
    {
        // variables are completely freezed, the public member inside the class corresponds to the value on the description on the
        // lsdyna document

        // ID --> material id 
        // ro mass density
        // fc compressive strength
        // ft tensile strength
        // type of aggregate {{1 by default}, 2 calcareous, 3 non-thermally-sensitive, 4 lightweight, 5 fiber-reinforced, 
        //         6 non-thermally-sensitive with MacRae-Hunt algo for fiber-reinforced, 7 siliceous}
        // unitc unit conversion factor for stresses
        // ecuten ultimate strain in tension at full crack opening
        // fcc6 compressive strength at strain 6
        // esoft strain at which softening of concrete in compression starts
        // lchar characteristic length in inelastic deformations
        // mu friction coefficient
        // taumxf max frictional shear stress on crack planes
        // taumxc max through-thickness shear stress after cracking
        // ecragg strain parameter for aggregate interlock
        // aggsz average aggregate size
        // unitl unit length
        // ymreinf young's modulus of the reinforcement (EREINF)
        // prreinf poisson's ratio of the reinforcement (PREINF)
        // sureinf ultimate stress of reinforcement (FREINF) 
        // type of reinforcement, {{1 by default}: Hot rolled reinforcing steel (yield point at 2% straining), 2 cold worked reinforcing steel (yield point at 0.5% straining)}
        //          3 quenched and tempered prestressing steel, 4 cold worked prestressing steel
        // fracrx ratio of reinforcement area to concrete area in X axis
        // fracy ratio of reinforcement area to concrete area in Y axis
        // lcrsu load curve relating the yield stress of the reinforcement to the effective plastic strain rate, the yield stress must include the strength increase that results from straining the rebar. (VP parameter is replaced with this curve)
        // lcalps load curve relating the aging behavior parameter to time (OBSOLETE)
        // et36 young's modulus of the concrete (ECON)
        // prt36 poisson's ratio of the concrete 
        // ecut36 strain limit for the tensile strength (EUCON)
        // lcalpc load curve relating the aging parameter related to base concrete properties (OBSOLETE)
        // degrad damage parameter based on bond degradation since cracking
        // ishchk parameter to check the stability of the integration scheme
        // unlfac unloading stiffness factor
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(long), "ID", 10),
            Tuple.Create(typeof(double), "ro", 10),
            Tuple.Create(typeof(double), "fc", 10),
            Tuple.Create(typeof(double), "ft", 10),
            Tuple.Create(typeof(long), "typec", 10),
            Tuple.Create(typeof(double), "unitc", 10),
            Tuple.Create(typeof(double), "ecuten", 10),
            Tuple.Create(typeof(double), "fcc6", 10),
            Tuple.Create(typeof(double), "esoft", 10),
            Tuple.Create(typeof(double), "lchar", 10),
            Tuple.Create(typeof(double), "mu", 10),
            Tuple.Create(typeof(double), "taumxf", 10),
            Tuple.Create(typeof(double), "taumxc", 10),
            Tuple.Create(typeof(double), "ecragg", 10),
            Tuple.Create(typeof(double), "aggsz", 10),
            Tuple.Create(typeof(double), "unitl", 10),
            Tuple.Create(typeof(double), "ymreinf", 10),
            Tuple.Create(typeof(double), "prreinf", 10),
            Tuple.Create(typeof(double), "sureinf", 10),
            Tuple.Create(typeof(double), "typer", 10),
            Tuple.Create(typeof(double), "fracrx", 10),
            Tuple.Create(typeof(double), "fracy", 10),
            Tuple.Create(typeof(long), "lcrsu", 10),
            Tuple.Create(typeof(long), "lcalps", 10),
            Tuple.Create(typeof(double), "aopt", 10),
            Tuple.Create(typeof(double), "et36", 10),
            Tuple.Create(typeof(double), "prt36", 10),
            Tuple.Create(typeof(double), "ecut36", 10),
            Tuple.Create(typeof(long), "lcalpc", 10),
            Tuple.Create(typeof(double), "degrad", 10),
            Tuple.Create(typeof(long), "ishchk", 10),
            Tuple.Create(typeof(double), "unlfac", 10),

        };

        /// <summary>
        /// Gives the static field layout as type, name and width; its order must stay aligned with
        /// GetDefinition2, because the two lists describe the same card.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// Builds getters over the current property values, in the same order and with the same
        /// widths as Mydef, so each value lands in its matching column.
        /// </summary>
        public List<Tuple<Func<Object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<Object>, string, int>>
            {
                Tuple.Create<Func<Object>, string, int>(() => ID, "ID", 10),
                Tuple.Create<Func<Object>, string, int>(() => ro, "ro", 10),
                Tuple.Create<Func<Object>, string, int>(() => fc, "fc", 10),
                Tuple.Create<Func<Object>, string, int>(() => ft, "ft", 10),
                Tuple.Create<Func<Object>, string, int>(() => typec, "typec", 10),
                Tuple.Create<Func<Object>, string, int>(() => unitc, "unitc", 10),
                Tuple.Create<Func<Object>, string, int>(() => ecuten, "ecuten", 10),
                Tuple.Create<Func<Object>, string, int>(() => fcc6, "fcc6", 10),
                Tuple.Create<Func<Object>, string, int>(() => esoft, "esoft", 10),
                Tuple.Create<Func<Object>, string, int>(() => lchar, "lchar", 10),
                Tuple.Create<Func<Object>, string, int>(() => mu, "mu", 10),
                Tuple.Create<Func<Object>, string, int>(() => taumxf, "taumxf", 10),
                Tuple.Create<Func<Object>, string, int>(() => taumxc, "taumxc", 10),
                Tuple.Create<Func<Object>, string, int>(() => ecragg, "ecragg", 10),
                Tuple.Create<Func<Object>, string, int>(() => aggsz, "aggsz", 10),
                Tuple.Create<Func<Object>, string, int>(() => unitl, "unitl", 10),
                Tuple.Create<Func<Object>, string, int>(() => ymreinf, "ymreinf", 10),
                Tuple.Create<Func<Object>, string, int>(() => prreinf, "prreinf", 10),
                Tuple.Create<Func<Object>, string, int>(() => sureinf, "sureinf", 10),
                Tuple.Create<Func<Object>, string, int>(() => typer, "typer", 10),
                Tuple.Create<Func<Object>, string, int>(() => fracrx, "fracrx", 10),
                Tuple.Create<Func<Object>, string, int>(() => fracy, "fracy", 10),
                Tuple.Create<Func<Object>, string, int>(() => lcrsu, "lcrsu", 10),
                Tuple.Create<Func<Object>, string, int>(() => lcalps, "lcalps", 10),
                Tuple.Create<Func<Object>, string, int>(() => aopt, "aopt", 10),
                Tuple.Create<Func<Object>, string, int>(() => et36, "et36", 10),
                Tuple.Create<Func<Object>, string, int>(() => prt36, "prt36", 10),
                Tuple.Create<Func<Object>, string, int>(() => ecut36, "ecut36", 10),
                Tuple.Create<Func<Object>, string, int>(() => lcalpc, "lcalpc", 10),
                Tuple.Create<Func<Object>, string, int>(() => degrad, "degrad", 10),
                Tuple.Create<Func<Object>, string, int>(() => ishchk, "ishchk", 10),
                Tuple.Create<Func<Object>, string, int>(() => unlfac, "unlfac", 10),
            };

        /// <summary>
        /// Extra keyword options; starts empty, so by default the card title carries no suffix.
        /// </summary>
        private List<string> _options = new List<string>();

        public List<string> Names => _names;

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// The keyword header line comes first, then the fields formatted by writeDyna.
        /// </summary>
        public override string ToString() => "*MAT_CONCRETE_EC2\n" + this.writeDyna();

        #region Implementation of IMaterialKeyWord



        public String DeviatoriqueBehavior
        {
            get { return "Concrete EC2"; }
        }
        public String StrengthModel
        {
            get { return ""; }
        }
        public String PlasticityMethod
        {
            get { return ""; }
        }
        public String FailureModel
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
        public bool HasOwnFailureModel { get { return false; } }
       

        /// <summary>
        /// Density is checked, and so is every concrete property whose first entry Create reads.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
            => M.HasDensity(material)
               && new[]
               {
                   ConcretePropertiesEnum.CompressiveStrength, ConcretePropertiesEnum.TensileStressToCauseCracking,
                   ConcretePropertiesEnum.FractionOfReinforcmentInXAxis, ConcretePropertiesEnum.FractionOfReinforcmentInYAxis,
                   ConcretePropertiesEnum.YoungsModulusOfReinforcement, ConcretePropertiesEnum.PoissonRatioOfReinforcement,
                   ConcretePropertiesEnum.UltimateStressOfReinforcement, ConcretePropertiesEnum.StrainToFullyOpenAcrack,
                   ConcretePropertiesEnum.MaximumFrictionShearStressOnCrackPlanes,
                   ConcretePropertiesEnum.MaximumThroughThicknessShearStressAfterCracking,
                   ConcretePropertiesEnum.StrainParameterForAggregateInterlock, ConcretePropertiesEnum.YoungModulusOfConcrete,
                   ConcretePropertiesEnum.PoissonRatioOfConcrete
               }.All(prop => M.GetPropertyForConcrete(material, prop).Any());

        /// <summary>
        /// Only solid and sheet bodies accept this material; line bodies and any other body type
        /// are rejected.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            if (bodytype == GeoBodyTypeEnum.GeoBodySolid || bodytype == GeoBodyTypeEnum.GeoBodySheet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Left empty because this card gets no curve from Create; lcrsu, lcalps and lcalpc keep
        /// whatever value they already hold.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {
        }

        public double ro { get; set; }
        public double fc { get; set; }
        public double ft { get; set; }
        public long typec { get; set; }
        public double unitc { get; set; }
        public double ecuten { get; set; }
        public double fcc6 { get; set; }
        public double esoft { get; set; }
        public double lchar { get; set; }
        public double mu { get; set; }
        public double taumxf { get; set; }
        public double taumxc { get; set; }
        public double ecragg { get; set; }
        public double aggsz { get; set; }
        public double unitl { get; set; }
        public double ymreinf { get; set; }
        public double prreinf { get; set; }
        public double sureinf { get; set; }
        public double typer { get; set; }
        public double fracrx { get; set; }
        public double fracy { get; set; }
        public long lcrsu { get; set; }
        public long lcalps { get; set; }
        public double aopt { get; set; }
        public double et36 { get; set; }
        public double prt36 { get; set; }
        public double ecut36 { get; set; }
        public long lcalpc { get; set; }
        public double degrad { get; set; }
        public long ishchk { get; set; }
        public double unlfac { get; set; }
        #endregion

        /// <summary>
        /// A single keyword name; it matches the header written by ToString.
        /// </summary>
        readonly List<string> _names = new List<string> {"*MAT_CONCRETE_EC2"};

        /// <summary>
        /// Builds a new instance from the engineering-data material; the current instance is not
        /// changed.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            // convert from task unit into solver unit
            // whenever the precessing unit is modified, the GetPropertyForConcrete method needs to modified accordingly

            // get stuffs from eda

            var aggregate = M.GetqualifierForConcrete(material,"Concrete Aggregate Type");
            // Both qualifiers are plain strings, and each is matched exactly, with case, against
            // the labels in the switches below.
            var reinforcement = M.GetqualifierForConcrete(material, "Type of Reinforcement");

            // Zero is kept when a qualifier matches no case, so an unknown or missing label writes
            // 0 to typec or typer.
            var typeId = 0;
            var typeReinf = 0;
            switch (aggregate)
            {
                case "Siliceous":
                    typeId = 7;
                    break;
                case "Calcareous":
                    typeId = 2;
                    break;
                case "Non-thermally-sensitive":
                    typeId = 3;
                    break;
                case "Lightweight":
                    typeId = 4;
                    break;
                case "Fiber-reinforced":
                    typeId = 5;
                    break;
                case "Non-thermally-sensitive with Mander algorithm":
                    typeId = 6;
                    break;

            }

            // Labels map to 1 to 4, the reinforcement codes listed in the field comments above.
            switch (reinforcement)
            {
                case "Hot rolled reinforcing steel":
                    typeReinf = 1;
                    break;
                case "Cold worked reinforcing steel":
                    typeReinf = 2;
                    break;
                case "Quenched and tempered prestressing steel":
                    typeReinf = 3;
                    break;
                case "Cold worked prestressing steel":
                    typeReinf = 4;
                    break;
            }

            // Both units come from the DS_SOLV_NMM system, so unitc and unitl are expressed
            // relative to the solver's unit system.
            var densds = UnitsManager.GetQuantityUnitForUnitSystem("DS_SOLV_NMM", "Pressure");
            var lengthds = UnitsManager.GetQuantityUnitForUnitSystem("DS_SOLV_NMM", "Length");

            // Each concrete property call returns a sequence and only its first entry is used; an
            // empty result would throw here.
            var mat = new MatConcreteEc2()
            {
                ro = M.GetDensity(material),
                fc = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.CompressiveStrength)[0],
                ft = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.TensileStressToCauseCracking)[0],
                unitc = 1/UnitsManager.ConvertToUserUnit(1, densds, "Pressure"),
                unitl = 1/UnitsManager.ConvertToUserUnit(1, lengthds, "Length"),
                typec = typeId, typer = typeReinf,
                fracrx = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.FractionOfReinforcmentInXAxis)[0],
                fracy = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.FractionOfReinforcmentInYAxis)[0],
                ymreinf = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.YoungsModulusOfReinforcement)[0],
                prreinf = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.PoissonRatioOfReinforcement)[0],
                sureinf = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.UltimateStressOfReinforcement)[0],
                ecuten = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.StrainToFullyOpenAcrack)[0],
                taumxf = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.MaximumFrictionShearStressOnCrackPlanes)[0],
                taumxc = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.MaximumThroughThicknessShearStressAfterCracking)[0],
                ecragg = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.StrainParameterForAggregateInterlock)[0],
                et36 = M.GetPropertyForConcrete(material, ConcretePropertiesEnum.YoungModulusOfConcrete)[0],
                prt36= M.GetPropertyForConcrete(material, ConcretePropertiesEnum.PoissonRatioOfConcrete)[0],
            };
            return mat;
        }
    }
}
