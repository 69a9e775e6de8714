#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

#endregion

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// TemplatePropertyRetriever helps access to Template properties in CommandPluginCore
    /// </summary>
    public class TemplatePropertyRetriever
    {
        /// <summary>
        /// The SystemClass built by update() is never null after construction, so the property
        /// getters below rely on the constructor having run update().
        /// </summary>
        private IQueryContext context;
        private DataContainerReference container;
        private SystemClass systemClass;

        /// <summary>
        /// Constructor that computes all Template properties on construction
        /// </summary>
        /// <param name="context">function context</param>
        /// <param name="container">IMechFE</param>
        public TemplatePropertyRetriever(IQueryContext context, DataContainerReference container)
        {
            this.context = context;
            this.container = container;
            // update() throws InvalidOperationException when either argument is null, so a
            // retriever cannot be built without a container and a context.
            update();
        }

        /// <summary>
        /// Computes and returns a semi-colon delimited combination of Template attributes System.Type=X;System.Solver=Y;... that provide more context to motivate the Template.
        /// </summary>
        /// <param name="systemClass">System class</param>
        /// <returns>Combination of ACT attributes</returns>
        public static string GetDelimitedSystemTypeCombination(SystemClass systemClass)
        {
            return TemplateExpressionEvaluator.DelimitedAttributeCombination(systemClass);
        }

        /// <summary>
        /// Get the SystemClass from properties on the system
        /// </summary>
        /// <param name="allSystemProperties">Dictionary of all system properties</param>
        /// <returns></returns>
        public static SystemClass GetSystemClass(Dictionary<string, List<string>> allSystemProperties)
        {
            // Each of the three keys is always filled and "Any" is the fallback, so the returned
            // SystemClass always carries AnalysisType, PhysicsType and SolverType.
            Dictionary<string, string> allProperties = new Dictionary<string, string>();

            List<string> analysisType = new List<string>();
            // TryGetValue sets the out list to null when the key is absent, which is why every
            // branch checks for null before Count.
            allSystemProperties.TryGetValue("AnalysisType", out analysisType);
            if (analysisType != null && analysisType.Count > 0)
            {
                allProperties["AnalysisType"] = analysisType[0];
            }
            else
            {
                allProperties["AnalysisType"] = "Any";
            }

            List<string> physicsType = new List<string>();
            allSystemProperties.TryGetValue("PhysicsType", out physicsType);
            if (physicsType != null && physicsType.Count > 0)
            {
                allProperties["PhysicsType"] = physicsType[0];
            }
            else
            {
                // "Physics" is read only when "PhysicsType" is absent or empty. Only the first
                // entry of either list is used.
                allSystemProperties.TryGetValue("Physics", out physicsType);
                if (physicsType != null && physicsType.Count > 0)
                {
                    allProperties["PhysicsType"] = physicsType[0];
                }
                else
                {
                    allProperties["PhysicsType"] = "Any";
                }
            }

            List<string> solverType = new List<string>();
            allSystemProperties.TryGetValue("SolverType", out solverType);
            if (solverType != null && solverType.Count > 0)
            {
                allProperties["SolverType"] = solverType[0];
            }
            else
            {
                // Under "Solver" the first non-empty name wins. If every entry is null or empty,
                // SolverType stays "Any".
                allSystemProperties.TryGetValue("Solver", out solverType);
                if (solverType != null && solverType.Count > 0)
                {
                    allProperties["SolverType"] = "Any";
                    foreach (string solverName in solverType)
                    {
                        if(!string.IsNullOrEmpty(solverName)) 
                        {
                            allProperties["SolverType"] = solverName;
                            break;
                        }
                    }
                }
                else
                {
                    // The system type abbreviation is the last fallback. Only the three
                    // abbreviations below are mapped, for example "FFF" gives "FLUENT" and "PFL"
                    // gives "POLYFLOW"; any other value gives "Any".
                    allSystemProperties.TryGetValue("SystemTypeAbbreviation", out solverType);
                    if (solverType == null || solverType.Count == 0)
                    {
                        allProperties["SolverType"] = "Any";
                    }
                    else if (solverType[0].Equals("FFF"))
                    {
                        allProperties["SolverType"] = "FLUENT";
                    }
                    else if (solverType[0].Equals("CFX"))
                    {
                        allProperties["SolverType"] = solverType[0];
                    }
                    else if (solverType[0].Equals("PFL"))
                    {
                        allProperties["SolverType"] = "POLYFLOW";
                    }
                    else
                    {
                        allProperties["SolverType"] = "Any";
                    }
                }
            }

            // Only the property dictionary is supplied; the other constructor arguments are null
            // or false.
            return new SystemClass(null, null, null, null, null, null, null, false, null, allProperties);
        }

        /// <summary>
        /// Computes and returns a "and" combination of ACT attributes ACTAttribute1 and ACTAttribute2 ... that provide more context to motivate the Template.
        /// </summary>
        /// <param name="systemClass">System class</param>
        /// <returns>Combination of ACT attributes</returns>
        public static string GetSystemTypeCombination(SystemClass systemClass)
        {
            return TemplateExpressionEvaluator.AttributeCombination(systemClass);
        }

        /// <summary>
        /// Computes and returns a "and" combination of ACT attributes ACTAttribute1 and ACTAttribute2 ... that provide more context to motivate the Template.
        /// </summary>
        /// <returns>Combination of ACT attributes</returns>
        public string GetSystemTypeCombination()
        {
            return TemplateExpressionEvaluator.AttributeCombination(systemClass);
        }

        /// <summary>
        /// Computes and returns a semi-colon delimited combination of Template attributes System.Type=X;System.Solver=Y;... that provide more context to motivate the Template.
        /// </summary>
        /// <returns>Combination of ACT attributes</returns>
        public string GetDelimitedSystemTypeCombination()
        {
            return TemplateExpressionEvaluator.DelimitedAttributeCombination(systemClass);
        }

        /// <summary>
        /// Computes all Template properties.
        /// </summary>
        private void update()
        {
            if (container == null || context == null)
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("The class constructor must be called with valid, non-null arguments."));

            // Properties from every matching reference are merged into one dictionary.
            var systemType = Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSystemType");

            Dictionary<string, string> allProperties = new Dictionary<string, string>();

            foreach (DataReference systemTypeReference in systemType)
            {
                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> tempProperties;
                using (context.ContainerReadLock(container))
                    tempProperties = context.Project.GetProperties(systemTypeReference);

                foreach (KeyValuePair<string, object> tempProperty in tempProperties)
                {
                    // A later reference overrides an earlier one that shares a key. Non-string
                    // values are stored as null because of the "as" cast.
                    allProperties[tempProperty.Key] = tempProperty.Value as string;
                }
            }
            systemClass = new SystemClass(null, null, null, null, null, null, null, false, null, allProperties);
        }

        /// <summary>
        /// Property access for the ANALYSISTYPE method member.
        /// </summary>
        public string AnalysisType { get { return systemClass.Property("AnalysisType"); } }

        /// <summary>
        /// Property access for the PHYSICSTYPE member.
        /// </summary>
        public string PhysicsType { get { return systemClass.Property("PhysicsType"); } }

        /// <summary>
        /// Property access for the SOLVERTYPE member.
        /// </summary>
        public string SolverType { get { return systemClass.Property("SolverType"); } }
    }
}
