/*
 * Migrates legacy geometry from a workbench project database into the current project by importing
 * the files of each geometry item, then flags the items, files and external data it touched as
 * migrated by Geometry. doWBDBMigrate is the entry point: it stops when the database holds any
 * simulation item, otherwise it walks the geometry items twice, first importing .agdb files and
 * then CAD files and files with special raw paths. Every import goes through MigrateWBItemAndFile,
 * which turns the item's XML external data into reader preferences with ExtractPreference before
 * calling the legacy import command. Migration state lives on the MigrationInformation of the
 * database objects, and the first pass skips any file already flagged. A last step raises a
 * warning when the bound geometry still reports parameters.
 */
namespace Melmedex.DesignModeler.Core
{
    #region Using directives

    #region .Net usings
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.IO;
    using System.Diagnostics;
    #endregion

    #region Melmedex usings
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Commands;
    using Melmedex.Utilities;
    using Melmedex.WBDBMigrate.DataModel;
    using Melmedex.DesignModeler.Core.DataModel;
    using Melmedex.UI.Toolkit;
    using Manager = Melmedex.WBDBMigrate.Addin.Manager;

    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.DesignModeler.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.Events;
    using Melmedex.Units.DataModel;
    using Melmedex.Units.Commands;

    #endregion

    #endregion


