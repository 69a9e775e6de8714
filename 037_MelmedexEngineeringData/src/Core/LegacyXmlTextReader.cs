/*
 * Reads legacy engineering-data XML, or raw MatML documents, into material objects by overriding
 * the hooks of the base MatML reader. DoLoad checks the root element, records the depth of the
 * material container and hands the reader to the base material loop. ReadMaterialWorker walks each
 * Material element, reading the metadata first and the property data after it.
 * CreatePropretyWorker turns each property load record into property data with variables,
 * technique qualifiers and suppression qualifiers. FinalizeMaterialWorker merges the properties
 * and then runs a fixed sequence of legacy-to-current conversions. In multi-threaded loads, each
 * worker reports completion through the shared load data, which re-queues a material once all of
 * its properties are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Collections;
using System.Xml;

using Melviren.ComponentSystem;
using Melviren.TabularData;

using Melmedex.EngineeringData;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.MatMLReaderWriter;

namespace Melmedex.EngineeringData.Core
{
    #region LegacyXmlTextReader Class
    /// <summary>
    /// Reads Legacy Engineering Data xml files.
    /// </summary>
    /// <remarks>
    /// This class and the MatMLXmlTextReader are thread safe.
    /// </remarks>
    public class LegacyXmlTextReader : MatMLXmlTextReader
    {
        #region Constant Values
        /// <summary>
        /// A Form element is accepted only at corrected depth 2, one level under BulkDetails;
        /// anywhere else ReadMaterialWorker throws InvalidFormatException.
        /// </summary>
        public const string ELEMENT_FORM = "Form";

        /// <summary>
        /// ReadLegacyMaterialMetadata requires these elements to carry exactly one attribute, the
        /// id, and a child element whose text is the technique option name stored under that id.
        /// </summary>
        public const string ELEMENT_MEASUREMENT_TECHNIQUE_DETAILS = "MeasurementTechniqueDetails";
        /// <summary>
        /// Holds the measurement technique id on a PropertyData element; CreatePropretyWorker
        /// resolves it to an option string through the parent material's technique details.
        /// </summary>
        public const string ATTRIBUTE_TECHNIQUE = "technique";
        /// <summary>
        /// On PropertyData only the exact lowercase text "true" sets suppression; on
        /// PropertyDetails the value goes through Convert.ToBoolean, which accepts "True" or
        /// "false" in any case and throws FormatException on other text.
        /// </summary>
        public const string ATTRIBUTE_SUPPRESSED = "suppressed";
        public const string ATTRIBUTE_FACTOR = "factor";

        // property try to rename
        public const string MEAN_STRESS = "Mean Stress";
        /// <summary>
        /// Parameter names compared case-insensitively in CreatePropretyWorker; a matching
        /// parameter becomes the definition method of both the property and its property data.
        /// </summary>
        public const string R_RATIO = "R-Ratio";

        // definitionMethods
        public const string OGDEN = "Ogden";
        /// <summary>
        /// These hyperelastic names, together with OGDEN, act as name prefixes in
        /// CheckForRenamingOfProperty and as the property types scanned by
        /// ProcessHyperElasticModel.
        /// </summary>
        public const string YEOH = "Yeoh";
        public const string MOONEY_RIVLIN = "Mooney-Rivlin";
        public const string POLYNOMIAL = "Polynomial";

        #endregion
        #region Methods

        #region Protected Methods
        /// <summary>
        /// Performs the Load for Legacy Engineering Data xml files.
        /// </summary>
        /// <param name="data">The shared SaxData that contains various shared data between threads of the load.
        /// performs the load.</param>
        protected override void DoLoad(MatMLSaxData data)
        {
            // Wraps the SAX data in legacy shared load data, because
            // CheckCompletedMaterialElements casts the shared data to LegacySharedLoadData to read
            // MaterialDataDepth.
            LegacySharedLoadData loadData = new LegacySharedLoadData(data);

            // The rest of the load runs in the SharedLoadData overload below.
            DoLoad(loadData);
        }

        /// <summary>
        /// Performs the Load for Legacy Engineering Data xml files.
        /// </summary>
        /// <param name="loadData">The shared data that contains various shared data between threads of the load.
        /// performs the load.</param>
        protected override void DoLoad(SharedLoadData loadData)
        {
            // set reader to the first Material Element that we are interested in.
            if (loadData.Data.IsRawMatMLFile)
            {
                // A raw MatML read must start on the MatML_Doc start element; materials are then
                // direct children of the root, so the boundary depth is 0.
                if (loadData.Data.BaseReader.Name != ELEMENT_MAT_ML_DOC || loadData.Data.BaseReader.NodeType != XmlNodeType.Element)
                    throw new InvalidFormatException("Invalid Format : MatML_Doc Element");

                // With depth 0, CheckCompletedMaterialElements ends the load only on the MatML_Doc
                // end element.
                loadData.MaterialDataDepth = 0;
            }
            else
            {
                // A legacy file must start on its wrapper element; any other node, or an end
                // element, is a format error.
                if (loadData.Data.BaseReader.Name != ELEMENT_LEGACY_MELMEDEX_ENGG_DATA || loadData.Data.BaseReader.NodeType != XmlNodeType.Element)
                    throw new InvalidFormatException("Invalid Format : MELMEDEX_EnggData Element");

                // Advances to the legacy material-data container, whose children are the Material
                // elements.
                loadData.Data.BaseReader.MoveToStartElement(ELEMENT_LEGACY_MATERIAL_DATA);

                // The container's depth is the boundary: CheckCompletedMaterialElements ends the
                // load when the reader moves above it or reaches a sibling start at this depth.
                loadData.MaterialDataDepth = loadData.Data.BaseReader.Depth;
            }

            // The master material is required because property names, technique qualifiers and
            // missing property data are all looked up in it later.
            if (loadData.Data.MasterMaterial == null)
                throw new ArgumentNullException("Master Material can not be null when performing legacy loads.");

            // go ahead and start reading the materials
            this.DelegateReadMaterials(loadData, loadData.Data.BaseReader);

            // let anyone who wants to know we are done
            loadData.Data.Close();
        }

        /// <summary>
        /// Performs the material read for legacy xml.
        /// </summary>
        /// <remarks>
        /// The purpose here is to cut down the xml text that we need qualifier data for, by
        /// extract the Multilinear Isotropic and Kinematic Hardening into their own reader, because
        /// the attributes on the BulkDetails element define qualifier types/values, these do not
        /// apply to the PropertyData and only to these qualifier behaviors.
        /// </remarks>
        protected override void ReadMaterialWorker(MaterialLoadData materialLoadData)
        {
            // Precondition: the worker must be called on a Material start element.
            if (materialLoadData.XmlReader.Name != ELEMENT_MATERIAL || materialLoadData.XmlReader.NodeType != XmlNodeType.Element)
                throw new InvalidFormatException("Expected Material Start Element.");

            // Once any worker has found the named material, every later material is completed at
            // once without being read.
            if (materialLoadData.SharedData.NamedMaterialFound)
            {
                materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);
                return;
            }

            // The metadata helpers need the legacy subtype, so any other load data object is
            // rejected.
            LegacyMaterialLoadData legacyMaterialLoadData = materialLoadData as LegacyMaterialLoadData;
            if(legacyMaterialLoadData == null)
                throw new Exception("Expected a LegacyMaterialLoadData Object");

            string materialName = string.Empty;

            // This local is reassigned: to a clone of the BulkDetails subtree when BulkDetails is
            // met, and back to the original reader after the property data block.
            CustomXmlTextReader reader = materialLoadData.XmlReader;
            // rootDepth and bulkDepthChange give depths relative to the Material element, even
            // after switching to the clone. Example: Material at depth 3 and BulkDetails at depth
            // 4 give corrected depth 0 + (4 - 3) = 1.
            int rootDepth = reader.Depth;
            // Set to the corrected depth of BulkDetails, which is 1, when the clone takes over, so
            // the clone's depths continue from that level.
            int bulkDepthChange = 0;
            // Holds the original reader once the clone takes over; ReadLegacyMaterialMetadata
            // reads from it, and reading returns to it after the property data.
            CustomXmlTextReader metaReader = null;

            // Guards against a second, non-contiguous PropertyData block within the same material.
            bool hasReadProperties = false;

            // The normal exit is the return on the Material end element; reaching EOF first falls
            // through to the throw below.
            while (!reader.EOF)
            {
                // Example inside the clone: the node reached by the clone's first Read gets
                // corrected depth 1 + 0 = 1, so its children, such as Name and Form, come out at
                // depth 2.
                int correctedDepth = bulkDepthChange + (reader.Depth - rootDepth);

                switch (reader.Name)
                {
                    // do not read the attributes for the material element
                    case ELEMENT_MATERIAL:

                        // check for the end of the element
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            // The material is added to the target here only when no property load
                            // records are pending; otherwise it is completed through the property
                            // path in CreatePropretyWorker.
                            if (materialLoadData.PRLoadDataList.Count == 0)
                            {
                                // done with material
                                materialLoadData.SharedData.AddCompletedMaterialToTarget(materialLoadData);
                                // In multi-threaded mode the material load data must also be
                                // released to the shared data.
                                if (materialLoadData.Data.UseMultipleThreads)
                                    materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);
                            }

                            // Any Material end element ends this worker, whether or not properties
                            // are still pending.
                            return;
                        }

                        // On the Material start element no attributes are read; the loop simply
                        // advances.
                        break;

                    case ELEMENT_BULK_DETAILS:
                        // BulkDetails must be a direct child of Material (corrected depth 1).
                        if ((correctedDepth) != 1)
                            throw new InvalidFormatException("Unexpected BulkDetails Element");

                        // A BulkDetails end element seen by this reader returns from the worker
                        // without adding the material to the target.
                        if (reader.NodeType == XmlNodeType.EndElement)
                            return;

                        // After the clone is made, the original reader must be on the Metadata
                        // start element by the time the clone reaches Name, because
                        // ReadLegacyMaterialMetadata checks that position.
                        CustomXmlTextReader clone = reader.CloneXmlSubtreeAndContinue();
                        metaReader = reader;
                        reader = clone;
                        // Records the BulkDetails level so that the correctedDepth formula lines
                        // up the clone's depths with the original reader's.
                        bulkDepthChange = correctedDepth;
                        reader.Read();
                        // The clone's depth after its first Read becomes the new root for the
                        // correctedDepth formula.
                        rootDepth = reader.Depth;
                        break;

                    case ELEMENT_NAME:

                        // Name must sit at corrected depth 2, directly under BulkDetails.
                        if ((correctedDepth) != 2)
                            throw new InvalidFormatException("Unexpected Name Element");

                        // The Name end element is skipped; only the start element carries the
                        // text.
                        if (reader.NodeType == XmlNodeType.EndElement)
                            break;

                        // An empty or whitespace-free missing name is rejected, because the name
                        // drives display, NameInSource and named-material filtering.
                        materialName = reader.ReadElementInnerText();
                        if (string.IsNullOrEmpty(materialName))
                            throw new InvalidFormatException("Invalid Format : Empty Name Element on Material");

                        // The display name is set here; FinalizeMaterialWorker later copies it
                        // into NameInSource.
                        materialLoadData.Material.DisplayName = materialName;

                        // check for duplicate material name
                        if (materialLoadData.Data.IsMaterialRead == true)
                        {
                            if (materialLoadData.Data.HasNamedMaterial)
                            {
                                // not the material we are looking for
                                if (string.Compare(materialName, materialLoadData.Data.NamedMaterial, true) != 0)
                                {
                                    // The material is skipped: it is marked ignored, released in
                                    // multi-threaded mode, and the original reader is moved to the
                                    // Material end element.
                                    materialLoadData.IgnoreMaterial = true;
                                    if (materialLoadData.Data.UseMultipleThreads)
                                        materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);

                                    metaReader.MoveToEndElement(ELEMENT_MATERIAL);

                                    return;
                                }

                                // Setting this flag makes every later material take the early
                                // return near the top of this worker.
                                materialLoadData.SharedData.NamedMaterialFound = true;
                            }
                        }

                        // The metadata must be read from the original reader, which is only
                        // assigned once BulkDetails has been met.
                        if (metaReader == null)
                            throw new Exception("Expected Metadata reader to have been initialized");

                        // The metadata is read at this point so that PropertyDetails and
                        // ParameterDetails are stored before FillPRLoadDataDetails looks them up
                        // for each property.
                        ReadLegacyMaterialMetadata(legacyMaterialLoadData, metaReader);

                        break;

                    case ELEMENT_FORM:
                        // A Form element at the expected depth is skipped; its content is not
                        // read.
                        if (correctedDepth == 2)
                            break;

                        throw new InvalidFormatException("Unexpected Form Element");

                    case ELEMENT_DESCRIPTION:
                        // Description is taken at any depth; its end element is skipped.
                        if (reader.NodeType == XmlNodeType.EndElement)
                            break;

                        materialLoadData.Material.Description = reader.ReadElementInnerText();
                        break;

                    case ELEMENT_PROPERTY_DATA:
                        // The first PropertyData element causes every following PropertyData to be
                        // consumed at once, so another one seen later means the block was
                        // interrupted.
                        if (hasReadProperties)
                            throw new InvalidFormatException("Property Data has already been read for this material.  Check to make sure your Property Data are continuous in the file.");

                        // Reading all properties here fills PRLoadDataList, which decides at the
                        // Material end element whether the material is added directly or through
                        // the property workers.
                        DelegateReadProperties(materialLoadData, reader);
                        // After the property block, reading continues on the original reader,
                        // which then reaches the Material end element.
                        reader = metaReader;
                        hasReadProperties = true;
                        break;

                    default:
                        break;
                }

                // Each case leaves the reader on its own node, so a single Read advances to the
                // next one.
                reader.Read();
            }

            // Reaching EOF before the Material end element means the file was truncated.
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Handles the property legacy workload.
        /// </summary>
        /// <param name="prLoadData">A reference to the PRLoadData</param>
        protected override void CreatePropretyWorker(PRLoadData prLoadData)
        {
            // Both casts are needed: the legacy load data carries suppression and technique data,
            // and the parent legacy material holds the technique lookup.
            LegacyPRLoadData legacyPRLoadData         = prLoadData as LegacyPRLoadData;
            LegacyMaterialLoadData parentMaterialData = legacyPRLoadData.ParentMaterialData as LegacyMaterialLoadData;

            if (legacyPRLoadData == null)
                throw new Exception("Excepted LegacyPRLoadData");

            // Details must be attached before migration, because migration works on the name and
            // behaviour taken from PropertyDetails.
            FillPRLoadDataDetails(legacyPRLoadData);

            // migrate to newer version
            MigratePRLoadData(prLoadData);

            // Qualification sets IsQualified and the qualifier lists that the flags below and
            // BuildMaterialPropertyData rely on.
            QualifyProperty(legacyPRLoadData);

            // hasData marks an unqualified property with real values, and tempUndefined marks data
            // given as a dash; both decide the dependence of each parameter below.
            bool hasData       = false;
            bool tempUndefined = false;

            bool addTemperatureDependence = false;

            if (!legacyPRLoadData.IsQualified && legacyPRLoadData.HasData && !legacyPRLoadData.DataIsDash)
                hasData = true;

            if (legacyPRLoadData.HasData && legacyPRLoadData.DataIsDash)
                tempUndefined = true;

            if (legacyPRLoadData.IsQualified && legacyPRLoadData.DataIsDash && !legacyPRLoadData.DataIsDash)
                addTemperatureDependence = true;

            // there can be only one undefined type
            QualifierLoadData undefinedQLD = null;
            // Exactly one undefined qualifier is taken out before building; with zero or several,
            // nothing is removed and no variable is renamed.
            if (legacyPRLoadData.UndefinedQualifierCount == 1)
            {
                undefinedQLD = legacyPRLoadData.GetUndefinedQualifierLD(0);

                //remove it so we create the data correctly.
                legacyPRLoadData.RemoveUndefinedTypeQualifierLD(undefinedQLD.QualifierRawValue);
            }

            // Builds the property data from the load record, now stripped of the single undefined
            // qualifier if there was one.
            IMaterialPropertyData materialPropertyData = BuildMaterialPropertyData(legacyPRLoadData);

            if (undefinedQLD != null)
            {
                // The last variable in the new data receives the removed qualifier's raw value as
                // its type name.
                IMaterialVariable var = materialPropertyData.Variables.Get(materialPropertyData.Variables.Count - 1) as IMaterialVariable;
                if (var == null)
                    throw new Exception("Excepted an IMaterialVariable");

                var.TypeName = undefinedQLD.QualifierRawValue;
            }

            // process this porperty's measurement technique details, options can be "avadard" "DMA" "Tension" To apply them, the propertydetails techanique option must be defined
            // the we need to find the material property data that matches the technique and make that the prefered material property data.  All others for the same qualifier and options are to
            // be suppressed.

            string techniqueOptionString;
            // Technique handling only applies when the PropertyData element carried a technique
            // attribute.
            if (!string.IsNullOrEmpty(legacyPRLoadData.MeasurementTechniqueId))
            {
                techniqueOptionString = string.Empty;
                // The id is resolved to an option string stored by ReadLegacyMaterialMetadata; an
                // empty result means the id was never declared in the metadata.
                parentMaterialData.GetMeasurementTechniqueDetails(
                    legacyPRLoadData.MeasurementTechniqueId, out techniqueOptionString);

                if (string.IsNullOrEmpty(techniqueOptionString))
                    throw new InvalidFormatException("Invalid Format : Could not find an expected MeasurementTechniqueId, id = " + legacyPRLoadData.MeasurementTechniqueId);

                // The resolved option string is matched against the master material's qualifier
                // options to qualify this property data.
                ProcessMeasurementTechniqueDetails(legacyPRLoadData, materialPropertyData, legacyPRLoadData.Name, techniqueOptionString);
            }

            // proces suppression.  if this properties details called it out.
            ProcessSuppression(legacyPRLoadData, legacyPRLoadData.MaterialProperty);
            // Suppression is recorded on both the property and the property data;
            // ProcessSuppression adds a qualifier only when none exists, so repeated calls do not
            // duplicate it.
            ProcessSuppression(legacyPRLoadData, materialPropertyData);

            foreach (PALoadData pALoadData in legacyPRLoadData.PALoadDataList)
            {
                // Dependence is decided in this order: default dependent, unqualified data with
                // values makes it independent, dash data makes it dependent again, and the
                // temperature flag makes it independent. Example: unqualified numeric data gives
                // an independent variable.
                bool dependantVariable = true;
                if (hasData)
                    dependantVariable = false;

                if (tempUndefined)
                    dependantVariable = true;

                if (addTemperatureDependence)
                    dependantVariable = false;

                // An append-name qualifier on the parameter is copied to AppendName before the
                // variable is processed.
                if (pALoadData.ContainsQualifierLD(MatMLXmlTextReader.Qualifier.ED_AppendName))
                    pALoadData.AppendName = pALoadData.GetQualifierLD(MatMLXmlTextReader.Qualifier.ED_AppendName).QualifierRawValue;


                // Ordinary parameters become variables; a parameter flagged as a material property
                // instead supplies the property's type name.
                if (!pALoadData.PADetails.IsMaterialPropertyFlag)
                {
                    // used to map meta data strings
                    KeyValuePair<string, string> kvp = pALoadData.ParentMaterialData.GetGlossaryItem(pALoadData.Name);
                    pALoadData.SetGlossaryData(kvp.Key, kvp.Value);

                    IMaterialVariable variable = null;
                    // Only meta files reuse an existing variable of the same type; other files
                    // always get a new variable.
                    if (pALoadData.Data.IsMetaFile)
                        variable = materialPropertyData.GetVariableByType(pALoadData.Name) as IMaterialVariable;

                    // we have some special types that need to check the parent Property to limit the definition method.
                    if (String.Compare(pALoadData.Name, R_RATIO, true) == 0)
                    {
                        // An R-Ratio or Mean Stress parameter sets the definition method on both
                        // the property and the property data.
                        prLoadData.MaterialProperty.DefinitionMethod = R_RATIO;
                        materialPropertyData.DefinitionMethod        = R_RATIO;
                    }
                    else if (String.Compare(pALoadData.Name, MEAN_STRESS, true) == 0)
                    {
                        prLoadData.MaterialProperty.DefinitionMethod = MEAN_STRESS;
                        materialPropertyData.DefinitionMethod        = MEAN_STRESS;
                    }

                    if (variable == null)
                    {
                        variable = new MaterialVariableClass();
                        // The new variable is added with the dependence decided above before its
                        // values are filled in.
                        materialPropertyData.AddVariable(variable, dependantVariable);
                    }

                    // Fills the variable's datums and metadata from the parameter load data.
                    ProcessMaterialVariable(pALoadData, variable, string.Empty, false);
                }
                else
                {
                    // The flagged parameter's raw text renames both the property and the load
                    // record.
                    legacyPRLoadData.MaterialProperty.TypeName = pALoadData.RawData;
                    legacyPRLoadData.OverrideName(pALoadData.RawData);
                }
            }

            // correct variable orders if needed
            CorrectStrainForMultilinearHardening(legacyPRLoadData, materialPropertyData);

            // add the PropertyData
            legacyPRLoadData.MaterialProperty.MaterialPropertyDatas.Add(materialPropertyData);

            // In multi-threaded loads, CompletePropertyCreate reports whether this was the
            // material's last outstanding property; when it returns true the material is queued
            // again as a work item.
            if (prLoadData.Data.UseMultipleThreads)
            {
                // complete the property and check for completion of the material
                bool completedMaterial = legacyPRLoadData.ParentMaterialData.CompletePropertyCreate(legacyPRLoadData, materialPropertyData);
                if (completedMaterial)
                    legacyPRLoadData.SharedData.EnqueueWorkItem(legacyPRLoadData.ParentMaterialData);
            }
        }

        /// <summary>
        /// Performs the finalization steps to the creation of the material.
        /// </summary>
        /// <remarks>
        /// This function must be thread safe.
        /// </remarks>
        /// <param name="materialLoadData">The object containing shared and individual threads data.</param>
        protected override void FinalizeMaterialWorker(MaterialLoadData materialLoadData)
        {
            // set the source, we only need file name.
            if (materialLoadData.Data.IsFileRead)
                materialLoadData.Material.Source = materialLoadData.Data.SourceFile;
            else
                materialLoadData.Material.Source = "memory xml representation";

            // NameInSource keeps the name read from the Name element.
            materialLoadData.Material.NameInSource = materialLoadData.Material.DisplayName;

            // The legacy cast is passed to each conversion step below.
            LegacyMaterialLoadData legacyMaterialLoadData = materialLoadData as LegacyMaterialLoadData;

            // merge properties, legacy files may have multiple
            // properties of the same property type, and we need to rerwite
            // the meta file to v2.
            this.MergeMaterialProperties(materialLoadData);

            // add finalized properties to Material
            foreach (IMaterialProperty finalizedMP in materialLoadData.FinalizedMaterialProperties)
                materialLoadData.Material.MaterialProperties.Add(finalizedMP);


            // The conversions look up properties in Material.MaterialProperties, so they must run
            // after the finalized properties have been added to it.
            PopulateIsotropicElasticity(legacyMaterialLoadData);


            // Thermal expansion runs before the other conversions and merges any Reference
            // Temperature property into the renamed expansion property.
            this.ProcessThermalExpansion(legacyMaterialLoadData);

            // Volumteric Test Data
            this.ProcessVolumetricTestData(legacyMaterialLoadData);

            // process Hyperelastic Model Suppression.
            this.ProcessHyperElasticModel(legacyMaterialLoadData);

            // process eMag Permeability Permmitivity & Resistivity, Relative Permeability (Orthotropic)
            this.ProcessEmag(legacyMaterialLoadData);

            // process Gasket Parameters
            this.ProcessGasketModel(legacyMaterialLoadData);

            // process Magnetic B-H Curve
            this.ProcessMagneticBHCurve(legacyMaterialLoadData);

            // process Resistivity
            this.ProcessOrthotropicResistivity(legacyMaterialLoadData);

            // process Material Damping Factor
            this.CorrectMaterialDampingFactor(legacyMaterialLoadData);

            // Remove Ductility
            this.RemoveDuctility(legacyMaterialLoadData);

            // For files that are not meta files, each property receives extra metadata from the
            // master material and the maximum-entries limit.
            foreach (IMaterialProperty mp in materialLoadData.Material.MaterialProperties)
            {
                if (!materialLoadData.Data.IsMetaFile)
                {
                    MaterialClass.SetExtraMetaData(materialLoadData.Data.MasterMaterial, mp);
                    // This runs after all renames, so the limits are applied to the current
                    // property names.
                    MigrationAssistant.SetMaxEntriesLimit(mp);
                }
            }

            // Units are normalised last, so the variables created by the conversions above are
            // covered too.
            this.EnsureUnitsExist(materialLoadData.Material);

            // The finished material is added to the target; in multi-threaded mode the load data
            // is also released.
            materialLoadData.SharedData.AddCompletedMaterialToTarget(materialLoadData);
            if (materialLoadData.Data.UseMultipleThreads)
                materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);
        }

        /// <summary>
        /// Read the PropertyData attributes.
        /// </summary>
        /// <param name="prLoadData">The object containing shared and individual threads data.</param>
        /// <param name="reader">The reader to read the attributes from.</param>
        protected override void ReadAndSetPropertyDataAttributes(PRLoadData prLoadData, CustomXmlTextReader reader)
        {
            // Precondition: the reader must be on a PropertyData start element.
            if (reader.Name != ELEMENT_PROPERTY_DATA || reader.NodeType != XmlNodeType.Element)
                throw new InvalidFormatException("Invalid Format : Expected PropertyData Element");

            LegacyPRLoadData legacyPRLoadData = prLoadData as LegacyPRLoadData;
            if (legacyPRLoadData == null)
                throw new InvalidFormatException("Expected Legacy Property Data");

            // The technique id may be null; CreatePropretyWorker checks for a null or empty value
            // before resolving it.
            legacyPRLoadData.MeasurementTechniqueId = reader.GetAttribute(ATTRIBUTE_TECHNIQUE);
            string suppressed = reader.GetAttribute(ATTRIBUTE_SUPPRESSED);

            if (!string.IsNullOrEmpty(suppressed))
            {
                // The comparison is ordinal and case-sensitive, so "True" leaves IsSuppressed
                // unchanged.
                if (suppressed.CompareTo("true") == 0)
                    legacyPRLoadData.IsSuppressed = true;
            }

            // The base class reads the remaining PropertyData attributes after the legacy ones.
            base.ReadAndSetPropertyDataAttributes(prLoadData, reader);
        }

        /// <summary>
        /// Checks to see if this is a valid start element for reading a material.
        /// </summary>
        /// <param name="loadData">The shared loadData object.</param>
        /// <param name="reader">The xml reader to check.</param>
        /// <returns>True if this is a valid material start element.</returns>
        protected override bool CheckValidMaterialReadElement(SharedLoadData loadData, CustomXmlTextReader reader)
        {
            // Only a Material start element is valid for reading; each of the explicit checks
            // below also returns false, as does any other node.
            if (reader.Name == ELEMENT_MATERIAL && reader.NodeType == XmlNodeType.Element)
                return true;

            if (reader.Name == ELEMENT_MATERIAL && reader.NodeType == XmlNodeType.EndElement)
                return false;

            if (reader.Name == ELEMENT_LEGACY_MATERIAL_DATA)
                return false;

            if (reader.Name == ELEMENT_MAT_ML_DOC)
                return false;

            return false;
        }

        /// <summary>
        /// Checks to see if the load is complete.
        /// </summary>
        /// <param name="loadData">The shared loadData object.</param>
        /// <param name="reader">The xml reader to check for completion.</param>
        /// <returns>True if the load is complete.</returns>
        protected override bool CheckCompletedMaterialElements(SharedLoadData loadData, CustomXmlTextReader reader)
        {
            // check to see if we are done
            LegacySharedLoadData legacyLoadData = loadData as LegacySharedLoadData;

            // A node above the container depth means the reader has left the material container,
            // so the load is complete.
            if (reader.Depth < legacyLoadData.MaterialDataDepth)
                return true;

            // In legacy files, a start node at the container's depth that is not the container
            // itself is a sibling after it, so the load is complete. Example: container at depth 2
            // followed by another element at depth 2.
            if (reader.Depth == legacyLoadData.MaterialDataDepth && reader.Name != ELEMENT_LEGACY_MATERIAL_DATA && reader.NodeType != XmlNodeType.EndElement)
            {
                if (!loadData.Data.IsRawMatMLFile)
                    return true;
            }

            // In raw MatML files the container depth is 0, and only the MatML_Doc end element ends
            // the load.
            if (reader.Depth <= legacyLoadData.MaterialDataDepth && reader.Name == ELEMENT_MAT_ML_DOC && reader.NodeType == XmlNodeType.EndElement)
            {
                if (loadData.Data.IsRawMatMLFile)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the PRLoadData object with details from the Material's PropertyDetails.
        /// </summary>
        /// <param name="loadData">The PRLoadData object to fill PropertyDetail object for.</param>
        protected override void FillPRLoadDataDetails(PRLoadData loadData)
        {
            LegacyMaterialLoadData legacyMaterialLoadData = loadData.ParentMaterialData as LegacyMaterialLoadData;

            PRDetails pRDetailsBase;
            // PropertyDetails are looked up by the property's id, as stored by
            // ReadLegacyMaterialMetadata; a missing or non-legacy entry is a format error.
            legacyMaterialLoadData.GetPRDetails(loadData.ID, out pRDetailsBase);

            LegacyPRDetails pRDetails = pRDetailsBase as LegacyPRDetails;
            if (pRDetails == null)
                throw new InvalidFormatException("Missing PropertyDetails for : " + loadData.ID);

            // The details supply the name, units and flags used by migration and by
            // BuildMaterialPropertyData.
            loadData.SetDetails(pRDetails);

            LegacyPRLoadData legacyPRLoadData = loadData as LegacyPRLoadData;

            // The suppression flag from PropertyDetails is assigned to the load data here.
            legacyPRLoadData.IsSuppressed = pRDetails.IsSuppressed;

            foreach (PALoadData pALoadData in loadData.PALoadDataList)
            {
                PADetails pADetails;
                // Each parameter's ParameterDetails is found by the parameter id; a missing entry
                // is a format error.
                legacyMaterialLoadData.GetPADetails(pALoadData.ID, out pADetails);

                if (pADetails == null)
                    throw new InvalidFormatException("Missing ParameterDetails for : " + pALoadData.ID);

                pALoadData.SetDetails(pADetails);
            }
        }

        /// <summary>
        /// Builds a PALoadData object from the current XML reader data.
        /// </summary>
        /// <param name="parentLoadData">The parent PRLoadData object.</param>
        /// <param name="reader">The XML reader to read the data from.</param>
        /// <returns>The PALoadData read and built.</returns>
        protected override PALoadData BuildPALoadData(PRLoadData parentLoadData, CustomXmlTextReader reader)
        {
            // the XMLReader should be on a the first attribute 
            if (reader.Name != ELEMENT_PARAMETER_VALUE || reader.NodeType != XmlNodeType.Element)
                throw new InvalidFormatException("Invalid Format : Expected ParameterValue Element");

            // Strings start empty, and GetAttribute returns null for absent attributes, so an
            // absent limit reaches the PALoadData constructor as null.
            string id = string.Empty;
            string data = string.Empty;
            string upperLimit = string.Empty;
            string lowerLimit = string.Empty;

            // The value -1 marks a count whose attribute was absent.
            int initialOccurrenceCount       = -1;
            int minOccurrencesCount          = -1;
            int maxOccurrencesCount          = -1;
            int minEntriesCount              = -1;
            int maxEntriesCount              = -1;

            // contained within are the index, lower & upper limit.  these are always unitless, time, frequency and temperarture
            Dictionary<Qualifier, QualifierLoadData> entryQualifierLDs = new Dictionary<Qualifier, QualifierLoadData>();

            // Because of the precondition, the first iteration always lands on the ParameterValue
            // start element and returns from there.
            while (!reader.EOF)
            {
                string elementName = reader.Name;
                switch (elementName)
                {
                    case ELEMENT_PARAMETER_VALUE:

                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            
                            // The parameter attribute is the id that links this value to its
                            // ParameterDetails.
                            id = reader.GetAttribute(ATTRIBUTE_PARAMETER);

                            if(string.IsNullOrEmpty(id))
                                throw new InvalidFormatException("Invalid Format : Missing parameter id attribute ");
                
                            upperLimit                 = reader.GetAttribute(ATTRIBUTE_UPPER_LIMIT);
                            lowerLimit                 = reader.GetAttribute(ATTRIBUTE_LOWER_LIMIT);
                            string minEntriesCountAttb = reader.GetAttribute(ATTRIBUTE_MIN_ENTRIES);
                            string maxEntriesCountAttb = reader.GetAttribute(ATTRIBUTE_MAX_ENTRIES);

                            // int.Parse throws FormatException on non-numeric text and
                            // OverflowException beyond the int range.
                            if (!string.IsNullOrEmpty(minEntriesCountAttb))
                                minEntriesCount = int.Parse(minEntriesCountAttb);

                            if (!string.IsNullOrEmpty(maxEntriesCountAttb))
                                maxEntriesCount = int.Parse(maxEntriesCountAttb);


                            string initOccurrenceAttb = reader.GetAttribute(ATTRIBUTE_INIT_OCCURRENCES);
                            string minOccurrencesCountAttb = reader.GetAttribute(ATTRIBUTE_MIN_OCCURANCES);
                            string maxOccurrencesCountAttb = reader.GetAttribute(ATTRIBUTE_MAX_OCCURANCES);

                            if (!string.IsNullOrEmpty(initOccurrenceAttb))
                                initialOccurrenceCount = int.Parse(initOccurrenceAttb);

                            if (!string.IsNullOrEmpty(minOccurrencesCountAttb))
                                minOccurrencesCount = int.Parse(minOccurrencesCountAttb);

                            if (!string.IsNullOrEmpty(maxOccurrencesCountAttb))
                                maxOccurrencesCount = int.Parse(maxOccurrencesCountAttb);
               
                            // The element's inner text becomes the raw data of the parameter.
                            data = reader.ReadElementInnerText();
                        }

                        // Returns after a single element, leaving the reader where
                        // ReadElementInnerText left it.
                        return new PALoadData(parentLoadData, id,
                                    lowerLimit, upperLimit, data,
                                    minEntriesCount, 
                                    maxEntriesCount,
                                    initialOccurrenceCount,
                                    minOccurrencesCount, maxOccurrencesCount,
                                    String.Empty, entryQualifierLDs);   

                    default:
                        break;
                }

                reader.Read();
            }

            // Reaching EOF before a ParameterValue element is a format error.
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Builds a PRDetails object from the current XML reader data.
        /// </summary>
        /// <param name="reader">The XML reader to read the data from.</param>
        protected override PRDetails BuildPRDetails(CustomXmlTextReader reader)
        {
            // the XMLReader should be on a the first attribute 
            if (reader.Name != ELEMENT_PROPERTY_DETAILS)
                throw new InvalidFormatException("Invalid Format : Excepted a PropertyDetails Element");

            string unit = string.Empty;
            string units = string.Empty;
            string format = string.Empty;
            bool isUnitless = false;
            string name = string.Empty;
            bool isMaterialPropertyFlag = false;
            string id = string.Empty;
            bool isSuppressed           = false;

            // Depths are measured from the PropertyDetails element, so the Name child is at depth
            // 1.
            int rootDepth = reader.Depth;

            while (!reader.EOF)
            {
                int correctedDepth = reader.Depth - rootDepth;

                switch (reader.Name)
                {
                    case ELEMENT_PROPERTY_DETAILS:
                        // The end element completes the details using everything gathered from the
                        // child elements.
                        if (reader.NodeType == XmlNodeType.EndElement)
                            return new LegacyPRDetails(name, unit, units, format, isUnitless, isMaterialPropertyFlag, id, isSuppressed);

                        string suppressed = reader.GetAttribute(ATTRIBUTE_SUPPRESSED);
                        // Convert.ToBoolean accepts "true" or "false" in any case and throws
                        // FormatException on any other text.
                        if (!string.IsNullOrEmpty(suppressed))
                            isSuppressed = Convert.ToBoolean(suppressed);

                        id = reader.GetAttribute(ATTRIBUTE_ID);
                        // The id is required because FillPRLoadDataDetails finds these details by
                        // property id; the error message includes the line number.
                        if (string.IsNullOrEmpty(id))
                        {
                            throw new InvalidFormatException("Invalid Format : Expected PropertyDetail to have an id attribute.  On Line : " + reader.LineNumber);
                        }
                        break;

                    case ELEMENT_NAME:
                        // Only the direct Name child gives the property name; a deeper Name
                        // element is an error.
                        if (correctedDepth != 1)
                            throw new InvalidFormatException("Invalid Format : Unexpected Name Elment");

                        name = reader.ReadElementInnerText();
                        break;

                    case "Units":
                        // The legacy ReadUnits below returns empty strings and skips to the Units
                        // end element.
                        ReadUnits(reader, out unit, out units, out format);
                        // isUnitless is set only when a unit name comes back, which the override
                        // in this class does not return.
                        if (unit != string.Empty)
                            isUnitless = true;
                        break;

                    case ELEMENT_UNITLESS:
                        // The legacy ReadUnitless below always yields false for the
                        // material-property flag.
                        ReadUnitless(reader, out isMaterialPropertyFlag);
                        break;

                    default:
                        break;
                }

                reader.Read();
            }

            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Move the stream to the end of the Units Element and return the Units value.
        /// </summary>
        /// <param name="unitName">The Unit name/value read.</param>
        /// <param name="unitSystem">The system the unit belongs to.</param>
        /// <param name="quantityName">The parameter type of the unit.</param>
        protected override void ReadUnits(CustomXmlTextReader reader, out string unitName, out string unitSystem, out string quantityName)
        {
            // Precondition: the reader must be on a Units start element.
            if (reader.Name != "Units" || reader.NodeType != XmlNodeType.Element)
                throw new InvalidFormatException("Invalid Format : Expected Units Element");

            // no units or the units themselves are returned.
            unitName = string.Empty;
            // All outputs are empty, so no unit information from a legacy Units element is kept.
            unitSystem = string.Empty;
            quantityName = string.Empty;

            // The reader is left on the Units end element so the caller's Read moves past it.
            reader.MoveToEndElement("Units");
        }

        /// <summary>
        /// Moves the stream to the end of the Unitless Element and returns whether it is a Material Property.
        /// </summary>
        /// <param name="hasUnitless">Flag that contains whether it contains a Unitless element or not.</param>
        protected override void ReadUnitless(CustomXmlTextReader reader, out bool hasUnitless)
        {
            // Precondition: the reader must be on a Unitless start element.
            if (reader.Name != ELEMENT_UNITLESS || reader.NodeType != XmlNodeType.Element)
                throw new InvalidFormatException("Invalid Format : Expected Unitless Element");

            // The reader is not moved; the caller's next Read continues inside or past the
            // element.
            hasUnitless = false;
        }

        /// <summary>
        /// Migrates a PRLoadData object, to the current MatMLn version from a previous version.
        /// </summary>
        /// <param name="prLoadData">The PRLoadData to update.</param>
        protected override void MigratePRLoadDataLegacy(PRLoadData prLoadData)
        {
            // The parent material load data is obtained through the cast load record.
            LegacyPRLoadData legacyPRLoadData   = prLoadData as LegacyPRLoadData;
            LegacyMaterialLoadData materialData = legacyPRLoadData.ParentMaterialData as LegacyMaterialLoadData;

            if (legacyPRLoadData == null)
                throw new Exception("Excepted LegacyPRLoadData");

            // first remove any undefined qualifiers with the name of the PropertyType
            // ex - 37.77, -273.15, 100 (Temperature, specifically Thermal Strain) 
            // x axis range is undefined, so the temperature is qualified with a terrible name
            legacyPRLoadData.RemoveUndefinedTypeQualifierLD(prLoadData.Name);

            // Renaming runs first so that the metadata match below sees the canonical name,
            // definition method and behaviour.
            CheckForRenamingOfProperty(legacyPRLoadData);

            // Current values are passed by reference so that the metadata match can replace them.
            string propName     = legacyPRLoadData.Name;
            string defMethod    = prLoadData.MaterialProperty.DefinitionMethod;
            string propNameMeta = legacyPRLoadData.Name;
            string behavior     = legacyPRLoadData.MaterialProperty.Behavior;

            // With no match in the master material, all four values stay as they were.
            MatchPropertyNameToMetaData(legacyPRLoadData, ref propName, ref defMethod, ref behavior, ref propNameMeta);

            // the parent propertyData will get this with MaterialProperty.TypeName = name;
            legacyPRLoadData.OverrideName(propName);
            // The matched name is applied to the load record and the property, together with the
            // matched definition method and behaviour.
            legacyPRLoadData.MaterialProperty.TypeName        = propName;
            legacyPRLoadData.MaterialProperty.DefinitionMethod = defMethod;
            legacyPRLoadData.MaterialProperty.Behavior = behavior;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reads the metadata's containg the different types of properties.
        /// </summary>
        /// <remarks>
        /// Connecting properties back to this data is done through the material's    _LoadData._GeneratedDataList
        /// </remarks>
        private void ReadLegacyMaterialMetadata(LegacyMaterialLoadData materialLoadData, CustomXmlTextReader metaReader)
        {
            // The check is made on the material's main reader, which is the same object the caller
            // passes as metaReader.
            if (materialLoadData.XmlReader.Name != ELEMENT_METADATA || materialLoadData.XmlReader.NodeType != XmlNodeType.Element)
                throw new InvalidFormatException("Expected Metadata Start Element.");

            // Depths are measured from the Metadata element: 0 for Metadata and 1 for its detail
            // children.
            int rootDepth = metaReader.Depth;

            while (!metaReader.EOF)
            {
                int depth = metaReader.Depth - rootDepth;

                switch (metaReader.Name)
                {
                    case ELEMENT_METADATA:
                        // A nested Metadata element is a format error; the start element
                        // continues, and its end element returns.
                        if (depth != 0)
                            throw new InvalidFormatException("Invalid Format : Unexpected Metadata Element");
                        if (metaReader.NodeType == XmlNodeType.Element)
                            break;

                        return;

                    case ELEMENT_PARAMETER_DETAILS:
                        // ParameterDetails must be a direct child start element; the base
                        // BuildPADetails builds it and the result is stored by id.
                        if (depth != 1)
                            throw new InvalidFormatException("Invalid Format : Unexpected ParameterDetails Element");
                        if (metaReader.NodeType != XmlNodeType.Element)
                            throw new InvalidFormatException("Invalid Format : Expected an Element");

                        PADetails paDetails = BuildPADetails(metaReader);
                        materialLoadData.AddPADetails(paDetails);
                        break;

                    case ELEMENT_PROPERTY_DETAILS:
                        // PropertyDetails must be a direct child; BuildPRDetails stops on its end
                        // element, and the loop's Read then moves past it.
                        if (depth != 1)
                            throw new InvalidFormatException("Invalid Format : Unexpected PropertyDetails Element");
                        if (metaReader.NodeType != XmlNodeType.Element)
                            throw new InvalidFormatException("Invalid Format : Expected an Element");

                        PRDetails pRDetails = BuildPRDetails(metaReader);
                        materialLoadData.AddPRDetails(pRDetails);
                        break;

                    case ELEMENT_MEASUREMENT_TECHNIQUE_DETAILS:
                        if (depth != 1)
                            throw new InvalidFormatException("Invalid Format : Unexpected MeasurementTechniqueDetails Element");
                        if (metaReader.NodeType != XmlNodeType.Element)
                            throw new InvalidFormatException("Invalid Format : Expected an Element");

                        // The element must carry exactly one attribute, the id.
                        if (metaReader.AttributeCount != 1)
                            throw new InvalidFormatException("Invalid Format : Expected 1 attribute");

                        string id = metaReader.GetAttribute(ATTRIBUTE_ID);
                        if (string.IsNullOrEmpty(id))
                            throw new InvalidFormatException("Invalid Format : Missing id attribute on MeasurementTechniqueDetails Elment");

                        // The first Read moves to the child element whose inner text is the
                        // technique option name.
                        metaReader.Read();

                        string name = metaReader.ReadElementInnerText();

                        // The second Read moves past that child, and the loop's Read continues
                        // from there.
                        metaReader.Read();

                        // Stores the id-to-option mapping that CreatePropretyWorker resolves
                        // through GetMeasurementTechniqueDetails.
                        materialLoadData.AddMeasurementTechniqueDetails(id, name);
                        break;

                    default:
                        break;
                }

                metaReader.Read();
            }

            // Reaching EOF before the Metadata end element is a format error.
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
       }

        /// <summary>
        /// Checks for the need to rename a properties name.
        /// </summary>
        /// <param name="prLoadData">The prLoadData object to examine.</param>
        private void CheckForRenamingOfProperty(LegacyPRLoadData prLoadData)
        {
            // Exact names are compared case-insensitively; the first match returns, so only one
            // rename is ever applied.
            if (string.Compare(prLoadData.Name, "Thermal Conductivity", true) == 0)
            {
                // has isotropic with no definition method
                prLoadData.OverrideName("Thermal Conductivity");
                prLoadData.MaterialProperty.DefinitionMethod = string.Empty;
                prLoadData.MaterialProperty.Behavior = ISOTROPIC;
                return;
            }

            // The orthotropic form keeps the shared name and is told apart only by its behaviour.
            if (string.Compare(prLoadData.Name, "Orthotropic Conductivity", true) == 0)
            {
                // has isotropic with no definition method
                prLoadData.OverrideName("Thermal Conductivity");
                prLoadData.MaterialProperty.DefinitionMethod = string.Empty;
                prLoadData.MaterialProperty.Behavior = ORTHOTROPIC;
                return;
            }


            if (string.Compare(prLoadData.Name, "Resistivity", true) == 0)
            {
                // has isotropic with no definition method
                prLoadData.OverrideName("Resistivity");
                prLoadData.MaterialProperty.DefinitionMethod = string.Empty;
                prLoadData.MaterialProperty.Behavior = ISOTROPIC;
                return;
            }

            // Resistivity follows the same pattern: the isotropic and orthotropic names both
            // become "Resistivity".
            if (string.Compare(prLoadData.Name, "Orthotropic Resistivity", true) == 0)
            {
                // has isotropic with no definition method
                prLoadData.OverrideName("Resistivity");
                prLoadData.MaterialProperty.DefinitionMethod = string.Empty;
                prLoadData.MaterialProperty.Behavior = ORTHOTROPIC;
                return;
            }


            // A name longer than the prefix that starts with it, ignoring case, is split: the rest
            // becomes the definition method. Example: "Ogden 3rd Order" gives the name "Ogden" and
            // the method "3rd Order".
            if (prLoadData.Name.Length > OGDEN.Length && string.Compare(prLoadData.Name.Substring(0, OGDEN.Length), OGDEN, true) == 0)
            {
                string defMeth = prLoadData.Name.Substring(OGDEN.Length);
                // Only leading spaces are trimmed from the remainder; a name exactly equal to the
                // prefix does not enter this branch.
                defMeth = defMeth.TrimStart(' ');
                prLoadData.MaterialProperty.DefinitionMethod = defMeth;
                prLoadData.OverrideName(OGDEN);
                return;
            }

            if (prLoadData.Name.Length > YEOH.Length && string.Compare(prLoadData.Name.Substring(0, YEOH.Length), YEOH, true) == 0)
            {
                string defMeth = prLoadData.Name.Substring(YEOH.Length);
                defMeth = defMeth.TrimStart(' ');
                prLoadData.MaterialProperty.DefinitionMethod = defMeth;
                prLoadData.OverrideName(YEOH);
                return;
            }

            if (prLoadData.Name.Length > MOONEY_RIVLIN.Length && string.Compare(prLoadData.Name.Substring(0, MOONEY_RIVLIN.Length), MOONEY_RIVLIN, true) == 0)
            {
                string defMeth = prLoadData.Name.Substring(MOONEY_RIVLIN.Length);
                defMeth = defMeth.TrimStart(' ');
                prLoadData.MaterialProperty.DefinitionMethod = defMeth;
                prLoadData.OverrideName(MOONEY_RIVLIN);
                return;
            }


            if (prLoadData.Name.Length > POLYNOMIAL.Length && string.Compare(prLoadData.Name.Substring(0, POLYNOMIAL.Length), POLYNOMIAL, true) == 0)
            {
                string defMeth = prLoadData.Name.Substring(POLYNOMIAL.Length);
                defMeth = defMeth.TrimStart(' ');
                prLoadData.MaterialProperty.DefinitionMethod = defMeth;
                prLoadData.OverrideName(POLYNOMIAL);
                return;
            }
        }

        /// <summary>
        /// Process the PropertyData suppression flag.
        /// </summary>
        /// <param name="prLoadData">The Current Property's LoadData.</param>
        /// <param name="mp">The Property that is used to add the supprsesion qualifier.  The Qualifier is only
        /// added if "IsSuppressed" is true and the qualifier doesn't already exsit.</param>
        private void ProcessSuppression(LegacyPRLoadData prLoadData, IMaterialProperty mp)
        {
            // The qualifier is added only when suppression is set and no "Suppressed" qualifier
            // exists yet.
            if (prLoadData.IsSuppressed)
            {
                // The property is cast to the concrete class to reach its qualifier collection.
                if ((mp as MaterialPropertyClass).QualifierColl.GetByName("Suppressed") == null)
                {
                    QualifierClass qClass = (mp as MaterialPropertyClass).QualifierColl.AddNew() as QualifierClass;
                    qClass.Name = "Suppressed";
                    qClass.Qualification = "true";
                }
            }
        }

        /// <summary>
        /// Process the LegacyPRLoadData suppression flag.
        /// </summary>
        /// <param name="prLoadData">The Current Property's LoadData.</param>
        /// <param name="mpData">The Property's PropertyData that is used to add the supprsesion qualifier.  The Qualifier is only
        /// added if "IsSuppressed" is true and the qualifier doesn't already exsit.</param>
        private void ProcessSuppression(LegacyPRLoadData prLoadData, IMaterialPropertyData mpData)
        {
            // This overload does the same as the one above, but for the property data.
            if (prLoadData.IsSuppressed)
            {
                if ((mpData as MaterialPropertyDataClass).QualifierColl.GetByName("Suppressed") == null)
                {
                    QualifierClass qClass = (mpData as MaterialPropertyDataClass).QualifierColl.AddNew() as QualifierClass;
                    qClass.Name = "Suppressed";
                    qClass.Qualification = "true";
                }
            }
        }

        /// <summary>
        /// Processes the measurement technqiue details "option" on a PropertyData.
        /// </summary>
        /// <param name="prLoadData">The prLoadData that holds the PropertyData</param>
        /// <param name="objectPropertyData">The PropertyData being processed.</param>
        /// <param name="propertytypename">The property type also known as the name.</param>
        /// <param name="techoptionstring">The string tha contains the techinque and options.</param>
        private void ProcessMeasurementTechniqueDetails(LegacyPRLoadData prLoadData, IMaterialPropertyData objectPropertyData, string propertytypename, string techoptionstring)
        {
            // Returns without change when there is no option string, master material or property
            // data.
            if (string.IsNullOrEmpty(techoptionstring))
                return;

            // get the maaster material property data so we can pull the qualifiers for correct definition
            if (prLoadData.Data.MasterMaterial == null)
                return;

            if (objectPropertyData == null)
                return;

            // The property of the same type name in the master material supplies the qualifiers to
            // match against.
            IMaterialProperty materialproperty = prLoadData.Data.MasterMaterial.GetPropertyByType(propertytypename);
            
            // When the master material has no property of this type name, a line is written to the
            // console and the property data is left as is.
            if (materialproperty == null)
            {
                Console.WriteLine("Bad");
                return;
            }

            // based on the parent (maste input binary's) property search through the tree to match the qualification string, if a match is found
            // then determine if the objectPropertyData has the definition method needed, if they don't then set those qualifiers to match.
            foreach (IMaterialPropertyData masterMaterialPropertyData in materialproperty.MaterialPropertyDatas)
            {
                // For every master qualifier whose options include the technique string (ignoring
                // case), the same-named qualifier on this property data is set to that string.
                // Example: a master qualifier with options "DMA" and "Tension" and a technique of
                // "dma" sets that qualifier to "dma".
                foreach (IQualifier materialPropertyDataQualifier in masterMaterialPropertyData.QualifierColl)
                {
                    string name = materialPropertyDataQualifier.Name;
                    foreach (object ob in materialPropertyDataQualifier.QualificationOptions)
                    {
                        string option = ob.ToString();
                        if (string.Compare(option, techoptionstring, true) == 0)
                        {
                            // find the properties qualifer
                            IQualifier objectQualifier = objectPropertyData.GetQualifierByName(name) as IQualifier;
                            
                            // sometimes its not there, so we have to put it there
                            if (objectQualifier == null)
                            {
                                // A missing qualifier is created with the master's name before its
                                // value is changed.
                                IQualifier qualifier = objectPropertyData.QualifierColl.AddNew() as IQualifier;
                                (qualifier as QualifierClass).Name = name;
                            }

                            (objectPropertyData as ISheet).ChangeQualifier(name, techoptionstring);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the Gasket Model
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void ProcessGasketModel(LegacyMaterialLoadData materialLoadData)
        {
            // 1) put parameters into one tree
            IMaterialProperty param = materialLoadData.Material.MaterialProperties.GetByType("Gasket Parameters");
            // 2) put compression into on tree
            IMaterialProperty comp = materialLoadData.Material.MaterialProperties.GetByType("Gasket Compression");
            // 3) put linear unloading into on tree
            IMaterialProperty linear = materialLoadData.Material.MaterialProperties.GetByType("Gasket Linear Unloading");
            // 4) put nolinear unloading into one tree
            IMaterialProperty nolinear = materialLoadData.Material.MaterialProperties.GetByType("Gasket Nonlinear Unloading");
            // 5) put Transverse Shear into tree
            IMaterialProperty shears = materialLoadData.Material.MaterialProperties.GetByType("Gasket Transverse Shear");

            // if nothing, return
            if (param == null && comp == null && linear == null && nolinear == null && shears == null)
                return;

            //if not create a new variable
            IMaterialProperty model = null;

            // An existing Gasket Model property is reused; otherwise a new one is added to the
            // material.
            model = materialLoadData.Material.GetPropertyByType("Gasket Model");
            if (model == null)
            {
                model = materialLoadData.Material.MaterialProperties.AddNew() as IMaterialProperty;
                model.TypeName = "Gasket Model";
            }

            // figure out if this hard object might have been suppressed
            bool suppressed = false;
            // The model is suppressed if any of the parameter, compression or unloading properties
            // is; the transverse shear property is not checked.
            if (MaterialPropertyClass.TestQualifiersForOption(param, "Suppressed", "true"))
                suppressed = true;

            if (MaterialPropertyClass.TestQualifiersForOption(comp, "Suppressed", "true"))
                suppressed = true;

            if (MaterialPropertyClass.TestQualifiersForOption(linear, "Suppressed", "true"))
                suppressed = true;

            if (MaterialPropertyClass.TestQualifiersForOption(nolinear, "Suppressed", "true"))
                suppressed = true;

            if (suppressed)
            {
                IQualifier qualifier = model.QualifierColl.AddNew() as IQualifier;
                (qualifier as QualifierClass).Name = "Suppressed";
                (qualifier as QualifierClass).Qualification = "true";
            }

            // remove each 'thing'
            materialLoadData.Material.MaterialProperties.Remove(param);
            // The compression and unloading properties are taken out of the material, and the
            // parameters property before them; the transverse shear property stays in the
            // material.
            materialLoadData.Material.MaterialProperties.Remove(comp);
            materialLoadData.Material.MaterialProperties.Remove(linear);
            materialLoadData.Material.MaterialProperties.Remove(nolinear);

            // process the needed properties
            // all property data must be added to "Gasket Model"
            foreach (IMaterialPropertyData mpData in model.MaterialPropertyDatas)
            {
                // looking for the parameter data, this data should have a tension and compression section
                if (param != null)
                {
                    // The model's parameter data receives the legacy "Gasket Maximum Tension"
                    // values, by index, as "Maximum Tension Stress".
                    if (mpData.TypeName == "Gasket Parameters")
                    {
                        // get the variable data from the original
                        IMaterialPropertyData paramMpData = param.GetMaterialPropertyDataByQualifier("Gasket Parameters", null);
                        // When the legacy property lacks the data, IncludePropertyData builds it
                        // from the master material.
                        if(paramMpData == null)
                            paramMpData = param.IncludePropertyData(materialLoadData.Data.MasterMaterial, param.TypeName, "Gasket Parameters", null, null);
                        
                        IDataVariable paramVariable = null;
                        if(paramMpData != null)
                            paramVariable = paramMpData.GetVariableByType("Gasket Maximum Tension");

                        // get the variable for this data set
                        Melmedex.EngineeringData.Material.IMaterialVariable variable = mpData.GetMaterialVariableByType("Maximum Tension Stress");

                        // for each datum set the original datum into the variable in the paramenter data set.
                        for (int i = 0; i < paramVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = paramVariable.DatumColl.Get(i);
                            // Each datum index i of the source is written to index i of the target
                            // variable.
                            variable.SetDatum((uint)i, datum.Value);
                        }
                    }
                }

                if (comp != null)
                {
                    // Compression data copies Temperature, Closure and Pressure from the matching
                    // legacy property data, in that order.
                    if (mpData.TypeName == "Compression")
                    {
                        IMaterialPropertyData miscCompMpData = (IMaterialPropertyData)comp.GetMaterialPropertyDataByQualifier("Temperature");
                        if (miscCompMpData == null)
                            miscCompMpData = (IMaterialPropertyData)comp.IncludePropertyData(materialLoadData.Data.MasterMaterial, comp.TypeName, "Temperature", null, null);
                        
                        IDataVariable compVariable = null;
                        if (miscCompMpData != null)
                            compVariable = (IDataVariable)miscCompMpData.GetVariableByType("Temperature");

                        Melmedex.EngineeringData.Material.IMaterialVariable variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Temperature");
                        for (int i = 0; i < compVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)compVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }

                        miscCompMpData = (IMaterialPropertyData)comp.GetMaterialPropertyDataByQualifier("Closure");
                        if (miscCompMpData == null)
                            miscCompMpData = (IMaterialPropertyData)comp.IncludePropertyData(materialLoadData.Data.MasterMaterial, comp.TypeName, "Closure", null, null);
                        
                        compVariable = null;
                        if (miscCompMpData != null)
                            compVariable = (IDataVariable)miscCompMpData.GetVariableByType("Closure");

                        variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Closure");
                        // This loop and the ones after it stop at once when the source variable is
                        // missing.
                        for (int i = 0; compVariable != null && i < compVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)compVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }

                        miscCompMpData = (IMaterialPropertyData)comp.GetMaterialPropertyDataByQualifier("Pressure");
                        if (miscCompMpData == null)
                            miscCompMpData = (IMaterialPropertyData)comp.IncludePropertyData(materialLoadData.Data.MasterMaterial, comp.TypeName, "Pressure", null, null);

                        compVariable = null;
                        if (miscCompMpData != null)
                            compVariable = (IDataVariable)miscCompMpData.GetVariableByType("Pressure");
                        
                        variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Pressure");
                        for (int i = 0; compVariable != null && i < compVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)compVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }
                    }
                }

                if (linear != null)
                {
                    // Linear unloading copies Closure, and copies "Gasket Unload Slope" into the
                    // model's "Unloading Slope".
                    if (mpData.TypeName == "Linear Unloading")
                    {
                        IMaterialPropertyData miscLinearMpData = (IMaterialPropertyData)linear.GetMaterialPropertyDataByQualifier("Closure");
                        if (miscLinearMpData == null)
                            miscLinearMpData = (IMaterialPropertyData)linear.IncludePropertyData(materialLoadData.Data.MasterMaterial, linear.TypeName, "Closure", null, null);
                        
                        IDataVariable linearVariable = null;
                        if (miscLinearMpData != null)
                            linearVariable = (IDataVariable)miscLinearMpData.GetVariableByType("Closure");

                        Melmedex.EngineeringData.Material.IMaterialVariable variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Closure");
                        for (int i = 0; i < linearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)linearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }

                        miscLinearMpData = (IMaterialPropertyData)linear.GetMaterialPropertyDataByQualifier("Gasket Unload Slope");
                        if (miscLinearMpData == null)
                            miscLinearMpData = (IMaterialPropertyData)linear.IncludePropertyData(materialLoadData.Data.MasterMaterial, linear.TypeName, "Gasket Unload Slope", null, null);
                        
                        linearVariable = null;
                        if (miscLinearMpData != null)
                            linearVariable = (IDataVariable)miscLinearMpData.GetVariableByType("Gasket Unload Slope");

                        variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Unloading Slope");
                        for (int i = 0; linearVariable != null && i < linearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)linearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }
                    }
                }
                
                if (nolinear != null)
                {
                    // Nonlinear unloading copies Closure, Pressure, the curve id and Temperature,
                    // each from its own legacy property data.
                    if (mpData.TypeName == "Nonlinear Unloading")
                    {
                        IMaterialPropertyData miscNonLinearMpData = (IMaterialPropertyData)nolinear.GetMaterialPropertyDataByQualifier("Closure");
                        if (miscNonLinearMpData == null)
                            miscNonLinearMpData = (IMaterialPropertyData)nolinear.IncludePropertyData(materialLoadData.Data.MasterMaterial, nolinear.TypeName, "Closure", null, null);
                        
                        IDataVariable nonlinearVariable = null;
                        if (miscNonLinearMpData != null)
                            nonlinearVariable = (IDataVariable)miscNonLinearMpData.GetVariableByType("Closure");

                        Melmedex.EngineeringData.Material.IMaterialVariable variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Closure");
                        for (int i = 0; i < nonlinearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)nonlinearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }

                        miscNonLinearMpData = (IMaterialPropertyData)nolinear.GetMaterialPropertyDataByQualifier("Pressure");
                        if (miscNonLinearMpData == null)
                            miscNonLinearMpData = (IMaterialPropertyData)nolinear.IncludePropertyData(materialLoadData.Data.MasterMaterial, nolinear.TypeName, "Pressure", null, null);
                        
                        nonlinearVariable = null;
                        if (miscNonLinearMpData != null)
                            nonlinearVariable = (IDataVariable)miscNonLinearMpData.GetVariableByType("Pressure");

                        variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Pressure");
                        for (int i = 0; nonlinearVariable != null && i < nonlinearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)nonlinearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }

                        miscNonLinearMpData = (IMaterialPropertyData)nolinear.GetMaterialPropertyDataByQualifier("Gasket Nonlinear Unload CurveID");
                        if (miscNonLinearMpData == null)
                            miscNonLinearMpData = (IMaterialPropertyData)nolinear.IncludePropertyData(materialLoadData.Data.MasterMaterial, nolinear.TypeName, "Gasket Nonlinear Unload CurveID", null, null);

                        nonlinearVariable = null;
                        if (miscNonLinearMpData != null)
                            nonlinearVariable = (IDataVariable)miscNonLinearMpData.GetVariableByType("Gasket Nonlinear Unload CurveID");

                        variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Gasket Nonlinear Unload CurveID");
                        for (int i = 0; nonlinearVariable != null && i < nonlinearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)nonlinearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }

                        miscNonLinearMpData = (IMaterialPropertyData)nolinear.GetMaterialPropertyDataByQualifier("Temperature");
                        if (miscNonLinearMpData == null)
                            miscNonLinearMpData = (IMaterialPropertyData)nolinear.IncludePropertyData(materialLoadData.Data.MasterMaterial, nolinear.TypeName, "Temperature", null, null);

                        nonlinearVariable = null;
                        if (miscNonLinearMpData != null)
                            nonlinearVariable = (IDataVariable)miscNonLinearMpData.GetVariableByType("Temperature");

                        variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Temperature");
                        for (int i = 0; nonlinearVariable != null && i < nonlinearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)nonlinearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }
                    }
                }

                if (shears != null)
                {
                    // Transverse shear copies the XY and XZ variables, with their names as they
                    // stand.
                    if (mpData.TypeName == "Transverse Shear")
                    {
                        IMaterialPropertyData miscShearMpData = (IMaterialPropertyData)shears.GetMaterialPropertyDataByQualifier("Tansverse Shear XY");
                        if (miscShearMpData == null)
                            miscShearMpData = (IMaterialPropertyData)shears.IncludePropertyData(materialLoadData.Data.MasterMaterial, shears.TypeName, "Tansverse Shear XY", null, null);
                        
                        IDataVariable shearVariable = null;
                        if (miscShearMpData != null)
                            shearVariable = (IDataVariable)miscShearMpData.GetVariableByType("Tansverse Shear XY");
                        
                        Melmedex.EngineeringData.Material.IMaterialVariable variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Tansverse Shear XY");
                        for (int i = 0; i < shearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)shearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }

                        miscShearMpData = (IMaterialPropertyData)shears.GetMaterialPropertyDataByQualifier("Tansverse Shear XZ");
                        if(miscShearMpData == null)
                            miscShearMpData = (IMaterialPropertyData)shears.IncludePropertyData(materialLoadData.Data.MasterMaterial, shears.TypeName, "Tansverse Shear XZ", null, null);
                        
                        shearVariable = null;
                        if(miscShearMpData != null)
                            shearVariable = (IDataVariable)miscShearMpData.GetVariableByType("Tansverse Shear XZ");

                        variable = (IMaterialVariable)mpData.GetMaterialVariableByType("Tansverse Shear XZ");
                        for (int i = 0; shearVariable != null && i < shearVariable.DatumColl.Count; i++)
                        {
                            IDatum datum = (IDatum)shearVariable.DatumColl.Get(i);
                            (variable as MaterialVariableClass).SetDatum((uint)i, datum.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the electromagnetic properties.
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void ProcessEmag(LegacyMaterialLoadData materialLoadData)
        {
            IMaterialPropertyColl emag = new MaterialPropertyCollClass();

            // Maps legacy names to current property names; both spellings of the non-linear key,
            // one with a double space, map to the same target.
            Dictionary<string, string> nameMap = new Dictionary<string, string>();
            nameMap.Add("Linear Orthotropic Permeability", "Relative Permeability (Orthotropic)");
            nameMap.Add("Non-Linear Orthotropic  Permeability", "Relative Permeability (Orthotropic)");
            nameMap.Add("Non-Linear Orthotropic Permeability", "Relative Permeability (Orthotropic)");
            nameMap.Add("Linear Hard Magnetic Material", "Coercive Force & Residual Induction");

            foreach (IMaterialProperty mat in materialLoadData.Material.MaterialProperties)
            {
                if (nameMap.ContainsKey(mat.TypeName))
                {
                    IVariableTable nomagData = null;

                    string tempString = mat.TypeName;

                    // The property is renamed first; the old name is kept to find its data.
                    mat.TypeName = nameMap[tempString];

                    // GetByQualifier will return the non-qualified data if no qualified data exist
                    // we need to distinguish the difference, and only set dependant on the 
                    // new Permeability Relative.
                    if (mat.MaterialPropertyDatas.Count > 0)
                    {
                        // The lookup uses the old name; the existing comment above explains why
                        // qualified data is looked for.
                        nomagData = mat.MaterialPropertyDatas.GetByQualifier(tempString, null, true, true);
                        if (nomagData != null)
                            nomagData.TypeName = mat.TypeName;
                    }

                    // Only the non-linear permeability data is checked further.
                    if (tempString == "Non-Linear Orthotropic Permeability" || tempString == "Non-Linear Orthotropic  Permeability")
                    {
                        if (nomagData != null)
                        {
                            foreach (IDataVariable magData in nomagData.Variables)
                            {
                                // A first datum exactly equal to this value is replaced by 0.0
                                // with an empty unit, in every variable of that data.
                                if (Util.DBL_Equal(magData.GetDatum(0).Value, 7.88860905221011800000e-31))
                                    magData.SetDatum(0, 0.0d, string.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the Magnetic B-H Curve
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void ProcessMagneticBHCurve(LegacyMaterialLoadData materialLoadData)
        {
            // Only a "B-H Curve" property with data holding at least one row is changed.
            IMaterialProperty magBH = materialLoadData.Material.GetPropertyByType("B-H Curve");

            if (magBH != null)
            {
                IMaterialPropertyData magData = magBH.GetMaterialPropertyDataByQualifier("B-H Curve");
                if (magData != null)
                {
                    if (magData.RowsCount > 0)
                    {
                        // Both variables must exist; the local names are kept as they stand.
                        IDataVariable H = magData.GetVariableByType("Magnetic Flux Density");
                        IDataVariable Mhat = magData.GetVariableByType("Magnetic Field Intensity");
                        if ((H != null) && (Mhat != null))
                        {
                              // When neither first value is zero, a row of zeros is inserted at
                              // the top, keeping each datum's unit, so the curve starts at the
                              // origin. Example: a first row (1.2, 500) gets a new row (0, 0)
                              // before it.
                              if(H.GetDatum(0).Value != 0.0 && Mhat.GetDatum(0).Value != 0.0)
                                {
                                    //add new row
                                    IDatumColl row = magData.GetRow(0);
                                    IDatumColl newRow = new DatumCollClass();

                                    foreach (IDatum datum in row)
                                    {
                                        IDatum newEntry = newRow.AddNew();
                                        newEntry.SetValue(0.0, datum.Unit);
                                    }
                                    magData.InsertRow(0, newRow);
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the Volumteric Test Data
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void ProcessVolumetricTestData(LegacyMaterialLoadData materialLoadData)
        {
            if (materialLoadData.Material != null)
            {
                IMaterialProperty mp = materialLoadData.Material.GetPropertyByType("Volumetric Test Data");
                if (mp != null)
                {
                    IMaterialPropertyData data = mp.GetMaterialPropertyDataByQualifier("Volumetric Test Data");
                    if (data != null)
                    {
                        // Renames the Strain variable to "Volume Ratio" and Stress to "Hydrostatic
                        // Pressure" when they are present.
                        IDataVariable strain = data.GetVariableByType("Strain");
                        if (strain != null)
                            strain.TypeName = "Volume Ratio";

                        IDataVariable stress = data.GetVariableByType("Stress");
                        if (stress != null)
                            stress.TypeName = "Hydrostatic Pressure";
                    }
                }
            }
        }

        /// <summary>
        /// Processes the Hyperelastic Model
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void ProcessHyperElasticModel(LegacyMaterialLoadData materialLoadData)
        {
            IMaterialPropertyColl props = new MaterialPropertyCollClass();

            // The four hyperelastic model types are collected; GetByType results may be null, and
            // such entries are skipped by the null check below.
            string[] pnames = new string[] { MOONEY_RIVLIN, YEOH, POLYNOMIAL, OGDEN };
            for (int x = 0; x < 4; x++)
            {
                props.Add(materialLoadData.Material.MaterialProperties.GetByType(pnames.GetValue(x) as string));
            }

            if (props.Count == 0)
                return;

            for (int y = 0; y < props.Count; y++)
            {
                IMaterialProperty prop = props.Get(y);
                if (prop != null)
                {
                    IVariableTableColl vars = prop.MaterialPropertyDatas;

                    foreach (IMaterialPropertyData data in vars)
                    {

                        // Every "Suppressed" qualifier is removed from each property data and
                        // counted; data without one sets the property's definition method, so the
                        // last unsuppressed data wins.
                        int suppressCount = 0;
                        if (data.QualifierColl.GetByName("Suppressed") != null)
                        {
                            while (data.QualifierColl.GetByName("Suppressed") != null)
                            {
                                data.QualifierColl.Remove(data.QualifierColl.GetByName("Suppressed"));
                                suppressCount++;
                            }
                        }
                        else
                            prop.DefinitionMethod = data.DefinitionMethod;


                        // we just cant allow all the data to be suppressed.
                        int count = 0;
                        // When the count equals the number of variables, one fewer property-level
                        // qualifier is removed. Example: 2 suppressed and 3 variables removes up
                        // to 2; 3 and 3 removes up to 2.
                        if (suppressCount == data.Variables.Count)
                            count = suppressCount - 1;
                        else
                            count = suppressCount;

                        // Removal also stops when the property has no "Suppressed" qualifier left.
                        while (count > 0 && prop.QualifierColl.GetByName("Suppressed") != null)
                        {
                            prop.QualifierColl.Remove(prop.QualifierColl.GetByName("Suppressed"));
                            count--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the Thermal Expansion
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void ProcessThermalExpansion(LegacyMaterialLoadData materialLoadData)
        {
            IMaterialProperty refTemp = null;
            // The Reference Temperature property is read before the rename so that it can be
            // merged below.
            refTemp = materialLoadData.Material.MaterialProperties.GetByType("Reference Temperature");

            IMaterialProperty prop = null;
            prop = materialLoadData.Material.MaterialProperties.GetByType("Thermal Expansion");

            // Without a Thermal Expansion property, nothing changes, not even the reference
            // temperature.
            if (prop == null)
                return;

            // update old nomenclature to the current state.
            prop.TypeName         = "Coefficient of Thermal Expansion";
            // The property takes the current name, a secant definition method and isotropic
            // behaviour.
            prop.DefinitionMethod = "Secant";
            prop.Behavior         = ISOTROPIC;

            // walk through the tree so that one collection holds all the information
            IMaterialVariable dependant = null;
            // Matching property data and its dependent variable are renamed the same way; when
            // several match, the last dependent variable found is kept.
            foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
            {
                if (data.TypeName == "Thermal Expansion")
                {
                    data.TypeName         = "Coefficient of Thermal Expansion";
                    data.DefinitionMethod = "Secant";
                    data.Behavior         = ISOTROPIC;

                    dependant = data.GetMaterialVariableByType("Thermal Expansion");
                    if (dependant != null)
                        dependant.TypeName = "Coefficient of Thermal Expansion";
                }
            }

            // A missing dependent variable stops the load with FormatNotSupportedException.
            if (dependant == null)
                throw new FormatNotSupportedException("The dependent variable wasn't found for Thermal Expansion");

            // make the variables match what they need to be for engine.
            IMaterialPropertyData refTempPropData = null;
            // A Reference Temperature property is merged: its data moves under the expansion
            // property as secant and isotropic, and the separate property is removed.
            if (refTemp != null)
            {
                refTempPropData = refTemp.GetMaterialPropertyDataByQualifier("Reference Temperature");
                if (refTempPropData != null)
                {
                    refTempPropData.DefinitionMethod = "Secant";
                    refTempPropData.Behavior = ISOTROPIC;
                    prop.MaterialPropertyDatas.Add(refTempPropData);
                }
                materialLoadData.Material.MaterialProperties.Remove(refTemp);
            }

            // need to update properties with reference to a metafile so that the exceptions are not thrown later in code
            if (refTempPropData == null)
            {
                // Without reference temperature data, extra metadata is copied from the master's
                // property of the new name.
                IMaterialProperty metaProp = materialLoadData.Data.MasterMaterial.MaterialProperties.GetByType(prop.TypeName);
                if (metaProp != null)
                    MaterialPropertyClass.SetExtraMetaData(metaProp, prop);
            }

            // honor old behavior, it would look for a single independent variable
            // if there is only one we need to make sure that we add 22 celcius into it's
            // data set
            IMaterialPropertyData wrongData = prop.GetMaterialPropertyDataByQualifier("Reference Temperature", QualifierCollHelper.CreateQualifierColl("Secant", ISOTROPIC));
            // Ensures a secant, isotropic Reference Temperature data set exists, building it from
            // the master material when absent.
            if (wrongData == null)
                wrongData = prop.IncludePropertyData(materialLoadData.Data.MasterMaterial, prop.TypeName, "Reference Temperature", "Secant", ISOTROPIC);
           
            // With no Reference Temperature property and exactly one expansion value, 22 C is
            // written as the reference temperature and the material is flagged. Example: a single
            // value at 20 C gets reference 22 C.
            if ((refTemp == null && dependant != null && dependant.Count() == 1) && wrongData != null)
            {
                IMaterialVariable var = wrongData.GetMaterialVariableByType("Reference Temperature");
                if (var != null)
                {
                    var.SetDatum(0, 22.00, "C");
                    materialLoadData.Material.RefTempAddedByReader = true;
                }
            }
        }

        /// <summary>
        /// Corrects the Material Damping Factor
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void CorrectMaterialDampingFactor(LegacyMaterialLoadData materialLoadData)
        {
            IMaterialProperty prop = null;
            // The legacy damping property gets the new name, and its data and dependent variable
            // are renamed along with it.
            prop = materialLoadData.Material.MaterialProperties.GetByType("Material Damping Factor");
            if (prop != null)
            {
                // change the Type Name
                prop.TypeName = "Damping Factor (β)";

                foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
                {
                    if (data.TypeName == "Material Damping Factor")
                    {
                        data.TypeName = "Damping Factor (β)";
                        // The dependent variable is renamed to "k-Matrix Damping Multiplier" when
                        // present.
                        IMaterialVariable dependant = data.GetMaterialVariableByType("Material Damping Factor");
                        if (dependant != null)
                            dependant.TypeName = "k-Matrix Damping Multiplier";
                    }
                }
            }
        }

        /// <summary>
        /// Processes Resistivity, replaces orthotropic data.
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void ProcessOrthotropicResistivity(LegacyMaterialLoadData materialLoadData)
        {
            IMaterialProperty prop = null;
            // Only orthotropic Resistivity data is changed.
            prop = materialLoadData.Material.MaterialProperties.GetByType("Resistivity");

            if (prop != null)
            {
                foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
                {
                    if (data.Behavior == ORTHOTROPIC)
                    {
                        // Variables named "Resitivity ... direction" are renamed to "Resistivity
                        // ... direction" when present.
                        IMaterialVariable x = data.GetMaterialVariableByType("Resitivity X direction");
                        IMaterialVariable y = data.GetMaterialVariableByType("Resitivity Y direction");
                        IMaterialVariable z = data.GetMaterialVariableByType("Resitivity Z direction");
                       
                        if (x != null)
                            x.TypeName = "Resistivity X direction";
                        
                        if (y != null)
                            y.TypeName = "Resistivity Y direction";

                        if (z != null)
                            z.TypeName = "Resistivity Z direction";
                    }
                }
            }
        }

        /// <summary>
        /// Checks the order of the variables and ajusts the Strain data for multi-linear isotropic and kinematic hardending.
        /// </summary>
        /// <param name="prLoadData">The current PRLoadData of the PropertyData.</param>
        /// <param name="propertyData">The PropertyData itself.</param>
        private void CorrectStrainForMultilinearHardening(PRLoadData prLoadData, IMaterialPropertyData propertyData)
        {
            if (propertyData != null)
            {
                // Only the multilinear kinematic and isotropic hardening types are converted.
                if (!(prLoadData.MaterialProperty.TypeName == "Multilinear Kinematic Hardening" ||
                    prLoadData.MaterialProperty.TypeName == "Multilinear Isotropic Hardening"))
                    return;

                // find the variable "Strain"
                IMaterialVariable strain = propertyData.GetMaterialVariableByType("Strain");

                if (strain != null)
                {
                    // find the temperature
                    IMaterialVariable temperature = propertyData.GetMaterialVariableByType("Temperature");
                    // A Temperature variable is added if missing, so the rows can be grouped by
                    // temperature.
                    if(temperature == null)
                        propertyData.Variables.AddNew("Temperature", false);

                    // A null sorted set means there is no data to convert.
                    ISortedVariableTable sortedVariableTable = propertyData.GetSortedRowSet("Temperature");
                    if (sortedVariableTable == null)    // if there is no sorted table, return as there is no data
                        return;

                    List<double> strain1 = new List<double>();
                    List<double> stress1 = new List<double>();
                    List<double> temp1 = new List<double>();


                    // The total row count, kept for the RemoveRows call after all groups are
                    // converted.
                    int count = sortedVariableTable.Count;
                    // The unique set holds one sorted table per distinct temperature.
                    ISortedTableColl uniqueSortedTableColl = sortedVariableTable.UniqueSet;
                    int uniqueSortedTableColl_Count = uniqueSortedTableColl.Count;

                    for (int uniqueSortCount = 0; uniqueSortCount < uniqueSortedTableColl_Count; uniqueSortCount++)
                    {
                        ISortedVariableTable currentSet = uniqueSortedTableColl.Get(uniqueSortCount);
                        // Each temperature group is ordered by strain before the modulus is taken
                        // from its first rows.
                        currentSet.OrderBy = "Strain";
                        int currentIndex = currentSet.Count;

                        double newStrain = 0.0d;
                        // If no row qualifies, the modulus stays at MaxValue, so stress / modulus
                        // is close to zero and strains pass through almost unchanged.
                        double modulus = double.MaxValue;


                        double oldStress   = currentSet.GetDatum(0, "Stress").Value;
                        double oldStrain   = currentSet.GetDatum(0, "Strain").Value;
                        double oldTemp     = currentSet.GetDatum(0, "Temperature").Value;

                        int startPoint = 0;

                        // The modulus comes from row 0 if both its strain and stress are positive,
                        // else from row 1; conversion starts after that row. Example: rows (0,0),
                        // (0.001,200) and (0.01,250) give a modulus of 200000 and a start of 2.
                        if (oldStrain > 0.0d && oldStress > 0.0d)
                        {
                            modulus = oldStress / oldStrain;
                            startPoint = 1;
                        }
                        else
                        {
                            oldStress = currentSet.GetDatum(1, "Stress").Value;
                            oldStrain = currentSet.GetDatum(1, "Strain").Value;
                            if (oldStrain > 0.0d && oldStress > 0.0d)
                            {
                                modulus = oldStress / oldStrain;
                                startPoint = 2;
                            }
                        }

                        // set first element, where the strain is zero
                        strain1.Add(0.0d);
                        // Each group starts with zero plastic strain at the stress of the row that
                        // gave the modulus. Example: (0, 200) for the rows above.
                        stress1.Add(oldStress);
                        temp1.Add(oldTemp);


                        // Each remaining row becomes plastic strain = strain - stress / modulus.
                        // Example: 0.01 - 250 / 200000 = 0.00875.
                        for (int currentRow = startPoint; currentRow < currentIndex; currentRow++)
                        {
                            oldStress   = currentSet.GetDatum(currentRow, "Stress").Value;
                            oldStrain   = currentSet.GetDatum(currentRow, "Strain").Value;

                            // plastic strain = total strain - (stress/modulus)
                            newStrain = oldStrain - (oldStress / modulus);
                            strain1.Add(newStrain);
                            stress1.Add(oldStress);
                            temp1.Add(oldTemp);
                        }
                    }

                    // remove the allocated memory, this removes the rows including the primary_dependants
                    propertyData.RemoveRows(0, (uint)(count-1));

                    // get the variables from the property data
                    IDataVariable vStrain = propertyData.GetVariableByType("Strain");
                    IDataVariable vStress = propertyData.GetVariableByType("Stress");
                    IDataVariable vTemp   = propertyData.GetVariableByType("Temperature");

                    // The variable is renamed to Plastic Strain with empty default units.
                    strain.TypeName = "Plastic Strain";
                    strain.DefaultUnits = "";
                    
                    
                    // Every converted point is written with fixed units: "m m^-1" for strain, "Pa"
                    // for stress and "C" for temperature.
                    for(int counter = strain1.Count, i = 0; i < counter; i++)
                    {
                        vStrain.SetDatum((uint)i, strain1[i], "m m^-1");
                        vStress.SetDatum((uint)i, stress1[i], "Pa");
                        vTemp.SetDatum((uint)i, temp1[i], "C");
                    }
                }
            }
        }

        /// <summary>
        /// Corrects the Isotropic Elasticity
        /// </summary>
        /// <param name="materialLoadData">The current material load data object.</param>
        private void PopulateIsotropicElasticity(LegacyMaterialLoadData materialLoadData)
        {
            IMaterialProperty youngsModulus = null;
            IMaterialProperty poissonsRatio = null;
            IMaterialProperty isoElasticity = null;

            youngsModulus = materialLoadData.Material.MaterialProperties.GetByType(YOUNGS_MODULUS);
            poissonsRatio = materialLoadData.Material.MaterialProperties.GetByType(POISSONS_RATIO);

            // Both legacy properties are taken out of the material; a single "Isotropic
            // Elasticity" property replaces them when either one exists.
            materialLoadData.Material.MaterialProperties.Remove(youngsModulus);
            materialLoadData.Material.MaterialProperties.Remove(poissonsRatio);

            if(youngsModulus != null || poissonsRatio != null)
            {
                 isoElasticity = materialLoadData.Material.MaterialProperties.AddNew() as IMaterialProperty;
                 isoElasticity.TypeName = "Isotropic Elasticity";
            }

            if ((youngsModulus == null && poissonsRatio == null) || (isoElasticity == null))
                return;

            // Temporary variable that collects the temperatures of both legacy properties as the
            // rows of the new data.
            IMaterialVariable variable = new MaterialVariableClass() as IMaterialVariable;
            if (variable == null)
                throw new FormatNotSupportedException("Unable to create MaterialVariableClass");

            int totalPointCount                 = 0;
            IVariableTable youngsModulusData    = null;
            IVariableTable poissonsRatioData    = null;

            if (youngsModulus != null)
            {
                // Only the first property data of each legacy property is used; its primary
                // independent values, undefined values excepted, are appended as temperatures in
                // "C".
                youngsModulusData       = youngsModulus.MaterialPropertyDatas.Get(0);
                IDataVariable ymPrimary = youngsModulusData.PrimaryIndependent;

                if (ymPrimary != null)
                {
                    for (int row = 0; row < ymPrimary.DatumColl.Count; row++)
                    {
                        IDatum datum = ymPrimary.DatumColl.Get(row) as IDatum;
                        if (!Util.IsUndefinedValue(datum.Value))
                        {
                            variable.SetDatum((uint)totalPointCount, datum.Value, "C");
                            totalPointCount++;
                        }
                     }
                }
            }

            if (poissonsRatio != null)
            {
                poissonsRatioData       = poissonsRatio.MaterialPropertyDatas.Get(0);
                IDataVariable prPrimary = poissonsRatioData.PrimaryIndependent;

                if (prPrimary != null)
                {
                    for (int row = 0; row < prPrimary.DatumColl.Count; row++)
                    {
                        IDatum datum = prPrimary.DatumColl.Get(row) as IDatum;
                        if (!Util.IsUndefinedValue(datum.Value))
                        {
                            variable.SetDatum((uint)totalPointCount, datum.Value, "C");
                            totalPointCount++;
                        }
                    }
                }
            }

            // The new property is suppressed if either legacy property was.
            bool suppressed = false;
            if (MaterialPropertyClass.TestQualifiersForOption(youngsModulus, "Suppressed", "true"))
                suppressed = true;

            if (MaterialPropertyClass.TestQualifiersForOption(poissonsRatio, "Suppressed", "true"))
                suppressed = true;

            if (suppressed)
            {
                IQualifier qualifier = isoElasticity.QualifierColl.AddNew() as IQualifier;
                (qualifier as QualifierClass).Name = "Suppressed";
                (qualifier as QualifierClass).Qualification = "true";
            }

            // The data set comes from the property or, if absent, from the master material;
            // failing both is an error.
            IMaterialPropertyData isoElasticityData = 
                isoElasticity.GetMaterialPropertyDataByQualifier("Isotropic Elasticity", null);

            if (isoElasticityData == null)
            {
                isoElasticityData = isoElasticity.IncludePropertyData(
                                        materialLoadData.Data.MasterMaterial, 
                                        isoElasticity.TypeName, 
                                        "Isotropic Elasticity", null, null);
                if (isoElasticityData == null)
                    throw new FormatNotSupportedException("Unable to IncludePropertyData \"Isotropic Elasticity\"");
            }

            IMaterialVariable pr = (IMaterialVariable)isoElasticityData.GetMaterialVariableByType(POISSONS_RATIO);
            IMaterialVariable ym = (IMaterialVariable)isoElasticityData.GetMaterialVariableByType(YOUNGS_MODULUS);

            if (variable.DatumColl.Count > 0)
            {
                // Duplicates are removed from the end backwards, so a removal never shifts an
                // index that has yet to be visited.
                for (int i = variable.DatumColl.Count - 1; i >= 0; i--)
                {
                    double datumValue = variable.DatumColl.Get(i).Value;
                    if (variable.ValueDuplicated(datumValue, null, 0) == true)
                        variable.DatumColl.Remove(variable.DatumColl.Get(i));
                }
                

                // The collected temperatures become the Temperature variable, which is then made
                // primary independent.
                IMaterialVariable temps = isoElasticityData.GetMaterialVariableByType("Temperature");
                for(uint i = 0; i < variable.Count(); i++)
                {
                    IDatum temp = variable.GetDatum(i);
                    temps.SetDatum(i, temp.Value, temp.Unit);
                }

                isoElasticityData.SetPrimaryIndependent("Temperature");

                // Each temperature gets Young's modulus and Poisson's ratio interpolated from the
                // legacy data. Example: temperatures 20 and 100 each take the interpolated value
                // at that temperature.
                for (int i = 0; i < temps.DatumColl.Count; i++)
                {
                    double value = temps.DatumColl.Get(i).Value;
                    if (youngsModulusData != null)
                    {
                        IDatum ymTemp = youngsModulusData.GetInterpolatedDatum(value, null, YOUNGS_MODULUS, null);
                        ym.SetDatum((uint)i, ymTemp.Value, null);
                    }

                    if (poissonsRatioData != null)
                    {
                        IDatum prTemp = poissonsRatioData.GetInterpolatedDatum(value, null, POISSONS_RATIO, null);
                        pr.SetDatum((uint)i, prTemp.Value, null);
                    }
                }
            }
            else
            {
                // Without temperatures, the first value of each legacy property's first dependent
                // variable is copied to index 0.
                if (youngsModulusData != null)
                {
                    IDataVariable ymVariable = youngsModulusData.Dependents.Get(0);
                    ym.SetDatum(0, ymVariable.DatumColl.Get(0).Value);
                }

                if (poissonsRatioData != null)
                {
                    IDataVariable prVariable = poissonsRatioData.Dependents.Get(0);
                    pr.SetDatum(0, prVariable.DatumColl.Get(0).Value);
                }
            }
        }

        /// <summary>
        /// Drops any Ductility property from the material; no replacement is created.
        /// </summary>
        private void RemoveDuctility(LegacyMaterialLoadData materialLoadData)
        {
            IMaterialProperty Ductility = materialLoadData.Material.GetPropertyByType("Ductility");

            if (Ductility != null)
            {
                materialLoadData.Material.MaterialProperties.Remove(Ductility);
            }
        }

        /// <summary>
        /// Ensures that the units of every variable and datum of the material are set.
        /// </summary>
        /// <param name="material">The material to ensure the units are set on.</param>
        private void EnsureUnitsExist(IMaterial material)
        {
            // A null material is left alone.
            if (material == null)
                return;

            foreach (IMaterialProperty materialProperty in material.MaterialProperties)
            {
                foreach (IVariableTable variableTable in materialProperty.MaterialPropertyDatas)
                {
                    foreach (IDataVariable dataVariable in variableTable.Variables)
                    {
                        // Null default units become empty; a getter that throws is also answered
                        // by setting empty units.
                        try
                        {
                            if (dataVariable.DefaultUnits == null)
                                dataVariable.DefaultUnits = String.Empty;
                        }
                        catch
                        {
                            dataVariable.DefaultUnits = String.Empty;
                        }

                        foreach (IDatum datum in dataVariable.DatumColl)
                        {
                            // A datum with a null, empty or "[undefval]" unit keeps its value and
                            // gets an empty unit.
                            if (String.IsNullOrEmpty(datum.Unit) || datum.Unit == "[undefval]")
                            {
                                datum.SetValue(datum.Value, string.Empty);
                            }
                        }
                    }

                    // The primary independent variable gets the same treatment as the variables
                    // above.
                    if (variableTable.PrimaryIndependent != null)
                    {
                        IDataVariable data = variableTable.PrimaryIndependent;

                        try
                        {
                            if (data.DefaultUnits == null)
                                data.DefaultUnits = String.Empty;
                        }
                        catch
                        {
                            data.DefaultUnits = String.Empty;
                        }

                        foreach (IDatum datum in data.DatumColl)
                        {
                            if (String.IsNullOrEmpty(datum.Unit) || datum.Unit == "[undefval]")
                            {
                                datum.SetValue(datum.Value, string.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the raw stream values with the matching meta data (if it exists).
        /// </summary>
        /// <param name="prLoadData">The specific property load data to correct from.</param>
        /// <param name="PropertyName">The property name (inout) parameter to apply meta data to.</param>
        /// <param name="DefinitionMethod">The definition method (inout) parameter to apply meta data to.</param>
        /// <param name="Behavior">The behavior (inout) parameter to apply meta data to.</param>
        /// <param name="propDetailsName">The property details name set if a match is found.</param>
        /// <remarks>
        /// This will overwrite variables PropertyName, DefinitionMethod, Behavior with corrected data.
        /// </remarks>
        private void MatchPropertyNameToMetaData(LegacyPRLoadData prLoadData, ref string PropertyName,
            ref string DefinitionMethod, ref string Behavior, ref string propDetailsName)
        {
            // Searches the master material in order; for each property, its data is checked before
            // its name, and the first hit returns.
            foreach (IMaterialProperty materialProperty in prLoadData.Data.MasterMaterial.MaterialProperties)
            {
                CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();
                foreach (IMaterialPropertyData propData in materialProperty.MaterialPropertyDatas)
                {
                    // A data set matching type name, definition method and behaviour (ignoring
                    // case) gives the parent property's type name, the data's type name, and the
                    // data's method and behaviour.
                    if (string.Compare(propData.TypeName, PropertyName, true) == 0 &&
                        string.Compare(propData.DefinitionMethod, DefinitionMethod, true) == 0 &&
                        string.Compare(propData.Behavior, Behavior, true) == 0)
                    {
                        PropertyName      = materialProperty.TypeName;
                        propDetailsName   = propData.TypeName;
                        DefinitionMethod  = propData.DefinitionMethod;
                        Behavior          = propData.Behavior;
                        return;
                    }
                }

                // Otherwise, a property whose type name matches ignoring case gives its own casing
                // to the name; the definition method and behaviour stay unchanged.
                if (comparer.Compare(PropertyName, materialProperty.TypeName) == 0)
                {
                    PropertyName = materialProperty.TypeName;
                    propDetailsName = materialProperty.TypeName;
                    return;
                }
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
