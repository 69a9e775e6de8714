/*
 * Static helpers for the ICUtility class that turn XML tag names into display labels, read and
 * write an integer "ModelId" property on the mesh entity linked to a solver setup container, and
 * parse numeric strings. Both mesh id methods follow the same path: resolve the system from the
 * container, find its "Mesh" component container, take the first "MechanicalModel" reference under
 * a read lock, then query or set the property. The static fields hold values shared across the
 * whole partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {
        private static string _fluentDirectory = "";
        public static string _browseDirectory = "";
        private static bool _keyGridPanelOpenFlag = false;
        public static bool _keyGridLoadFirstTime = false;
        private static Dictionary<String, String> _qauntityToUnit = new Dictionary<string, string>();
        private static Dictionary<String, String> _variableToQauntity = new Dictionary<string, string>();
        public static string lErrorMessage = "";
        /// <summary>
        /// Script fragment that binds a variable ICEDS to the App of the applet "DSApplet".
        /// </summary>
        public static string lMeshCommandString = "var ICEDS = WB.AppletList.Applet(\"DSApplet\").App; ";
        public static double _sperkRadiusConvFactor = 3.3;

        /// <summary>
        /// Three known tags get fixed labels. Any other tag is rewritten step by step, so
        /// "Cylinder_Bore-Parameter" becomes "Cylinder_Bore|Parameter" and then "Cylinder
        /// Bore|Parameter".
        /// </summary>
        internal static string GetDictioryNameforXMLTag(string lXML)
        {
            string lstr = lXML;
            switch (lXML)
            {
                case "fuel_carbon_number-nox-":
                    return "Fuel Carbon Number(Nox)";
                case "fuel_carbon_number-soot-":
                    return "Fuel Carbon Number(Soot)";
                case "h-c_ratio":
                    return "H/C Ratio";
            }
            if (lstr.Contains("Parameter"))
            {
                lstr = lstr.Replace("-Parameter", "|Parameter");
            }
            if (lstr.Contains("EQN"))
            {
                lstr = lstr.Replace("EQN-", "EQN|");
            }
            if (lstr.Contains("iso"))
            {
                // "a-iso-b" becomes "a<iso>b".
                lstr = lstr.Replace("-iso-", "<iso>");
            }

            // Underscores become spaces only after the hyphen markers have been turned into
            // separators.
            lstr = lstr.Replace("_", " ");
            return lstr;
        }

        /// <summary>
        /// Returns -1 when the setup has no system, the mesh reference is null or the property read
        /// fails, and otherwise returns the stored model id.
        /// </summary>
        internal static int GetMeshModelerId(DataContainerReference ICESolverSetup, IProtectedContext context)
        {
            int value = -1;
            var mechModel = Addin.GetSystemReferenceFromContainerReference(context, ICESolverSetup);
            DataContainerReference container = null;

            if (mechModel == null)
            {
                return value;
            }

            container = GetContainerForSystemComponentQuery.InvokeAndWait(context, mechModel, "Mesh");

            DataReference mesh;

            // The lock is held only for the lookup, and the property query runs after it is
            // released.
            using (context.ContainerReadLock(container))
            {
                // There should be only one item of a container type on a container.
                mesh = context.Project.GetDataReferencesByType(container, "MechanicalModel")[0];
            }

            if (mesh == null)
            {
                return value;
            }

            // The query can return null or throw; either way the default value is returned.
            try
            {
                value = (int)GetEntityPropertyQuery.InvokeAndWait(context, mesh, "ModelId");
            }
            catch (Exception)
            {
                value = -1;
            }

            return value;
        }

        /// <summary>
        /// Uses the same lookup as GetMeshModelerId. If no system or mesh is found, it returns
        /// without storing anything and without signalling the caller.
        /// </summary>
        internal static void SetMeshModelerId(DataContainerReference ICESolverSetup, IProtectedContext context, int Id)
        {
            var mechModel = Addin.GetSystemReferenceFromContainerReference(context, ICESolverSetup);
            DataContainerReference container = null;

            if (mechModel == null)
            {
                return;
            }

            container = GetContainerForSystemComponentQuery.InvokeAndWait(context, mechModel, "Mesh");

            DataReference mesh;
            using (context.ContainerReadLock(container))
            {
                mesh = context.Project.GetDataReferencesByType(container, "MechanicalModel")[0];
            }
            if (mesh == null)
            {
                return;
            }
            try
            {
                // A failing command is passed on, so the caller knows that the id was not stored.
                SetEntityPropertyCommand.InvokeAndWait(context, mesh, "ModelId", Id);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static double ConvertToDblICE(string lString)
        {
            // Invariant culture makes "3.5" parse as 3.5 whatever the machine's locale. A comma is
            // read as a group separator, not as a decimal point.
            return double.Parse(lString, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static int ConvertToIntICE(string lString)
        {
            // Parses with the current culture's rules, unlike ConvertToDblICE, and throws a
            // FormatException on text such as "2.0".
            return int.Parse(lString);
        }
    }
}
