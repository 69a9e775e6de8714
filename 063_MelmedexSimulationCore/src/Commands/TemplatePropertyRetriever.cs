/*
 * Builds a SystemClass from a system's properties and exposes attribute-combination strings and
 * individual property values from it. An instance reads every property of each
 * "MechanicalSystemType" cell in its container when it is constructed. The static GetSystemType
 * builds a SystemClass from a multi-valued property dictionary instead. It takes the first value
 * for each type, tries alternate keys, and falls back to "Any".
 */
using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;
using Melmedex.Core;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
    public class TemplatePropertyRetriever
    {
        IQueryContext context; 
        DataContainerReference container;
        SystemClass systemClass;

        /// <summary>
        /// Construction runs update at once, so a null context or container throws here rather than
        /// on later use.
        /// </summary>
        public TemplatePropertyRetriever(IQueryContext context, DataContainerReference container)
        {
            this.context = context;
            this.container = container;
            this.update();
        }

        public static string GetDelimitedSystemTypeCombination(SystemClass systemClass)
        {
            return TemplateExpressionEvaluator.DelimitedAttributeCombination(systemClass);
        }

        /// <summary>
        /// Looks up the keys "AnalysisType", "PhysicsType" (falling back to "Physics") and
        /// "SolverType" (falling back to "Solver"), and uses "Any" when nothing is found. For
        /// example, {"Solver": ["", "X"]} with no other keys gives AnalysisType "Any", PhysicsType
        /// "Any" and SolverType "X".
        /// </summary>
        public static SystemClass GetSystemType(Dictionary<string, List<string>> allSystemProperties)
        {
            Dictionary<string, string> allMySystemProperties = new Dictionary<string, string>();

            // Analysis type
            List<string> analysisTypeList = new List<string>();
            // TryGetValue sets the out variable to null when the key is missing, which discards
            // the list created above. That is why the null check is needed.
            allSystemProperties.TryGetValue("AnalysisType", out analysisTypeList);
            if (analysisTypeList != null && analysisTypeList.Count != 0)
            {
                allMySystemProperties["AnalysisType"] = analysisTypeList[0];
            }
            else
            {
                allMySystemProperties["AnalysisType"] = "Any";
            }

            // Physics type
            List<string> physicsTypeList = new List<string>();
            allSystemProperties.TryGetValue("PhysicsType", out physicsTypeList);
            if (physicsTypeList != null && physicsTypeList.Count != 0)
            {
                allMySystemProperties["PhysicsType"] = physicsTypeList[0];
            }
            else
            {
                // The "Physics" key is consulted only when "PhysicsType" is missing or empty.
                allSystemProperties.TryGetValue("Physics", out physicsTypeList);
                if (physicsTypeList != null && physicsTypeList.Count != 0)
                {
                    allMySystemProperties["PhysicsType"] = physicsTypeList[0];
                }
                else
                {
                    allMySystemProperties["PhysicsType"] = "Any";
                }                    
            }
            
            // Solver type
            List<string> solverTypeList = new List<string>();
            allSystemProperties.TryGetValue("SolverType", out solverTypeList);
            if (solverTypeList != null && solverTypeList.Count != 0)
            {
                allMySystemProperties["SolverType"] = solverTypeList[0];
            }
            else
            {
                allSystemProperties.TryGetValue("Solver", out solverTypeList);
                if (solverTypeList != null && solverTypeList.Count != 0)
                {
                    // Takes the first non-empty solver entry. If all entries are null or empty, no
                    // SolverType key is added at all, not even "Any".
                    foreach (string solver in solverTypeList)
                    {
                        if (!string.IsNullOrEmpty(solver))
                        {
                            allMySystemProperties["SolverType"] = solver;
                            break;
                        }
                    }
                }
                else
                {
                    allMySystemProperties["SolverType"] = "Any";
                }                 
            }

            SystemClass systemClass= new SystemClass(null, null, null, null, null, null, null, true, false, null, 
                allMySystemProperties, true, null);
            return systemClass;
        }

        public static string GetSystemTypeCombination(SystemClass systemClass)
        {
            return TemplateExpressionEvaluator.AttributeCombination(systemClass);
        }

        /// <summary>
        /// Same as the static form, but uses the SystemClass built at construction.
        /// </summary>
        public string GetSystemTypeCombination()
        {
            return TemplateExpressionEvaluator.AttributeCombination(systemClass);
        }

        public string GetDelimitedSystemTypeCombination()
        {
            return TemplateExpressionEvaluator.DelimitedAttributeCombination(systemClass);
        }

        /// <summary>
        /// Merges the properties of every matching cell into one dictionary, reading each cell's
        /// properties under a container read lock.
        /// </summary>
        private void update()
        {
            if (this.container == null || this.context == null)
            {
                throw new InvalidOperationException(Message.Format("The class constructor must be called with valid, non-null arguments."));
            }

            // only one "MechanicalSystemType" cell child should be there at this point - assuming a valid system has been opened
            IEnumerable<DataReference> cells = ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSystemType");
            Dictionary<string, string> allSystemProperties = new Dictionary<string, string>();

            foreach (DataReference cell in cells)
            {
                ReadOnlyDictionary<string, object> properties;
                using (context.ContainerReadLock(container))
                {
                    properties = context.Project.GetProperties(cell);
                }

                foreach (KeyValuePair<string, object> keyValue in properties)
                {
                    // Add throws ArgumentException when two cells share a property name. Values
                    // that are not strings are stored as null.
                    allSystemProperties.Add(keyValue.Key, keyValue.Value as string);
                }
            }

            systemClass = new SystemClass(null, null, null, null, null, null, null, true, false, null, allSystemProperties, true, null);
        }

        /// <summary>
        /// Each property reads one key from the stored SystemClass. Name reads the "Id" key.
        /// </summary>
        public string AnalysisType
        {
            get { return this.systemClass.Property("AnalysisType"); }
        }

        public string PhysicsType
        {
            get { return this.systemClass.Property("PhysicsType"); }
        }

        public string SolverType
        {
            get { return this.systemClass.Property("SolverType"); }
        }

        public string Name
        {
            get { return this.systemClass.Property("Id"); }
        }
    }
}
