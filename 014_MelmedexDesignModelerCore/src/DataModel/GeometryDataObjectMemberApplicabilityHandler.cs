/*
 * Decides which geometry import settings count as applicable for one geometry data reference,
 * using the current property values passed in a name-to-value dictionary. The single static method
 * reads the plug-in name and geometry file path to set source flags, then combines them with the
 * running state and the add-in mode check. From these it picks one of two member sets: a shorter
 * set when a DesignModeler, AGDB or displayed model is involved, or a full CAD import set when the
 * file is not PMDB. Dependent options, such as filters and tolerances, are added only when the
 * option they depend on is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.DesignModeler.Utilities.CAD;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Units;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Class to handle dynamic UI applicability.
    /// </summary>
    public class GeometryDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Returns member names in the order they are added. The dictionary must hold "IsRunning"
        /// and, depending on the branch taken, the compare-parts, parameters, attributes,
        /// named-selections and coordinate-systems entries, because these are cast and read without
        /// a key check.
        /// </summary>
        public static String[] GetApplicableMembers(TypeSpec typeSpec, 
            object obj, 
            Dictionary<string, object> data, 
            IQueryContext context)
        {
            List<string> applicable = new List<string>();
            var dataRef = obj as DataReference;
            Project project = context.Project;
            project.Bind<GeometryDataObject>(dataRef);

            bool isDesignModeler = false;
            bool isAgdb = false;
            bool isGeomManagerRunning = false;
            bool isSCDOC = false;
            bool isDisplayingSCModel = false;
            bool isDisplayingDMModel = false;
            bool isPmdb = false;

            // An empty plug-in name is not applicable and sets no flags. The prefix
            // "DesignModeler" marks a DesignModeler source, and the prefix "SpaceClaim" marks a
            // SpaceClaim model.
            if (data.ContainsKey("PlugInName"))
            {
                var geomName = (string)data["PlugInName"];
                if (geomName.Length > 0)
                {
                    applicable.Add("PlugInName");
                    if (geomName.StartsWith("DesignModeler"))
                        isDesignModeler = true;
                    else if (geomName.StartsWith("SpaceClaim"))
                        isDisplayingSCModel = true;
                }
            }

            if (data.ContainsKey("GeometryFilePath"))
            {
                var geomPath = (string)data["GeometryFilePath"];
                if (!string.IsNullOrEmpty(geomPath))
                {
                    applicable.Add("GeometryFilePath");
                    // The suffix is compared exactly to "AGDB", "SCDOC" and "PMDB". Any other
                    // suffix leaves all three flags false.
                    string geomSuffix = Melmedex.DesignModeler.Core.Addin.GetFileSuffix(geomPath);
                    if (geomSuffix == "AGDB")
                    {
                        isAgdb = true;
                    }
                    else if (geomSuffix == "SCDOC")
                    {
                        isSCDOC = true;
                    }
                    else if (geomSuffix == "PMDB")
                    {
                        isPmdb = true;
                    }
                }
            }

            // Example: with plug-in "SpaceClaim..." and IsRunning true, isGeomManagerRunning and
            // isDisplayingDMModel become true, so showSCOptions then depends on the add-in mode
            // check. An SCDOC path alone also sets isDisplayingDMModel, even when nothing is
            // running.
            isGeomManagerRunning = (bool)data["IsRunning"] && isDisplayingSCModel;
            isDisplayingDMModel = isGeomManagerRunning || isSCDOC;
            bool showSCOptions = (isDesignModeler || isAgdb ||
                (isDisplayingDMModel && Addin.IsSCInAddinMode(context, dataRef.Container)));
                       
            if (showSCOptions)
            {
                applicable.Add("GeometryImportAnalysisType");
                applicable.Add("GeometryImportComparePartsOnUpdate");
                // The tolerance applies only when a compare-parts method other than None is
                // chosen.
                if ((enumComparePartsOnUpdateMethod) data["GeometryImportComparePartsOnUpdate"] !=
                    enumComparePartsOnUpdateMethod.eComparePartsMethod_None)
                {
                    applicable.Add("GeometryImportComparePartsTolerance");
                }
                // Smart update and instancing are offered here only for a displayed model. They
                // are not offered for a plain DesignModeler or AGDB source.
                if (isDisplayingDMModel)
                {
                    applicable.Add("GeometryImportSmartUpdate");
                    applicable.Add("GeometryImportImportUsingInstances");
                }
            }
            else if (!isPmdb)
            {
                // This branch is reached when the shorter set is not chosen and the file is not
                // PMDB. A PMDB file without that set yields only PlugInName and GeometryFilePath.
                applicable.Add("GeometryImportSolidBodies");
                applicable.Add("GeometryImportSurfaceBodies");
                applicable.Add("GeometryImportLineBodies");
                if (data.ContainsKey("TeamcenterConnection"))
                {
                    // The Teamcenter entry is applicable only when its value is recognised as a
                    // Teamcenter file.
                    string geomPath = (string)data["TeamcenterConnection"];
                    if (CadUtilities.IsTeamcenterFile(geomPath))
                    {
                        applicable.Add("TeamcenterConnection");
                    }
                }
                applicable.Add("GeometryImportParameters");
                // A filter applies only where parameters are imported.
                if ((eCADImportParameterType) data["GeometryImportParameters"] !=
                    eCADImportParameterType.eCADImportParameterType_None)
                {
                    applicable.Add("GeometryImportParametersFilter");
                }
                // Attributes, named selections and coordinate systems each add their filter only
                // while their own boolean is true.
                applicable.Add("GeometryImportCadAttributes");
                if ((bool)data["GeometryImportCadAttributes"])
                {
                    applicable.Add("GeometryImportCadAttributesFilter");
                }
                applicable.Add("GeometryImportNamedSelections");
                if ((bool)data["GeometryImportNamedSelections"])
                {
                    applicable.Add("GeometryImportNamedSelectionsFilter");
                }
                applicable.Add("GeometryImportMaterialProperties");                
                applicable.Add("GeometryImportAnalysisType");
                applicable.Add("GeometryImportCadAssociativity");
                applicable.Add("GeometryImportCoordinateSystems");
                if ((bool)data["GeometryImportCoordinateSystems"])
                {
                    applicable.Add("GeometryImportCoordinateSystemsFilter");
                }
                applicable.Add("GeometryImportWorkPoints");               
                applicable.Add("GeometryImportSavePartFile");
                applicable.Add("GeometryImportImportUsingInstances");
                applicable.Add("GeometryImportSmartUpdate");
                applicable.Add("GeometryImportComparePartsOnUpdate");
                if ((enumComparePartsOnUpdateMethod)data["GeometryImportComparePartsOnUpdate"] !=
                    enumComparePartsOnUpdateMethod.eComparePartsMethod_None)
                {
                    applicable.Add("GeometryImportComparePartsTolerance");
                }
                applicable.Add("GeometryImportProcessEnclosures");
                applicable.Add("GeometryImportDecomposeDisjointFaces");
                // An SCDOC file can reach this branch when SpaceClaim is not in add-in mode. In
                // that case the mixed resolution option is left out.
                if (!isSCDOC) 
                    applicable.Add("GeometryImportMixedResolutionOption");
            }
            
            return applicable.ToArray();
        }
    }
}
