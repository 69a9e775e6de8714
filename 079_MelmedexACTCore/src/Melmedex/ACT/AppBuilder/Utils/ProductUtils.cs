/*
 * Converts between product names and ProductEnum values in both directions. The XML names
 * "Project" and "Study" map to Workbench and AIM, and other products use their enum names.
 */
using System;

namespace Melmedex.ACT.AppBuilder.Utils
{
    public static class ProductUtils
    {
        public static ProductEnum StringToEnum(string context)
        {
            if (context == "Project")
            {
                context = "Workbench";
            }

            if (context == "Study")
            {
                context = "AIM";
            }

            // Matching ignores case, so "FLUENT" gives Fluent, and the "project" and "study" cases
            // cover any casing the exact remaps above miss. A null context throws here.
            switch (context.ToLower())
            {
                case "project":
                case "workbench": return ProductEnum.Workbench;
                case "study":
                case "aim": return ProductEnum.AIM;
                case "spaceclaim": return ProductEnum.SpaceClaim;
                case "mechanical": return ProductEnum.Mechanical;
                case "designmodeler": return ProductEnum.DesignModeler;
                case "electronicsdesktop": return ProductEnum.ElectronicsDesktop;
                case "fluent": return ProductEnum.Fluent;
                // Unrecognized names, including an empty string, yield Unknown rather than
                // throwing.
                default: return ProductEnum.Unknown;
            }
        }

        /// <summary>
        /// In the XML, the products don't exactly match the enum
        /// </summary>
        public static string EnumToXmlContext(ProductEnum e)
        {
            
            if (e == ProductEnum.AIM)
            {
                return "Study";
            }

            if (e == ProductEnum.Workbench)
            {
                return "Project";
            }
            // Other values use their enum name, so Fluent gives "Fluent", which StringToEnum maps
            // back to Fluent.
            return e.ToString();
        }
    }
}