    /// <summary>
    /// Holds no fields; every method works only on its arguments and on the database objects it is
    /// given.
    /// </summary>
    internal class WBDBAGDBMigrate
    {
        /// <summary>
        /// Migrates .agdb files into wb project file. First processes downstream.
        /// </summary>
        /// <param name="wbdb">WorkBench Project File Database</param>
        /// <param name="commandContext">Protected Context available from the client</param>
        public void doWBDBMigrate(WBDB wbdb, IProtectedContext commandContext)
        {
            //Check to see if there is any simulation in this project.
            //If there is any simulation in this project. Migration is not needed.
            //Fix for D3942
            WBProjectItems simulationItems = (WBProjectItems)Manager.GetItems(ref wbdb, "Simulation", true);
            // A simulation item ends the whole method here, so neither geometry pass runs and the
            // parameter warning at the end is not raised either.
            if (simulationItems.Count > 0)
            {
                return;
            }

            if (wbdb != null)
            {
                // Process Downstream
                // Get all DM WBProjectItem nodes
                WBProjectItems dmItems = (WBProjectItems)Manager.GetAllItems(ref wbdb, "Geometry", true);
                // First pass: only .agdb files are imported here, and an item whose status ends up
                // Migrated hands that state to its upstream CAD-link items once, after all its
                // files.
                foreach (WBProjectItem item in dmItems)
                {
                    // first get all files
                    WBFileList files = Manager.GetFiles(ref wbdb, item, true);
                    // An item with no files is treated as finished at once: it is flagged
                    // Completed and migrated by Geometry without any import call, and its file
                    // loop is skipped.
                    if (files.Count == 0) // item with no associated file (as in param DM)
                    {
                        item.MigrationInformation.Status = MigrationStatus.Completed;
                        item.MigrationInformation.IsMigrated = true;
                        item.MigrationInformation.AddinWhoMigrated = "Geometry";
                        continue;
                    }

                    // there are files associated with this item
                    // check for agdb files
                    foreach (WBFile file in files)
                    {
                        // Files already flagged as migrated are left alone, so running the
                        // migration again does not import the same .agdb file a second time.
                        if (file.MigrationInformation.IsMigrated)
                        {
                            continue;
                        }

                        // Lowercasing makes the suffix test case-insensitive; 'Part.AGDB' becomes
                        // 'part.agdb' and matches '.agdb'.
                        string filePath = file.Path.ToLower();
                            // old workbench files were lowercased always
                        if (filePath.EndsWith(".agdb"))
                        {
                            // we need to import this file
                            MigrateWBItemAndFile(commandContext, wbdb, item, file);
                        }
                    }

                    // If migrated, mark all upstream as migrated
                    if (item.MigrationInformation.Status == MigrationStatus.Migrated)
                    {
                        // We are intentionally using this flag. this flag is getting used in 
                        // PreMigrationStatus Addin;
                        MarkUpstreamAsMigrated(wbdb, item);
                    }
                }

                // Process Upstream
                // ExtendedMigrateSupport is so that DM can migrate par DM (param.agdb). Else it would
                // not be able to upstream from DM to parameters in DM.
                dmItems = (WBProjectItems)Manager.GetAllItems(ref wbdb, "Geometry", true);
                // Second pass over freshly fetched geometry items; unlike the first pass it does
                // not test IsMigrated on files, so whether a file is imported depends only on its
                // path, raw path and extension.
                foreach (WBProjectItem item in dmItems)
                {
                    WBFileList files = Manager.GetFiles(ref wbdb, item, true);
                    foreach (WBFile file in files)
                    {
                        // The extension is lowercased so the list test below ignores case;
                        // 'Model.STEP' yields '.step' and matches.
                        string fileExtension = Path.GetExtension(file.Path).ToLower();

                        // directly or indirectly associated with agdb.
                        // indirectly includes all files that need agdb
                        if (string.IsNullOrEmpty(file.Path))
                        {
                            // Fix WB-258081: Only files we might be interested in migrating are pmdb, dsco, 
                            // dsdb, metrics, wbdb.
                            if (Addin.IsFilePathSpecial(file.RawPath))
                            {
                                // A file with an empty Path is imported only when its RawPath is
                                // special; MigrateWBItemAndFile then swaps in that raw path for
                                // the empty one.
                                MigrateWBItemAndFile(commandContext, wbdb, item, file);
                            }
                        }
                        else if (("|.sat|.sab|.anf|.model|.exp|.session|.catpart|.catproduct|.iges|.igs|" +
                                 ".ipt|.iam|.dwg|.pkg|.bdl|.ses|.sda|.sdp|.sdac|.sdpc|.x_t|.xmt_txt|.x_b|" +
                                 ".xmt_bin|.prt|.asm|.par|.psm|.pwd|.sldprt|.sldasm|.stp|.step|.mcnp|.fmdb|.pmdb|" +
                                 ".3dxml|.jt|.stl|.obj|.amf|.ply|.zip|")
                            .Contains("|" + fileExtension + "|"))
                        {
                            // The extension list is pipe-delimited and the probe is wrapped in
                            // pipes, so only whole extensions match: '.prt' finds '|.prt|', while
                            // '.pr' or '.sld' find nothing, and an empty extension never matches
                            // because the list holds no '||'.
                            MigrateWBItemAndFile(commandContext, wbdb, item, file);
                        }
                        else
                        {
                            // Remove other file extension extensions.
                            int lastDot = file.Path.LastIndexOf('.');
                            // Drops the last extension to expose an inner one: 'gear.prt.12'
                            // becomes 'gear.prt', whose extension is '.prt'. A path with no dot is
                            // kept whole, so its own extension is tested instead.
                            string path = lastDot >= 0 ? file.Path.Substring(0, lastDot) : file.Path;
                            string ext = Path.GetExtension(path);
                            // This test is case-sensitive, unlike the list test above;
                            // 'gear.PRT.12' yields '.PRT' and is not imported.
                            if (ext == ".prt" || ext == ".asm")
                            {
                                MigrateWBItemAndFile(commandContext, wbdb, item, file);
                            }
                        }

                        // If migrated, mark all upstream as migrated
                        if (item.MigrationInformation.Status == MigrationStatus.Migrated)
                        {
                            // Runs once per file of a migrated item, so the same upstream items
                            // can be flagged several times; each repeat writes the same values
                            // again.
                            MarkUpstreamAsMigrated(wbdb, item);
                        }
                    }
                }
            }

            // Warn that the geometry has to be edited to restore its parameters
            try
            {
                // Takes the first container of the Geometry add-in type. Any exception thrown
                // anywhere in this block, from the lookup, the binding or the publishing, is
                // swallowed by the empty catch, so the method still returns normally.
                DataContainerReference geometryContainer = ListOperations.First<DataContainerReference>(
                    commandContext.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"));
                DataReference geometryReference = Addin.GetDataReferenceFromContainer(commandContext, geometryContainer, "Geometry");
                GeometryDataObject geometry = commandContext.Project.Bind<GeometryDataObject>(geometryReference);
                // The flag is cleared before the warning is published, so once the warning has
                // been raised the bound geometry no longer reports parameters.
                if (geometry != null && geometry.ParameterExist)
                {
                    geometry.ParameterExist = false;
                    StandardMessageEvent messageEvent = new StandardMessageEvent(
                        Melmedex.Core.Messaging.MessageType.Warning, "NeedsOpenDM", "DMAddin",
                        Melmedex.Core.Locale.Message.Format("EditNeededForParameter"), null);
                    EventManager.FrameworkInstance.PublishAndWait(messageEvent);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Imports one file for one item and records the outcome. A fresh preferences dictionary
        /// per call keeps the options of one item out of another item's import. An exception from
        /// preference extraction or from the import sets the item to Failed; on success the item's
        /// status is left as it was. Either way the file, the item's external data and the item
        /// itself are then flagged as migrated by Geometry, and the file copies the item's status.
        /// </summary>
        private void MigrateWBItemAndFile(IProtectedContext commandContext, WBDB wbdb, WBProjectItem item,
            WBFile file)
        {
            Dictionary<string, object> preferencesToSet = new Dictionary<string, object>();
            try
            {
                // Preferences are read before the import because the import command receives them
                // as its options; a null context leaves the dictionary empty.
                ExtractPreference(commandContext, wbdb, item, preferencesToSet);

                string filePath = file.Path;
                // A file whose Path is empty but whose RawPath is special is imported by its raw
                // path; an empty Path with a non-special raw path is passed on unchanged.
                if (string.IsNullOrEmpty(filePath) && Addin.IsFilePathSpecial(file.RawPath))
                {
                    filePath = file.RawPath;
                }

                // The import sits inside the try so that its failure becomes a Failed status on
                // the item instead of stopping the remaining files and items.
                ImportLegacyDMFile.InvokeAndWait(commandContext, filePath, preferencesToSet);
            }
            catch (Exception)
            {
                //If geometry is not successfully migrated, mark the project item as "Failure"
                //In this way, the configuration is still available to migrate and the problem should
                //be re-produced by users and can be debugged.
                item.MigrationInformation.Status = MigrationStatus.Failed;
            }

            // By executing these out side the try-catch block
            // we will continue with the migration. If it fails
            // at least we will not lock the WB project file.
            file.MigrationInformation.IsMigrated = true;
            file.MigrationInformation.AddinWhoMigrated = "Geometry";
            // Copied after the catch, so a failed import shows Failed on the file as well;
            // otherwise the file takes whatever status the item already carried.
            file.MigrationInformation.Status = item.MigrationInformation.Status;
            // External data is flagged here, after ExtractPreference has already read it for this
            // call, so the flag does not hide it from this import.
            MarkExternalDataAsMigrated(wbdb, item);
            item.MigrationInformation.IsMigrated = true;
            item.MigrationInformation.AddinWhoMigrated = "Geometry";
        }

        /// <summary>
        /// Only upstream items whose AssociatedApplet is exactly 'CADFILELINK' are touched; for
        /// each one its external data, then its files, then the item itself are flagged as migrated
        /// by Geometry. The Status of these items and files is not changed.
        /// </summary>
        private void MarkUpstreamAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBProjectItems upstreamItems = Manager.GetUpstreamItems(ref wbdb, item);
            foreach (WBProjectItem wbp in upstreamItems)
            {
                // The comparison is exact and case-sensitive, so any other applet name is skipped.
                if (wbp.AssociatedApplet != "CADFILELINK")
                {
                    continue;
                }
                // mark all external data owned by this item as migrated
                MarkExternalDataAsMigrated(wbdb, wbp);
                // mark all files associated with this item as migrated
                MarkFilesAsMigrated(wbdb, wbp);
                // mark this item as migrated

                wbp.MigrationInformation.IsMigrated = true;
                wbp.MigrationInformation.AddinWhoMigrated = "Geometry";
            }
        }

        /// <summary>
        /// Marks all files associated with a WB PI as migrated
        /// </summary>
        /// <param name="wbdb">WBDB Database</param>
        /// <param name="item">Project Item</param>
        private void MarkFilesAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            // get files for item
            WBFileList files = Manager.GetFiles(ref wbdb, item, true);
            // Only IsMigrated and AddinWhoMigrated are written; each file keeps its Status, unlike
            // a file handled by MigrateWBItemAndFile.
            foreach (WBFile file in files)
            {
                // marking a geometry file as migrated will migrate all params
                // if apply
                file.MigrationInformation.IsMigrated = true;
                file.MigrationInformation.AddinWhoMigrated = "Geometry";
            }
        }

        /// <summary>
        /// Extract migration preferences from file and write them to preferences.
        /// </summary>
        /// <param name="context">Protected Context available from the client</param>
        /// <param name="wbdb">The WBDB to extract preferences from</param>
        /// <param name="item">The WBProjectItem to specifically extract stuff from</param>
        /// <param name="preferences">The preferences to write out</param>
        public static void ExtractPreference(IProtectedContext context, WBDB wbdb, WBProjectItem item,
            Dictionary<string, object> preferences)
        {
            // A null context returns before anything is read, leaving the caller's dictionary
            // empty.
            if (context == null)
            {
                return;
            }

            #region Default Reader Options

            // These defaults never reach the dictionary by themselves: a key is added only when
            // its attribute is present, and then carries either the default or the value the
            // attribute switched it to. They are declared outside the loop, so a value changed by
            // one external-data node stays changed for every later node of the same item.
            bool handleSolids = true;
            bool handleSheets = true;
            bool handleWires = true;
            bool handleCadAttributes = false;
            bool exposNamedSelections = true;
            string geometryFilter = null;
            string nsFilter = null;
            string atrFilter = null;
            string csysFilter = null;
            bool importCSys = false;
            bool importMaterialProperties = false;
            bool saveCopyOfCADGeometry = false;
            bool importUsingInstances = true;
            bool doSmartUpdate = true;
            bool cadAssociativity = true;
            bool flattenAssembly = true;
            bool processEnclosures = false;
            bool decomposeDisjointFaces = true;
            bool useSCExplodeUnsharedComponents = false;

            enumComparePartsOnUpdateMethod comparePartsOnUpdate =
                enumComparePartsOnUpdateMethod.eComparePartsMethod_None;
            // Independent is what the key carries when ExposeGeometryParameters holds text other
            // than '0' or '3'.
            eCADImportParameterType exposeParameters = eCADImportParameterType.eCADImportParameterType_Independent;
            enumComparePartsTolerance comparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Tight;
            enumAnalysisType analysisType = enumAnalysisType.eAnalysisType_3D;
            enumMixedImportPref mixedImportPref = enumMixedImportPref.eMixedImport_None;
            enumImportWeightclass importWeightclass = enumImportWeightclass.eImportWeightclass_Heavyweight;

            #endregion

            // Each external data entry of the item is read in turn; an entry whose object is not
            // an XmlNode, or that has no direct CADGeometryOptions child with attributes, adds
            // nothing.
            WBExternalDataSet wbedSet = Manager.GetExternalData(ref wbdb, item, true);
            foreach (WBExternalData wbed in wbedSet)
            {
                XmlNode node = wbed.ExternalObject as XmlNode;
                if (node == null) continue;
                // './CADGeometryOptions' selects only a direct child of the node, not a deeper
                // descendant.
                XmlNode geometryImportNode = node.SelectSingleNode("./CADGeometryOptions");
                if (geometryImportNode == null || geometryImportNode.Attributes == null) continue;
                XmlAttribute xmlAttr;

                #region Key: GeometryImportParameters

                // '0', '1' and '3' map to none, independent and all; any other text, such as '2',
                // keeps the current value, Independent unless an earlier node changed it, and
                // still adds the key.
                if ((xmlAttr = geometryImportNode.Attributes["ExposeGeometryParameters"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    //   CADGeometryOptions.CADParameterOptionEnum.Export_No_Parameters 
                    if (transformedData.Equals("0"))
                    {
                        exposeParameters = eCADImportParameterType.eCADImportParameterType_None;
                    }
                        //  CADGeometryOptions.CADParameterOptionEnum.Export_Design_Parameters;
                    else if (transformedData.Equals("1"))
                    {
                        exposeParameters = eCADImportParameterType.eCADImportParameterType_Independent;
                    }
                        //  CADGeometryOptions.CADParameterOptionEnum.Export_All_Parameters
                    else if (transformedData.Equals("3"))
                    {
                        exposeParameters = eCADImportParameterType.eCADImportParameterType_All;
                    }
                    preferences.Add("GeometryImportParameters", exposeParameters);
                }

                #endregion

                #region Key: GeometryImportParametersFilter

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["ParameterFilter"]) != null)
                {
                    geometryFilter = xmlAttr.InnerText;
                    // Filter text is passed through as read, including an empty string.
                    preferences.Add("GeometryImportParametersFilter", geometryFilter);
                }

                #endregion

                #region Key: GeometryImportSolidBodies

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["HandleSolids"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Options that default to true are turned off only by exactly '0'; 'false' or
                    // '00' leave them true.
                    if (transformedData.Equals("0"))
                    {
                        handleSolids = false;
                    }
                    preferences.Add("GeometryImportSolidBodies", handleSolids);
                }

                #endregion

                #region Key: GeometryImportSurfaceBodies

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["HandleSheets"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    if (transformedData.Equals("0"))
                    {
                        handleSheets = false;
                    }
                    preferences.Add("GeometryImportSurfaceBodies", handleSheets);
                }

                #endregion

                #region Key: GeometryImportLineBodies

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["HandleWires"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    if (transformedData.Equals("0"))
                    {
                        handleWires = false;
                    }
                    preferences.Add("GeometryImportLineBodies", handleWires);
                }

                #endregion

                #region Key: GeometryImportCadAttributes

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["ExposeGeometryAttribute"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Options that default to false are turned on only by exactly '1'; 'true' or
                    // '01' leave them false.
                    if (transformedData.Equals("1"))
                    {
                        handleCadAttributes = true;
                    }
                    preferences.Add("GeometryImportCadAttributes", handleCadAttributes);
                }

                #endregion

                #region Key: GeometryImportCadAttributesFilter

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["AttributeFilter"]) != null)
                {
                    atrFilter = xmlAttr.InnerText;
                    preferences.Add("GeometryImportCadAttributesFilter", atrFilter);
                }

                #endregion

                #region Key: GeometryImportMaterialProperties

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["ImportMaterial"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    if (transformedData.Equals("1"))
                    {
                        importMaterialProperties = true;
                    }
                    preferences.Add("GeometryImportMaterialProperties", importMaterialProperties);
                }

                #endregion

                #region Key: GeometryImportCadAssociativity

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["CADAssociativity"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Same rule as the body-type options: only '0' disables associativity.
                    if (transformedData.Equals("0"))
                    {
                        cadAssociativity = false;
                    }
                    preferences.Add("GeometryImportCadAssociativity", cadAssociativity);
                }

                #endregion

                #region Key: GeometryImportSavePartFile

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["ReaderSaveFile"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Only '1' asks for a saved copy; any other text keeps it off.
                    if (transformedData.Equals("1"))
                    {
                        saveCopyOfCADGeometry = true;
                    }
                    preferences.Add("GeometryImportSavePartFile", saveCopyOfCADGeometry);
                }

                #endregion

                #region Key: GeometryImportNamedSelections

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["ExposeGeometryNamedSel"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    if (transformedData.Equals("0"))
                    {
                        exposNamedSelections = false;
                    }
                    preferences.Add("GeometryImportNamedSelections", exposNamedSelections);
                }

                #endregion

                #region Key: GeometryImportNamedSelectionsFilter

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["NamedSelFilter"]) != null)
                {
                    nsFilter = xmlAttr.InnerText;
                    preferences.Add("GeometryImportNamedSelectionsFilter", nsFilter);
                }

