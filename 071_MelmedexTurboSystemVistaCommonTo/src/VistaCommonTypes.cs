/*
 * Defines option enumerations for the turbomachinery design and analysis tools, grouped as nested
 * types inside classes that hold nothing else, so each class only scopes its enums. Each enum
 * carries a Spec attribute whose OptionLabels give display texts in the order the members are
 * declared, and every member has an explicit value. Several enum names repeat across classes:
 * BMunitsType, EtaType, PreswirlType, EtaCorrelType and BladeType. Their values line up in some
 * pairs and not in others, so any cast between same-named enums must be checked member by member.
 */
using System.Linq;

using Melmedex.Core.DataSpecs;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public class VistaCommonTypes
    {
        #region Datamodel types

        #region EntityProperty types

        /// <summary>
        /// The values jump (1, 3, 4, 6, 7), so a label's position is not the member's value: the
        /// third label, mm, belongs to value 4. No member is 0, so default(BMunitsType) is an
        /// unnamed value.
        /// </summary>
        [Spec(OptionLabels = new string[] {
                                "m",
                                "cm",
                                "mm",
                                "in",
                                "ft" })]
        public enum BMunitsType
        {
            // The member for the in label is called inches because in is a C# keyword and can't be
            // used as an identifier without the @ prefix.
            m = 1,
            cm = 3,
            mm = 4,
            inches = 6,
            ft = 7
        };

        /// <summary>
        /// Chooses whether tip clearance is given relative to vane height (Ratio, 0) or as a direct
        /// value (User, 1).
        /// </summary>
        [Spec(OptionLabels = new string[] {
                                "Tip clearance/vane height",
                                "Tip clearance" })]
        public enum ClearanceType
        {
            Ratio = 0,
            User = 1
        };

        [Spec(OptionLabels = new string[] {
                                "Automatic",
                                "User specified" })]
        public enum ImpellerLengthType
        {
            Automatic = 0,
            User = 1
        };

        [Spec(OptionLabels = new string[] {
                                "Unshrouded impeller",
                                "Shrouded impeller"})]
        public enum ImpellerType
        {
            Unshrouded = 0,
            Shrouded = 1
        };

        [Spec(OptionLabels = new string[] {
                                "Machined",
                                "Cast"})]
        public enum RoughnessType
        {
            Machined = 0,
            Cast = 1
        };
        #endregion
        #endregion
    }

    #region Flow System types

    /// <summary>
    /// The PreswirlType here has the same three members and values as
    /// VistaCCDOptionTypes.PreswirlType, which adds linear as 3. A value cast from this enum names
    /// the same swirl law there, but a 3 cast back has no member here.
    /// </summary>
    public class TurboSetupTypes
    {
        //Enumerations for values on System level
        [Spec(OptionLabels = new string[] { "Main blade only",
                                        "Main blade + 1 splitter",
                                        "Main blade + 2 splitters" })]
        public enum ComponentConfigType
        {
            // The value counts the splitters beside the main blade: 0, 1 or 2.
            ImpellerMainOnly = 0,
            ImpellerOneSplitter = 1,
            ImpellerTwoSplitters = 2
        };

        [Spec(OptionLabels = new string[] { "constant angle", "free vortex", "solid body rotation" })]
        public enum PreswirlType
        {
            constant = 0,
            free = 1,
            forced = 2,
        };
    }

    /// <summary>
    /// Its EtaCorrelType and the one in VistaCCDOptionTypes both use 0 and 1 but name different
    /// correlations, so 0 is Suhrmann here and CaseyRobinson there.
    /// </summary>
    public class VistaRTDOptionTypes
    {
        [Spec(OptionLabels=new string[] {
                                "Suhrmann",
                                "Baines"})]
        public enum EtaCorrelType
        {
            Suhrmann = 0,
            Baines = 1
        };

        [Spec(OptionLabels=new string[] {	
                                "User defined",
                                "Correlation"})]
        public enum EtaType
        {
            User = 0,
            Correlation = 1
        };

        [Spec(OptionLabels=new string[] {
                                "Absolute",
                                "Relative"})]
        public enum ExitAngleType
        {
            Absolute = 0,
            Relative = 1
        };

        /// <summary>
        /// Gas properties come from air (0), an air/fuel ratio (AFR, 1) or fixed values (2).
        /// </summary>
        [Spec(OptionLabels=new string[] {
                                "Air",
                                "Air/Fuel ratio",
                                "Fixed values"})]
        public enum GasPropType
        {
            Air = 0,
            AFR = 1,
            Fixed = 2
        };

        [Spec(OptionLabels=new string[] {	
                                "Absolute",
                                "Relative"})]
        public enum InletAngleType
        {
            Absolute = 0,
            Relative = 1,
            Calculated = 2
        };

        [Spec(OptionLabels=new string[] {	
                                "General",
                                "Radial"})]
        public enum SpanwiseDistributionType
        {
            General = 0,
            Radial = 1
        };
    }

    /// <summary>
    /// Its BMunitsType keeps only mm and inches, with the same values 4 and 6 as
    /// VistaCommonTypes.BMunitsType, so a cast either way keeps these two units. Casting m (1) from
    /// that enum gives an unnamed value here, and default is again unnamed because no member is 0.
    /// </summary>
    public class VistaCPDOptionTypes
    {
        [Spec(OptionLabels=new string[] {
                                "mm",
                                "in"})]
        public enum BMunitsType
        {
            mm = 4,
            inches = 6
        };

        /// <summary>
        /// Automatic is 0; the other four pick which efficiency is calculated, in label order from
        /// hydraulic (1) to overall pump (4).
        /// </summary>
        [Spec(OptionLabels=new string[] {
                                "Automatic",
                                "Hydraulic efficiency calculated",
                                "Volumetric efficiency calculated",
                                "Mechanical efficiency calculated",
                                "Overall pump efficiency calculated"})]
        public enum EffType
        {
            Automatic = 0,
            Hydraulic = 1,
            Volumetric = 2,
            Mechanical = 3,
            Pump = 4
        };

        /// <summary>
        /// The hub leading-edge angle comes from a cotangent (0) or cosine (1) relation to the
        /// shroud, or is user defined (2).
        /// </summary>
        [Spec(OptionLabels=new string[] {
                                "Cotangent, relative to shroud",
                                "Cosine, relative to shroud",
                                "User defined"})]
        public enum HubLEBetaType
        {
            Cot = 0,
            Cos = 1,
            User = 2
        };

        [Spec(OptionLabels = new string[] {
                                "Coupled to Volute",
                                "Isolated impeller"})]
        public enum ImpellerExportType
        {
            Coupled = 0,
            Isolated = 1
        };

        [Spec(OptionLabels=new string[] {
                                "Incidence",
                                "Beta"})]
        public enum InletBetaType
        {
            Incidence = 0,
            Beta = 1
        };

        [Spec(OptionLabels=new string[] {
                                "Specified incidence",	
                                "Specified blade angle"})]
        public enum ShrLEBetaType
        {
            Incidence = 0,
            User = 1
        };

        /// <summary>
        /// The tip diameter is found automatically (0), from a head coefficient (1) or given
        /// directly (2).
        /// </summary>
        [Spec(OptionLabels=new string[] {
                                "Automatic",
                                "From head coefficient",
                                "User defined"})]
        public enum TipDiamType
        {
            Automatic = 0,
            HeadCoeff = 1,
            User = 2
        };

        [Spec(OptionLabels=new string[] {
                                "Elliptic & circular X-sect",
                                "Rectangular X-sect"})]
        public enum VoluteType
        {
            Elliptic = 0,
            Rectangular = 1
        };
    }

    public class VistaCCDOptionTypes
    {

        [Spec(OptionLabels=new string[] { "Vaned", "Vaneless"})]
        public enum DiffuserType
        {
            Vaned = 0,
            Vaneless = 1
        };

        [Spec(OptionLabels=new string[] {
                                "Casey-Robinson",
                                "Casey-Marty",
                                "Rodgers"})]
        public enum EtaCorrelType
        {
            CaseyRobinson = 0,
            CaseyMarty = 1,
            Rodgers = 2
        };

        [Spec(OptionLabels=new string[] {
                                "Link to stage",
                                "User specified"})]
        public enum EtaImpType
        {
            LinkToStage = 0,
            User = 1
        };

        /// <summary>
        /// Matches VistaRTDOptionTypes.EtaType member for member (User 0, Correlation 1), so a cast
        /// between the two keeps the meaning.
        /// </summary>
        [Spec(OptionLabels=new string[] {	
                                "User defined",
                                "Correlation"})]
        public enum EtaType
        {
            User = 0,
            Correlation = 1
        };

        /// <summary>
        /// Says how a user-given efficiency is read: isentropic (0) or polytropic (1).
        /// </summary>
        [Spec(OptionLabels=new string[] {	
                                "Isentropic", 
                                "Polytropic"})]
        public enum EtaUserType
        {
            Isentropic = 0,
            Polytropic = 1
        };

        /// <summary>
        /// The members are lowercase; 0 means incidence is specified and 1 means choke is
        /// specified.
        /// </summary>
        [Spec(OptionLabels = new string[] {
                                "specified incidence",
                                "specified choke"})]
        public enum IncidenceType
        {
            incidence = 0,
            choke = 1
        };

        [Spec(OptionLabels = new string[] {
                                "Sutherland (air)",
                                "User specified"})]
        public enum NuUserType
        {
            Sutherland = 0,
            User = 1
        };

        [Spec(OptionLabels = new string[] {
                                "Correlation",
                                "User specified" })]
        public enum PIFType
        {
            Correlation = 0,
            User = 1
        };

        [Spec(OptionLabels = new string[] { "constant angle", "free vortex", "solid body rotation", "linear variation of Vw" })]
        public enum PreswirlType
        {
            constant = 0,
            free = 1,
            forced = 2,
            linear = 3
        };

        /// <summary>
        /// The shroud diameter is set directly (0), from the vane inlet angle (1) or optimised (2).
        /// </summary>
        [Spec(OptionLabels = new string[] {
                                "Diameter",
                                "Vane inlet angle",
                                "Optimise diameter" })]
        public enum ShroudDiameterType
        {
            Diameter = 0,
            Angle = 1,
            Optimum = 2
        };

        /// <summary>
        /// The stacking is radial (0), or uses a blade angle from a tangent (1) or sine (2)
        /// relation.
        /// </summary>
        [Spec(OptionLabels = new string[] {
                                "Radial",
                                "Beta from Tan",
                                "Beta from Sin"})]
        public enum StackingType
        {
            Radial = 0,
            Tan = 1,
            Sin = 2
        };
    }

    /// <summary>
    /// This BladeType and the one in VistaAFDAnalysisOptionTypes share labels and values (IGV 0,
    /// Rotor 1, OGV 2), so a cast between them keeps the blade row.
    /// </summary>
    public class VistaAFDDesignOptionTypes
    {
        [Spec(OptionLabels = new string[] { 
                                "IGV", 
                                "Rotor", 
                                "OGV" } )]
        public enum BladeType
        {
            IGV = 0,
            Rotor = 1,
            OGV = 2
        };
    }

    public class VistaAFDAnalysisOptionTypes
    {
        [Spec(OptionLabels = new string[] { 
                                "IGV", 
                                "Rotor", 
                                "OGV" } )]
        public enum BladeType
        {
            IGV = 0,
            Rotor = 1,
            OGV = 2
        };
    }
    #endregion
}
