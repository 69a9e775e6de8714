namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// LSDynaSolver contact formulation.
    /// </summary>
    public enum ContactFormulation
    {
        /// <summary>
        /// General contact.
        /// </summary>
        [Description("Automatic General Contact")]
        AG = 0,

        /// <summary>
        /// Nodes To Surface.
        /// </summary>
        [Description("Automatic Nodes To Surface Contact")]
        ANTS = 1,

        /// <summary>
        /// Single surface.
        /// </summary>
        [Description("Automatic Single Surface Contact")] 
        ASSC = 2,

        /// <summary>
        /// Single surface 2D.
        /// </summary>
        [Description("Automatic 2D Single Surface Contact")] 
        ASS2D = 3,
        
        /// <summary>
        /// Surface To surface.
        /// </summary>
        [Description("Automatic Surface To Surface Contact")]
        ASTS = 4,
        
        /// <summary>
        /// DrawBead Contact.
        /// </summary>
        [Description("Drawbead Contact")]
        Drawbead = 5,

        /// <summary>
        /// Eroding Nodes To Surface.
        /// </summary>
        [Description("Eroding Nodes To Surface Contact")]
        ENTS = 6,

        /// <summary>
        /// Eroding single surface contact.
        /// </summary>
        [Description("Eroding Single Surface Contact")]
        ESS = 7,

        /// <summary>
        /// Eroding Surface To Surface.
        /// </summary>
        [Description("Eroding Surface To Surface Contact")]
        ESTS = 8,

        /// <summary>
        /// Nodes To Surface For Forming Problems.
        /// </summary>
        [Description("Forming Nodes To Surface Contact")]
        FNTS = 9,

        /// <summary>
        /// Forming One Way Contact.
        /// </summary>
        [Description("Forming One Way Surface To Surface Contact")]
        FOSS = 10,

        /// <summary>
        /// Forming Surface To Surface.
        /// </summary>
        [Description("Forming Surface To Surface Contact")]
        FSTS = 11,
        
        /// <summary>
        /// Nodes To Surface.
        /// </summary>
        [Description("Nodes To Surface Contact")]
        NTS = 12,

        /// <summary>
        /// One Way Surface To Surface.
        /// </summary>
        [Description("One Way Surface To Surface Contact")]
        OSTS = 13,

        /// <summary>
        /// Rigid Nodes To Rigid Body Contact.
        /// </summary>
        [Description("Rigid Nodes To Rigid Body Contact")]
        RNTR = 14,

        /// <summary>
        /// Rigid Body To Rigid Body One Way.
        /// </summary>
        [Description("Rigid Body To Rigid Body (One Way) Contact")]
        ROTR = 15,

        /// <summary>
        /// Single edge.
        /// </summary>
        [Description("Single Edge Contact")]
        SE = 16,

        /// <summary>
        /// Single surface contact.
        /// </summary>
        [Description("Single Surface Contact")]
        SS = 17,

        /// <summary>
        /// Surface To Surface.
        /// </summary>
        [Description("Surface To Surface Contact")]
        STS = 18,
        
        /// <summary>
        /// Tied Nodes To Surface.
        /// </summary>
        [Description("Tied Nodes To Surface Contact")]
        TDNS = 19,

        /// <summary>
        /// Tied Shell Edge To Surface.
        /// </summary>
        [Description("Tied Shell Edge to Surface Contact")]
        TSES = 20,

        /// <summary>
        /// Tied Surface To Surface.
        /// </summary>
        [Description("Tied Surface To Surface Contact")]
        TDSS = 21,

        /// <summary>
        /// Tiebreak Nodes To Surface.
        /// </summary>
        [Description("Tiebreak Nodes To Surface Contact")]
        TNTS = 22,

        /// <summary>
        /// Tiebreak Surface To Surface.
        /// </summary>
        [Description("Tiebreak Surface To Surface Contact")]
        TSTS = 23
    }
}