                #endregion

                #region Key: GeometryImportImportUsingInstances

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["UseInstances"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Only '0' turns instancing off; an attribute of '1' or any other text adds
                    // true.
                    if (transformedData.Equals("0"))
                    {
                        importUsingInstances = false;
                    }
                    preferences.Add("GeometryImportImportUsingInstances", importUsingInstances);
                }

                #endregion

                #region Key: GeometryImportSmartUpdate

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["DoSmartUpdate"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Only "0" turns smart update off; any other value leaves it on.
                    if (transformedData.Equals("0"))
                    {
                        doSmartUpdate = false;
                    }
                    preferences.Add("GeometryImportSmartUpdate", doSmartUpdate);
                }

                #endregion

                #region Key: GeometryImportComparePartsOnUpdate

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["ComparePartsOnUpdate"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    //            CompareMetricsOnRefreshEditSetting.DONOTCOMPARE
                    if (transformedData.Equals("0"))
                    {
                        // '0', '1' and '2' map to none, associative and non-associative
                        // comparison; any other text keeps the current value, None by default.
                        comparePartsOnUpdate = enumComparePartsOnUpdateMethod.eComparePartsMethod_None;
                    }
                        //         CompareMetricsOnRefreshEditSetting.DOCOMPARE
                    else if (transformedData.Equals("1"))
                    {
                        comparePartsOnUpdate = enumComparePartsOnUpdateMethod.eComparePartsMethod_Associatively;
                    }
                        //            CompareMetricsOnRefreshEditSetting.DOCOMPARE_NONASSOCIATIVELY
                    else if (transformedData.Equals("2"))
                    {
                        comparePartsOnUpdate = enumComparePartsOnUpdateMethod.eComparePartsMethod_NonAssociatively;
                    }
                    preferences.Add("GeometryImportComparePartsOnUpdate", comparePartsOnUpdate);
                }

