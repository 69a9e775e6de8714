using Melmedex.ACT.Interfaces.Analysis;

namespace LSDynaSolverExtension
{
    using System;
    

    internal static class DataObjectExtension
    {
        /// <summary>
        /// The comparison is case-sensitive; any state other than exactly "valid", including null,
        /// gives false.
        /// </summary>
        public static Boolean Active(this IDataObject obj)
        {
            return (String)obj.PropertyValue("State") == "valid";
        }

        /// <summary>
        /// The object's state as the editor names it ("valid", "invalid", "suppressed", ...).
        /// </summary>
        public static String State(this IDataObject obj, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api)
        {
            return (String)obj.PropertyValue("State");
        }
    }
}