                #endregion

                #region Key: GeometryImportComparePartsTolerance

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["ComparePartsTolerance"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    //         CompareMetricsToleranceEditSetting.LOOSE
                    if (transformedData.Equals("0"))
                    {
                        // The default is Tight; '0' selects Loose, '1' Normal and '2' Tight again,
                        // while any other text keeps the current value.
                        comparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Loose;
                    }
                        //         CompareMetricsToleranceEditSetting.NORMAL
                    else if (transformedData.Equals("1"))
                    {
                        comparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Normal;
                    }
                        //         CompareMetricsToleranceEditSetting.TIGHT
                    else if (transformedData.Equals("2"))
                    {
                        comparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Tight;
                    }
                    preferences.Add("GeometryImportComparePartsTolerance", comparePartsTolerance);
                }

                #endregion

                #region Key: GeometryImportCoordinateSystems

                // ***************************************
                // exportCoordinateSystems
                if ((xmlAttr = geometryImportNode.Attributes["ImportCoordinateSystems"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Only '1' turns coordinate-system import on.
                    if (transformedData.Equals("1"))
                    {
                        importCSys = true;
                    }
                    preferences.Add("GeometryImportCoordinateSystems", importCSys);
                }

                #endregion

                #region Key: GeometryImportCoorindateSystemsFilter

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["CSysFilter"]) != null)
                {
                    csysFilter = xmlAttr.InnerText;
                    preferences.Add("GeometryImportCoorindateSystemsFilter", csysFilter);
                }

                #endregion

                #region Key: GeometryImportAnalysisType

                // ***************************************
                if ((xmlAttr = geometryImportNode.Attributes["AnalysisType"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // 2D
                    if (transformedData.Equals("1"))
                    {
                        // Only '1' selects 2D; every other value, including '0', keeps 3D.
                        analysisType = enumAnalysisType.eAnalysisType_2D;
                    }
                    preferences.Add("GeometryImportAnalysisType", analysisType);
                }

                #endregion

                #region Key: GeometryImportMixedResolutionOption

                /* This is Secondart Import PRef now
                 * But interesting to note: it will cause WB to crash if 
                 * we dont support legacies seriously
                 * */
                if ((xmlAttr = geometryImportNode.Attributes["SecondaryImportPref"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    //     CADGeometryOptions.eSecondaryImportPref_Solids
                    if (transformedData.Equals("1"))
                    {
                        //  EXDCADFacetReader.eSecondaryImportPref_Solids;
                        mixedImportPref = enumMixedImportPref.eMixedImport_Solids;
                    }
                        // CADGeometryOptions.eSecondaryImportPref_Surfaces
                    else if (transformedData.Equals("2"))
                    {
                        // EXDCADFacetReader.eSecondaryImportPref_Surfaces;
                        mixedImportPref = enumMixedImportPref.eMixedImport_Surfaces;
                    }
                        //   CADGeometryOptions.eSecondaryImportPref_Lines
                    else if (transformedData.Equals("3"))
                    {
                        //    EXDCADFacetReader.eSecondaryImportPref_Lines;
                        mixedImportPref = enumMixedImportPref.eMixedImport_Lines;
                    }
                    
                    // '1', '2' and '3' select solids, surfaces and lines; '0' or any other text
                    // keeps None.
                    preferences.Add("GeometryImportMixedResolutionOption", mixedImportPref);
                }

                #endregion

                #region Key: GeometryImportWeightclass

                /* different values of import weightclass are being saved in native file
                 * specified by default value of import weightclass is lightweight
                 **/
                if ((xmlAttr = geometryImportNode.Attributes["ImportWeightclass"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    //     CADGeometryOptions.ImportWeightclass.Heavyweight
                    if (transformedData.Equals("0"))
                    {
                        // The code's default is Heavyweight; '0' to '3' map to heavyweight,
                        // middleweight, lightweight and featherweight, and any other text keeps
                        // the current class.
                        importWeightclass = enumImportWeightclass.eImportWeightclass_Heavyweight;
                    }
                        //     CADGeometryOptions.ImportWeightclass.Middleweight
                    else if (transformedData.Equals("1"))
                    {
                        importWeightclass = enumImportWeightclass.eImportWeightclass_Middleweight;
                    }
                        //     CADGeometryOptions.ImportWeightclass.Lightweight
                    else if (transformedData.Equals("2"))
                    {
                        importWeightclass = enumImportWeightclass.eImportWeightclass_Lightweight;
                    }
                        //     CADGeometryOptions.ImportWeightclass.Featherweight
                    else if (transformedData.Equals("3"))
                    {
                        importWeightclass = enumImportWeightclass.eImportWeightclass_Featherweight;
                    }
                    preferences.Add("GeometryImportWeightclass", importWeightclass);
                }

                #endregion

                #region Key: GeometryImportFlattenAssembly

                /* flatten assembly preference is being converted into bool because new UI
                 * cannot handle integer for the mentioned property */
                if ((xmlAttr = geometryImportNode.Attributes["FlattenAssembly"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    if (transformedData.Equals("0"))
                    {
                        flattenAssembly = false;
                    }
                    // Only '0' clears the flag; a stored value such as '2' still yields true.
                    preferences.Add("GeometryImportFlattenAssembly", flattenAssembly);
                }

                #endregion

                #region Key: GeometryImportProcessEnclosures

                if ((xmlAttr = geometryImportNode.Attributes["ImportEnclosuresAndSymmetry"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    if (transformedData.Equals("1"))
                    {
                        // Only '1' turns enclosure and symmetry processing on.
                        processEnclosures = true;
                    }
                    preferences.Add("GeometryImportProcessEnclosures", processEnclosures);
                }

                #endregion

                #region Key: GeometryImportDecomposeDisjointFaces

                if ((xmlAttr = geometryImportNode.Attributes["ImportDecomposeDisjointFaces"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    // Only "0" turns decomposition off; any other value leaves it on.
                    if (transformedData.Equals("0"))
                    {
                        decomposeDisjointFaces = false;
                    }
                    preferences.Add("GeometryImportDecomposeDisjointFaces", decomposeDisjointFaces);
                }

                #endregion

                #region Key: GeometryImportSpaceClaimExplodeUnsharedComponents

                // This is the only attribute read under the same name that it is stored under as a
                // key; only '1' turns the option on.
                if((xmlAttr = geometryImportNode.Attributes["GeometryImportSpaceClaimExplodeUnsharedComponents"]) != null)
                {
                    string transformedData = xmlAttr.InnerText;
                    if (transformedData.Equals("1"))
                    {
                        useSCExplodeUnsharedComponents = true;
                    }
                    preferences.Add("GeometryImportSpaceClaimExplodeUnsharedComponents", useSCExplodeUnsharedComponents);
                }

                #endregion
            }
        }

        private void setEntityProperty(IProtectedContext context, DataReference dr, string name, object value)
        {
            Dictionary<string, object> arguments = new Dictionary<string, object>();
            arguments.Add(name, value);
            SetEntityPropertiesCommand.InvokeAndWait(context, dr, arguments);
        }

        /// <summary>
        /// Marks all external data associated with the item as migrated
        /// </summary>
        /// <param name="wbdb">WBDB Database</param>
        /// <param name="item">Project item</param>
        private void MarkExternalDataAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            // get all external data for this item
            WBExternalDataSet wbedSet = Manager.GetExternalData(ref wbdb, item, true);
            // Every external data entry of the item is flagged, whether or not it holds an XmlNode
            // with CADGeometryOptions.
            foreach (WBExternalData wbed in wbedSet)
            {
                wbed.MigrationInformation.IsMigrated = true;
                wbed.MigrationInformation.AddinWhoMigrated = "Geometry";
            }
        }


    }
}
