/*
 * Writes material and mixture collections as an EngineeringData XML library, merged into an
 * existing file, into a new file or into a returned string, and passes reading on to
 * WBEDFileReader. Every file save goes through CommonSave, which flattens the inputs, loads or
 * builds the root, removes or rejects same-named entries, and then writes materials before
 * mixtures. DelegateWriteMaterials gives each worker thread a contiguous slice of the materials.
 * Workers build detached elements in their own ThreadXmlWriteData lists and draw shared "pr" and
 * "pa" ids from one locked SharedXmlWriteData. After joining the workers in order, the main thread
 * grafts their elements into the document's sections.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Melviren.TabularData;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.MatMLReaderWriter;
#endregion

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Writing is done in this class, while both load methods pass straight to a new
    /// WBEDFileReader. The class has no instance fields, so one instance can serve any number of
    /// calls; per-call state lives in SharedXmlWriteData and ThreadXmlWriteData.
    /// </summary>
    public class MatMLReaderWriterClass : IReaderWriterItf
    {
        // Value marking a field variable default, lower or upper limit as program controlled.
        private const double ProgramControlledValue = 7.888609052210118e-31;

        /// <summary>
        /// One token of a unit string: the unit name and, if a caret followed it, the exponent
        /// text. Both stay strings and are copied verbatim into the Name and power of a Unit
        /// element by WriteUnitsElement.
        /// </summary>
        class CUnitInfo
        {
            public string unit = "";
            public string power = "";

            /// <summary>
            /// Splits on spaces; a caret switches the following characters, up to the next space,
            /// into the power. Tracing "kg m^-1 s^-2": 'k' under the initial whitespace flag opens
            /// token one and 'g' extends it to "kg". The space resets both flags, 'm' opens token
            /// two, '^' turns on power mode so "-1" becomes its power, and "s" likewise gets "-2".
            /// A token without a caret keeps power "". Repeated spaces open nothing, because only a
            /// non-space character opens a token.
            /// </summary>
            public static void Tokenize(string input, out List<CUnitInfo> output)
            {
                output = new List<CUnitInfo>();
                // The undefined marker is kept whole as a single token with power "1" instead of
                // being scanned, so it reaches the output as one Unit element.
                if (input == "[undefval]")
                {
                    output.Add(new CUnitInfo());
                    output[0].power = "1";
                    output[0].unit = "[undefval]";
                    return;
                }

                // bWhiteSpace starts true so that the first non-space character opens the first
                // token. bPower says whether characters go into the current token's power rather
                // than its name.
                bool bWhiteSpace = true;
                bool bPower = false;
                for (int nCount = 0; nCount < input.Length; ++nCount)
                {
                    if (input[nCount] == ' ')
                    {
                        //// Whitespace found - flag for start of new unit (if any non-whitespace characters encountered).
                        bWhiteSpace = true;
                        bPower = false;    // Power can't carry across a space boundary.
                    }
                    else if (input[nCount] == '^')
                    {
                        // Clearing bWhiteSpace keeps the characters after the caret in the current
                        // token's power instead of opening a new token.
                        bPower = true;
                        bWhiteSpace = false;
                    }
                    else
                    {
                        //// Not whitespace - add character to current unit.
                        if (bWhiteSpace)
                        {
                            output.Add(new CUnitInfo());
                        }

                        if (bPower)
                        {
                            var cUnit = output[output.Count - 1];
                            cUnit.power += input[nCount];
                        }
                        else
                        {
                            var cUnit = output[output.Count - 1];
                            cUnit.unit += input[nCount];
                        }

                        bWhiteSpace = false;
                    }
                }
            }
        }

		/// <summary>
		/// Project save always clears the destination and replaces same-named entries. It writes
		/// data without applying scale and offset, but does emit the legacy Offset and Scale
		/// qualifiers, and it computes no localized names. The notes text is empty.
		/// </summary>
		public void ProjectSave(object source, string destfile, string unitSystem)
		{
			bool applyScaleOffset = false;
			bool replaceEntries = true;
			bool overwriteDestination = true;
            bool writeScaleOffset = true;
            bool writeLocalizedNames = false;
			List<object> param = new List<object>();
			param.Add(source);
			CommonSave(param, destfile, replaceEntries, overwriteDestination,"", unitSystem, applyScaleOffset, writeScaleOffset, writeLocalizedNames);
		}
		
		
		public void Save(object source,
                         string destfile,
                         bool replaceEntries,
                         bool overwriteDestination,
                         bool applyScaleOffset, string unitSystem)
        {
            // General save: replacement, overwrite and scale-offset application come from the
            // caller. The Offset and Scale qualifiers are not written and localized names are not
            // computed, though a stored Localized Name qualifier is still carried over by
            // WriteQualifiers.
            bool writeScaleOffset = false;
            bool writeLocalizedNames = false;
            List<object> param = new List<object>();
            param.Add(source);
            CommonSave(param, destfile, replaceEntries, overwriteDestination, "", unitSystem, applyScaleOffset, writeScaleOffset, writeLocalizedNames);
        }

        //this method is for data transfer 
        public void SaveForTransfer(object source,
                         string destfile,
                         bool replaceEntries,
                         bool overwriteDestination,
                         bool applyScaleOffset,
                         bool writeLocalizedNames,
                         string unitSystem)
        {
            // Same as Save except that the caller decides whether localized names are computed.
            // With writeLocalizedNames true, WriteQualifiers also writes numeric field variable
            // defaults and limits instead of "Program Controlled" and drops Field Units.
            bool writeScaleOffset = false;
            List<object> param = new List<object>();
            param.Add(source);
            CommonSave(param, destfile, replaceEntries, overwriteDestination, "", unitSystem, applyScaleOffset, writeScaleOffset, writeLocalizedNames);
        }
        //This should be the only method which saves all types of things

        public void CommonSave(
            List<object> items,
            string file,
            bool replaceItems,
            bool clearContents,
            string notes,
            string unitSystem,
            bool scaleOffsetOfData,
            bool writeScaleOffset,
            bool writeLocalizedName)
        {
            // An empty items list is accepted and saves only the skeleton or the loaded file, plus
            // any Materials, MatML_Doc and Metadata sections that were missing. Both failing
            // checks throw ArgumentNullException without a parameter name.
            if (items == null ||
                string.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException();
            }

            // Inputs are flattened into these two collections, so any mix of single items and
            // collections is handled by one material write and one mixture write.
            IMaterialColl matCollection = new MaterialCollClass();
            IMixtureColl mixtureCollection = new MixtureCollClass();

            //Break the incoming objects based on their types ie. material and mixture
            foreach (var itemBase in items)
            {
                if (itemBase is IMaterialColl)
                {
                    foreach (IMaterial param in (itemBase as IMaterialColl))
                    {
                        matCollection.Add(param);
                    }

                    // SetDefault is called once per material collection, in input order.
                    // SharedXmlWriteData later reads the defaults back through GetDefault, and
                    // WriteMaterials flags the Material elements that are the same object
                    // reference.
                    matCollection.SetDefault("DefaultSolidMaterial", (itemBase as IMaterialColl).GetDefault("DefaultSolidMaterial"));
                    matCollection.SetDefault("DefaultFluidMaterial", (itemBase as IMaterialColl).GetDefault("DefaultFluidMaterial"));
                }
                else if(itemBase is IMaterial)
                {
                    matCollection.Add(itemBase as IMaterial);
                }
                else if(itemBase is IMixtureColl)
                {
                    foreach (IMixture mixture in (itemBase as IMixtureColl))
                    {
                        mixtureCollection.Add(mixture);
                    }
                }
                else if (itemBase is IMixture)
                {
                    mixtureCollection.Add(itemBase as IMixture);
                }
                else
                {
                    // Any other item type aborts the whole save before the file is read or
                    // written.
                    throw new ArgumentException("Invalid data type passed to save operation.");
                }
            }


            // The same document serves as the parsed existing library and as the output. Every
            // worker thread later creates its elements on it through
            // SharedXmlWriteData.CreateElement.
            XmlDocument writerDocument = new SafeXmlDocument();

            XmlElement engSchemaSchemaElem = null;

            // With clearContents false and the file present, the save merges into the file's
            // content. Otherwise a fresh skeleton is built below and the file is overwritten on
            // save.
            if (clearContents == false &&
                File.Exists(file))
            {
                // load existing matml schema (normal operation)
                using (XmlReader reader = XmlReader.Create(file))
                {
                    // MoveToContent positions the reader on the root element, so the loaded
                    // document carries no XML declaration and the single header inserted further
                    // down does not duplicate one.
                    reader.MoveToContent();
                    writerDocument.Load(reader);
                    reader.Close();
                }

                // GetElementsByTagName searches at any depth and only the first match is used. A
                // file without an EngineeringData element is refused before anything changes.
                XmlNodeList engLibList = writerDocument.GetElementsByTagName("EngineeringData");
                if (engLibList.Count == 0)
                {
                    throw new ArgumentException("The file '" + file + "' is not a valid Engineering Data Library.");
                }

                engSchemaSchemaElem = engLibList[0] as XmlElement;

            }

            // if doesn't exist then make new skeletal document
            if (engSchemaSchemaElem == null)
            {
                // A fresh root carries the current version and revision date, plus a Notes child
                // holding the notes text; the three public wrappers pass that text as an empty
                // string.
                engSchemaSchemaElem = writerDocument.CreateElement("EngineeringData");
		// Create file version attribute
                    engSchemaSchemaElem.SetAttribute("version", VersionUtils.CurrentVersion.ToString());
                    engSchemaSchemaElem.SetAttribute("versiondate", VersionUtils.RevisionDate.ToString());
                writerDocument.AppendChild(engSchemaSchemaElem);

                XmlElement matMLNotesElem = writerDocument.CreateElement("Notes");
                matMLNotesElem.InnerText = notes;
                engSchemaSchemaElem.AppendChild(matMLNotesElem);
            }

            // Xml header
            writerDocument.InsertBefore(writerDocument.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\""), engSchemaSchemaElem);

            // Add materials -- top level
            XmlNodeList matMLList = engSchemaSchemaElem.SelectNodes("./Materials/MatML_Doc");

            // A library may hold at most one Materials/MatML_Doc; a second one makes the save
            // throw before any material is written.
            if (matMLList.Count > 0)
            {
                if (matMLList.Count > 1)
                {
                    throw new Exception("More than one Materials element was found.");
                }

                // Removing the whole MatML_Doc makes DelegateWriteMaterials build a new one with
                // its own Metadata.
                if (clearContents == true)
                {
                    engSchemaSchemaElem.RemoveChild(matMLList[0]);
                }
                else if (matCollection.Count > 0)
                {
                    // confirm each of the materials to be written do not already exist.
                    // find all 'BulkDetails' in library, if name found exit with error
                    XmlNodeList nameNodes = engSchemaSchemaElem.SelectNodes("./Materials/MatML_Doc/Material/BulkDetails/Name");

                    // Display names are compared exactly, case-sensitively, with every BulkDetails
                    // Name. With replaceItems the enclosing Material element (the Name's
                    // grandparent) is removed so the new definition takes its place; otherwise the
                    // save throws, and since the file is saved only at the end, nothing reaches
                    // disk.
                    foreach (IMaterial mat in matCollection)
                    {
                        foreach (XmlNode nameNode in nameNodes)
                        {
                            if (nameNode.InnerText == mat.DisplayName)
                            {
                                if (replaceItems == true)
                                {
                                    matMLList[0].RemoveChild(nameNode.ParentNode.ParentNode);
                                }
                                else
                                {
                                    throw new Exception("A material with the name " + mat.DisplayName + " is already in the library.");
                                }
                            }
                        }
                    }
                }
            }

            // Materials are written before mixtures so that DelegateWriteMixtures finds them by
            // name and does not write them again. This call may run several threads. With no
            // materials it still adds the Materials, MatML_Doc and Metadata sections when they are
            // missing.
            if (matCollection != null)
            {
                DelegateWriteMaterials(writerDocument, engSchemaSchemaElem, matCollection, unitSystem, scaleOffsetOfData, writeScaleOffset, writeLocalizedName, false);
            }

            XmlNodeList mixtureMLList = engSchemaSchemaElem.SelectNodes("./Mixtures");

            // The same single-section rule as for materials applies. clearContents empties the
            // existing Mixtures element in place rather than removing it.
            if (mixtureMLList.Count > 0)
            {
                if (mixtureMLList.Count > 1)
                {
                    throw new Exception("More than one Mixtures element was found.");
                }

                if (clearContents == true)
                {
                    mixtureMLList[0].RemoveAll();
                }
                else if (mixtureCollection.Count > 0)
                {
                    // Only Mixture elements directly under the Mixtures section are matched,
                    // through the Name's grandparent check below. A match is removed whole when
                    // replaceItems is set; otherwise the save throws.
                    XmlNodeList mixNameNodes = mixtureMLList[0].SelectNodes("./Mixture/Name");

                    foreach (IMixture mix in mixtureCollection)
                    {
                        foreach (XmlNode nameNode in mixNameNodes)
                        {
                            if (nameNode.InnerText == mix.DisplayName &&
                                nameNode.ParentNode.ParentNode == mixtureMLList[0])
                            {
                                if (replaceItems == true)
                                {
                                    mixtureMLList[0].RemoveChild(nameNode.ParentNode);
                                }
                                else
                                {
                                    throw new Exception("A mixture with the name " + mix.DisplayName + " is already in the library.");
                                }
                            }
                        }
                    }
                }
            }

            // Mixtures are written last. Materials they reference that are still missing from the
            // library are written through one extra DelegateWriteMaterials call per mixture.
            DelegateWriteMixtures(writerDocument, engSchemaSchemaElem, mixtureCollection, unitSystem, scaleOffsetOfData, writeScaleOffset, writeLocalizedName, true);

            // Save document
            writerDocument.Save(file);

        }

        /// <summary>
        /// Writes the mixtures of the collection and any of their materials that are not yet in the library.
        /// </summary>
        private void DelegateWriteMixtures(XmlDocument writerDocument, XmlElement pParentElem, IMixtureColl pMixtureColl, string unitSystem, bool scaleOffsetOfData, bool writeScaleOffset, bool writeLocalizedNames, bool useSingleThread)
        {
            // An empty collection adds nothing, not even an empty Mixtures element.
            if (pMixtureColl.Count > 0)
            {
                // An existing Mixtures section is reused. A new one stays detached until every
                // mixture is built and is then appended after the Materials section written
                // earlier.
                bool bNeedToAppendMix = true;

                XmlElement mixtureELem;
                XmlNode mixMLEles = pParentElem.SelectSingleNode("./Mixtures");
                if (mixMLEles == null)
                {
                    mixtureELem = writerDocument.CreateElement("Mixtures");
                }
                else
                {
                    mixtureELem = mixMLEles as XmlElement;
                    bNeedToAppendMix = false;
                }

                foreach (IMixture pMixture in pMixtureColl)
                {
                    // Collects this mixture's materials that have no BulkDetails entry yet, so
                    // each is written once as a full material. They are written before the next
                    // mixture is examined, so a material shared with a later mixture is then found
                    // and skipped.
                    var mats = new MaterialCollClass();
                    XmlElement mixMLElement, nameELem, mixMatMLElement;
                    mixMLElement = writerDocument.CreateElement("Mixture");
                    mixtureELem.AppendChild(mixMLElement);
                    nameELem = writerDocument.CreateElement("Name");
                    nameELem.InnerText = pMixture.DisplayName;
                    mixMLElement.AppendChild(nameELem);
                    mixMatMLElement = writerDocument.CreateElement("Materials");
                    mixMLElement.AppendChild(mixMatMLElement);

                    foreach (IMaterial pMaterial in pMixture.MaterialList)
                    {
                        XmlElement mixMLMaterial;
                        mixMLMaterial = writerDocument.CreateElement("Material");
                        mixMatMLElement.AppendChild(mixMLMaterial);
                        nameELem = writerDocument.CreateElement("Name");
                        nameELem.InnerText = pMaterial.DisplayName;
                        mixMLMaterial.AppendChild(nameELem);

                        // Source is written only when non-empty; otherwise the reference holds
                        // just its Name.
                        if (!String.IsNullOrEmpty(pMaterial.Source))
                        {
                            XmlElement mixMLMatSource = writerDocument.CreateElement("Source");
                            mixMLMatSource.InnerText = pMaterial.Source;
                            mixMLMaterial.AppendChild(mixMLMatSource);
                        }
                        // ToXPathLiteral quotes the display name, so names containing apostrophes
                        // or double quotes still form a valid predicate.
                        XmlNode bMn = pParentElem.SelectSingleNode("./Materials/MatML_Doc/Material/BulkDetails[Name=" + ToXPathLiteral(pMaterial.DisplayName) + "]");

                        if (bMn == null)
                        {
                            //Add all the materials to the matColl for which no prepared material has been added.
                            mats.Add(pMaterial);
                        }

                    }

                    if (mats.Count > 0)
                    {
                        // Passing false for useSingleThread lets these materials be split across
                        // worker threads like the main material write.
                        bool mainThread = false;
                        DelegateWriteMaterials(writerDocument, pParentElem, mats, unitSystem, scaleOffsetOfData, writeScaleOffset, writeLocalizedNames, mainThread);
                    }
                }

                // Add final root back to writerDocument
                if (bNeedToAppendMix)
                    pParentElem.AppendChild(mixtureELem);
            }
        }

        /// <summary>
        /// Turns any string into an XPath 1.0 string literal, and a null becomes ''. Without an
        /// apostrophe the value is wrapped in apostrophes. With an apostrophe but no double quote
        /// it is wrapped in double quotes, so it's becomes "it's". With both, it is split at each
        /// apostrophe and rejoined with concat: a'b"c becomes concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Builds a standalone document in memory and returns its text: the declaration, an
        /// EngineeringData root with version, revision date and empty Notes, the materials, then
        /// empty Loads and BeamSections elements. Only a material collection or a single material
        /// is written; any other source yields the skeleton alone. No Offset or Scale qualifiers
        /// and no localized names are generated.
        /// </summary>
        public string GetXMLAsString(object source, string unitSystem, bool applyScaleOffset)
        {
            XmlDocument writerDocument = new SafeXmlDocument();

            writerDocument.AppendChild(writerDocument.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\""));

            XmlElement engSchemaSchemaElem = writerDocument.CreateElement("EngineeringData");
            engSchemaSchemaElem.SetAttribute("version", VersionUtils.CurrentVersion.ToString());
            engSchemaSchemaElem.SetAttribute("versiondate", VersionUtils.RevisionDate.ToString());

            XmlElement matMLNotesElem = writerDocument.CreateElement("Notes");
            engSchemaSchemaElem.AppendChild(matMLNotesElem);

            bool writeScaleOffset = false;
            // The root is still detached here; DelegateWriteMaterials only needs it as the parent
            // element, and it is added to the document afterwards.
            if (source is IMaterialColl)
            {
                IMaterialColl pColl = source as IMaterialColl;
                DelegateWriteMaterials(writerDocument, engSchemaSchemaElem, pColl, unitSystem, applyScaleOffset, writeScaleOffset, false, false);
            }
            else if (source is IMaterial)
            {
                IMaterial mat = source as IMaterial;
                IMaterialColl pColl = new MaterialCollClass();
                pColl.Add(mat);
                DelegateWriteMaterials(writerDocument, engSchemaSchemaElem, pColl, unitSystem, applyScaleOffset, writeScaleOffset, false, false);
            }

            writerDocument.AppendChild(engSchemaSchemaElem);

            XmlElement loads = writerDocument.CreateElement("Loads");
            engSchemaSchemaElem.AppendChild(loads);

            XmlElement beamSection = writerDocument.CreateElement("BeamSections");
            engSchemaSchemaElem.AppendChild(beamSection);
            return writerDocument.OuterXml;

        }

        private void DelegateWriteMaterials(XmlDocument writerDocument, XmlElement pParentElem, IMaterialColl pMaterialColl, string unitSystem, bool applyScaleOffset, bool writeScaleOffset, bool writeLocalizedNames, bool useSingleThread)
        {
            // A null collection is rejected with NullReferenceException. An empty one starts no
            // thread but still creates any missing sections.
            if (pMaterialColl == null)
            {
                throw new NullReferenceException("Null material collection");
            }

            // Each entry is a (start index, count) slice of the collection, and counts differ by
            // at most one. For 10 materials on 4 processors the base count is 2 with remainder 2,
            // so the first two slices take one extra: (0,3), (3,3), (6,2), (8,2). For 3 materials
            // on 4 processors the slices are (0,1), (1,1), (2,1).
            List<KeyValuePair<int, int>> subThreadAssignments = new List<KeyValuePair<int, int>>();
            int nSubThreadCount = Environment.ProcessorCount;
            if (useSingleThread)
            {
                nSubThreadCount = 1;
            }
            
            int nSubThreadMatCount = pMaterialColl.Count / nSubThreadCount;
            int nRemainingMat = pMaterialColl.Count - (nSubThreadCount * nSubThreadMatCount);
            int nUnprocessedMatCount = 0;
            int nIndex;
            for (nIndex = 0; nIndex < nSubThreadCount; ++nIndex)
            {
                // Stops once every item is handed out, so no empty slice and no idle thread is
                // created.
                if (0 == nSubThreadMatCount && 0 == nRemainingMat)
                    break;

                // The start is the slice's base position plus the extra items given to earlier
                // slices; for slice 2 of the 10-on-4 example that is 2*2 + 2 = 6.
                int nCurrentIndex = (nIndex*nSubThreadMatCount) + nUnprocessedMatCount;
                if (nRemainingMat > 0)
                {
                    subThreadAssignments.Add(new KeyValuePair<int, int>(nCurrentIndex, (nSubThreadMatCount + 1)));
                    --nRemainingMat;
                    ++nUnprocessedMatCount;
                }
                else
                {
                    subThreadAssignments.Add(new KeyValuePair<int, int>(nCurrentIndex, (nSubThreadMatCount)));
                }
            }

            // For matMlExists, matmleleminternalExists and metadataExists, true means the element
            // was just created and must be appended at the end of this method, and false means the
            // document already holds it.
            bool matMlExists = true;
            XmlElement materialMLElem;
            XmlNode matMLEles = pParentElem.SelectSingleNode("./Materials");
            if (matMLEles == null)
            {
                materialMLElem = writerDocument.CreateElement("Materials");
            }
            else
            {
                materialMLElem = matMLEles as XmlElement;
                matMlExists = false;
            }

            bool matmleleminternalExists = true;
            XmlNode matMLEles1 = pParentElem.SelectSingleNode("./Materials/MatML_Doc");
            XmlElement matmleleminternal;
            if (matMLEles1 == null)
            {
                matmleleminternal = writerDocument.CreateElement("MatML_Doc");
            }
            else
            {
                matmleleminternal = matMLEles1 as XmlElement;
                matmleleminternalExists = false;
            }

            XmlElement metadata;
            XmlNode metayadaEles1 = pParentElem.SelectSingleNode("./Materials/MatML_Doc/Metadata");
            bool metadataExists = true;
            if (metayadaEles1 == null)
            {
                metadata = writerDocument.CreateElement("Metadata");
            }
            else
            {
                metadata = metayadaEles1 as XmlElement;
                metadataExists = false;
            }

            // Here transferDataExists and lookupIdsExists are true when the section was already in
            // the document. Each section's Materials child is created and attached at once, but a
            // newly built section is attached only if some material added an entry to it.
            bool transferDataExists = false;
            XmlElement transferData;
            XmlNode transferDataEles1 = pParentElem.SelectSingleNode("./ANSYSWBTransferData");
            if (transferDataEles1 == null)
            {
                transferData = writerDocument.CreateElement("ANSYSWBTransferData");
            }
            else
            {
                transferData = transferDataEles1 as XmlElement;
                transferDataExists = true;
            }
            XmlElement transfeDatMaterial;
            XmlNode transferDatMat = transferData.SelectSingleNode("./Materials");
            if (transferDatMat == null)
            {
                transfeDatMaterial = writerDocument.CreateElement("Materials");
                transferData.AppendChild(transfeDatMaterial);
            }
            else
            {
                transfeDatMaterial = transferDatMat as XmlElement;
            }

            bool lookupIdsExists = false;
            XmlElement lookupIds;
            XmlNode lookupIdsEles1 = pParentElem.SelectSingleNode("./ANSYSWBLookupIds");
            if (lookupIdsEles1 == null)
            {
                lookupIds = writerDocument.CreateElement("ANSYSWBLookupIds");
            }
            else
            {
                lookupIds = lookupIdsEles1 as XmlElement;
                lookupIdsExists = true;
            }
            XmlElement lookupIdMaterial;
            XmlNode lookupIdsMat = lookupIds.SelectSingleNode("./Materials");
            if (lookupIdsMat == null)
            {
                lookupIdMaterial = writerDocument.CreateElement("Materials");
                lookupIds.AppendChild(lookupIdMaterial);
            }
            else
            {
                lookupIdMaterial = lookupIdsMat as XmlElement;
            }            

            // One shared state object per call resolves the default solid and fluid materials,
            // initializes a named unit system and holds the id dictionaries. Ids are therefore
            // deduplicated within this call only, and they are numbered past the ids already in
            // Metadata.
            SharedXmlWriteData sharedData = new SharedXmlWriteData(pMaterialColl, this,writerDocument, unitSystem, applyScaleOffset, writeScaleOffset, writeLocalizedNames);
            // The new ids go on after those the Metadata already holds (of the existing file written into, or of an
            // earlier call's materials in this document), so no id is given twice.
            sharedData.FirstVariableNumber = NextIdNumber(metadata, "ParameterDetails", "pa");
            sharedData.FirstVariableTableNumber = NextIdNumber(metadata, "PropertyDetails", "pr");

            List<ThreadXmlWriteData> threadList = new List<ThreadXmlWriteData>();

            for (nIndex = 0; nIndex < subThreadAssignments.Count; ++nIndex)
            {
                // Each slice gets its own ThreadWrapper and ThreadXmlWriteData, and its thread
                // starts at once. Workers only create detached elements; attaching them to the
                // document tree is left to the merge loop below.
                ThreadWrapper matThread = new ThreadWrapper(new System.Threading.ParameterizedThreadStart(WriteMaterialsStarter));
                ThreadXmlWriteData threadData = new ThreadXmlWriteData(sharedData, matThread, nIndex, subThreadAssignments[nIndex].Key, subThreadAssignments[nIndex].Value);

                threadList.Add(threadData);

                matThread.Start(threadData);

            }

            // merge thread specific Elem into one 
            // this event happens linearly
            for (nIndex = 0; nIndex < threadList.Count; ++nIndex)
            {
                //Join and Rethrow is used so that the information is not lost.
                threadList[nIndex].Thread.JoinAndRethrow();
                // Joining in slice order keeps the Material elements in collection order. A failed
                // worker ends the merge: later threads are aborted and the stored exception
                // becomes the inner exception. Slices merged earlier stay in the document, but
                // neither CommonSave nor GetXMLAsString reaches its save or return.
                if (threadList[nIndex].ThreadFailed)
                {
                    int k;
                    for (k = nIndex + 1; k < threadList.Count; ++k)
                    {
                        try
                        {
                            threadList[k].Thread.Abort();
                        }
                        catch (Exception)
                        {
                            // The import fails anyway. No need to catch any exception
                        }

                    }
                    throw new Exception("Write failed.", threadList[nIndex].FailedException);
                } else
                {
                    // Materials go before a Metadata the document already holds (MatML keeps it last), where the
                    // reader looks for them.
                    foreach (XmlElement child in threadList[nIndex].MaterialList)
                    {
                        matmleleminternal.InsertBefore(child, metadataExists ? null : metadata);
                    }

                    // ParameterDetails created by this worker join Metadata in slice order.
                    // PropertyDetails are shared across workers and are appended only after every
                    // thread has been merged.
                    foreach (XmlElement metaday in threadList[nIndex].MetadataElements)
                    {
                        metadata.AppendChild(metaday);
                    }
                    foreach (var transferDataNode in threadList[nIndex].MaterialTransferDataList)
                    {
                        transfeDatMaterial.AppendChild(transferDataNode);
                    }

                    foreach (var lookupIdsNode in threadList[nIndex].MaterialLookupIdsList)
                    {
                        lookupIdMaterial.AppendChild(lookupIdsNode);
                    }
                }
            }

            // PropertyDetails follow every ParameterDetails of this call, in the dictionary's
            // enumeration order. Workers may add Units to these shared elements until they are
            // joined, which is why they are appended only here.
            foreach (var varDetailsEle in sharedData.VariableDetailsElements)
            {
                metadata.AppendChild(varDetailsEle);
            }

            // Created sections are attached bottom-up only now, so a new Metadata ends up after
            // every Material element.
            if (metadataExists)
            {
                matmleleminternal.AppendChild(metadata);
            }

            if (matmleleminternalExists)
            {
                materialMLElem.AppendChild(matmleleminternal);
            }

            if (matMlExists)
            {
                pParentElem.AppendChild(materialMLElem);
            }

            // A new transfer-data or lookup-id section without entries is not attached, so such a
            // section appears only when some material supplied data for it.
            if (!transferDataExists && transfeDatMaterial.ChildNodes.Count > 0)
            {
                pParentElem.AppendChild(transferData);
            }

            if (!lookupIdsExists && lookupIdMaterial.ChildNodes.Count > 0)
            {
                pParentElem.AppendChild(lookupIds);
            }

        }

        /// <summary>
        /// One past the highest number of the details elements' ids of the prefix ("pa3" gives 4), 0 where there are none.
        /// </summary>
        private static int NextIdNumber(XmlElement metadata, string detailsName, string prefix)
        {
            // Only direct children named detailsName are examined. Ids with another prefix or a
            // non-numeric tail are skipped, and the highest number wins regardless of gaps, so pa0
            // and pa7 give 8.
            int next = 0, number;
            foreach (XmlElement details in metadata.SelectNodes(detailsName))
            {
                string id = details.GetAttribute("id");
                if (id.StartsWith(prefix, StringComparison.Ordinal) && int.TryParse(id.Substring(prefix.Length), out number))
                {
                    next = Math.Max(next, number + 1);
                }
            }
            return next;
        }

        /// <summary>
        /// Extracts the thread data and calls the xml writing function in an already created thread.
        /// </summary>
        /// <param name="args"></param>
        private static void WriteMaterialsStarter(Object args)
        {
            // Exceptions are stored on the thread data instead of escaping the thread, so after
            // joining, the merge loop sees ThreadFailed and rethrows with the cause attached.
            ThreadXmlWriteData threadData = args as ThreadXmlWriteData;
            try
            {
                threadData.SharedData.Writer.WriteMaterials(threadData);

            }
            catch (Exception e)
            {
                threadData.ThreadFailed = true;
                threadData.FailedException = e;
            }
        }

        //Write all the materials in the index range assigned to the thread.
        private void WriteMaterials(ThreadXmlWriteData threadData)
        {
            // Covers the half-open range [start, start + count) of the shared collection. Each
            // Material element is added to MaterialList before it is filled; the main thread
            // attaches it after the join.
            for (int index = threadData.MaterialStartIndex; index < threadData.MaterialEndIndex; ++index)
            {
                IMaterial pMaterial = threadData.SharedData.MaterialColl.Get(index);

                XmlElement materialElem = threadData.SharedData.CreateElement("Material");
                threadData.MaterialList.Add(materialElem);

                // Matching is by reference against the collection's defaults, and one material can
                // carry both attributes.
                if ((threadData.SharedData.DefaultSolidMaterial != null) && (threadData.SharedData.DefaultSolidMaterial == pMaterial))
                {
                    materialElem.SetAttribute("DefaultSolidMaterial", "True");
                }
                if ((threadData.SharedData.DefaultFluidMaterial != null) && (threadData.SharedData.DefaultFluidMaterial == pMaterial))
                {
                    materialElem.SetAttribute("DefaultFluidMaterial", "True");
                }

                // Glossary text is a run of entries separated by >>, and the text of each entry
                // before << becomes a Synonym. For example "A<<1>>B<<2>>" yields Synonyms A and B
                // under a Term named after the material. An empty glossary writes no Glossary
                // element.
                if (pMaterial.Glossary.Length > 0)
                {
                    XmlElement pGlossaryELem = threadData.SharedData.CreateElement("Glossary");
                    materialElem.AppendChild(pGlossaryELem);

                    XmlElement pTermELem = threadData.SharedData.CreateElement("Term");
                    pGlossaryELem.AppendChild(pTermELem);

                    XmlElement pTermNameELem = threadData.SharedData.CreateElement("Name");
                    pTermNameELem.InnerText = pMaterial.DisplayName;
                    pTermELem.AppendChild(pTermNameELem);

                    string[] syms = pMaterial.Glossary.Split(new[] { ">>" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string entry in syms)
                    {
                        string synonym = entry.Split(new[] { "<<" }, StringSplitOptions.RemoveEmptyEntries)[0];
                        XmlElement pSynonymELem = threadData.SharedData.CreateElement("Synonym");
                        pSynonymELem.InnerText = synonym;
                        pTermELem.AppendChild(pSynonymELem);
                    }
                }

                // Material details : name and description
                XmlElement pDetailsELem = threadData.SharedData.CreateElement("BulkDetails");
                materialElem.AppendChild(pDetailsELem);

                XmlElement pnameELem = threadData.SharedData.CreateElement("Name");
                // The BulkDetails Name holds the display name, which CommonSave and
                // DelegateWriteMixtures use as the key for duplicate and reference lookups.
                string tempname = pMaterial.DisplayName;

                pnameELem.InnerText = tempname;
                // Write data transfer info
                if (!string.IsNullOrEmpty(pMaterial.DataTransferID))
                {
                    List<string> prevTransferIDs = new List<string>();
                    for (int j = 0; j < pMaterial.GetPreviousTransferIDsCount(); ++j)
                    {
                        prevTransferIDs.Add(pMaterial.GetPreviousTransferID(j));
                    }
                    WriteMaterialTransferData(threadData, pMaterial.DisplayName, pMaterial.DataTransferID, prevTransferIDs);
                }

                //LookUpData
                var materialClass= pMaterial as MaterialClass;
                if (materialClass != null)
                {
                    WriteLookupIds(threadData, pMaterial.DisplayName, materialClass.LookUpData);
                }
                
                pDetailsELem.AppendChild(pnameELem);

                string desc = pMaterial.Description;
                if (!string.IsNullOrEmpty(desc))
                {
                    XmlElement pdescELem = threadData.SharedData.CreateElement("Description");
                    pdescELem.InnerText = desc;
                    pDetailsELem.AppendChild(pdescELem);
                }

                // write basic properties
                IMaterialPropertyColl pprops = pMaterial.MaterialProperties;

                // A null property collection, property, data collection or table aborts this
                // worker; the exception reaches the caller wrapped by the merge loop.
                if (pprops == null)
                {
                    throw new NullReferenceException("Null property collection");
                }

                for (int ipropf = 0; ipropf < pprops.Count; ++ipropf)
                {
                    IMaterialProperty pProp = pprops.Get(ipropf);

                    if (pProp == null)
                    {
                        throw new NullReferenceException("Null property");
                    }
                    IVariableTableColl propdatacoll = pProp.MaterialPropertyDatas;

                    if (propdatacoll == null)
                    {
                        throw new NullReferenceException("Null property data collection");
                    }

                    // The first table whose DefinitionMethod and Behavior match the property's is
                    // written first, then the others in collection order, so that table leads the
                    // property's PropertyData elements. Tables whose TypeName contains the
                    // uniaxial plastic strain test data name are written unsorted.
                    IVariableTable propdatrow = null;
                    for (int irow = 0; irow < propdatacoll.Count; ++irow)
                    {
                        IVariableTable pTable = propdatacoll.Get(irow);
                        if (pTable == null)
                        {
                            throw new NullReferenceException("Null property data");
                        }
                        if (pTable.DefinitionMethod != pProp.DefinitionMethod ||
                            pTable.Behavior != pProp.Behavior)
                        {
                            continue;
                        }
                        propdatrow = pTable;
                        WriteVariableTable(pDetailsELem, threadData, pTable, pProp, pMaterial, !pTable.TypeName.Contains("Uniaxial Plastic Strain Test Data"));
                        break;
                    }

                    // The second pass skips only the table already written, compared by reference.
                    // If none matched, every table is written here in order.
                    for (int irow = 0; irow < propdatacoll.Count; ++irow)
                    {
                        IVariableTable pTable = propdatacoll.Get(irow);
                        if (pTable == null)
                        {
                            throw new NullReferenceException("Null property data");
                        }
                        if (propdatrow != pTable)
                        {
                            WriteVariableTable(pDetailsELem, threadData, pTable, pProp, pMaterial, !pTable.TypeName.Contains("Uniaxial Plastic Strain Test Data"));
                        }
                    }
                }
            }
        }

        private void WriteMaterialTransferData(ThreadXmlWriteData threadData, String materialName, String dataTransferId, IEnumerable<string> previousTransferIds)
        {
            // Produces a Material element with Name, DataTransferID and PreviousTransferIDs
            // children. Previous ids each get a trailing ",,", so ids a and b give "a,,b,,". Empty
            // ids are skipped, and none at all leaves the element empty.
            XmlElement materialElem = threadData.SharedData.CreateElement("Material");
            threadData.MaterialTransferDataList.Add(materialElem);

            //Material
            // The material must have a unique name for a particular workbench session
            // However since the same material can be exported to more than one ED xml file
            // this name is same across multiple files. This information cant be used for 
            // material the backward compatibility.

            XmlElement pElem = threadData.SharedData.CreateElement("Name");
            pElem.InnerText = materialName;
            materialElem.AppendChild(pElem);

            XmlElement dataTransferIDElem = threadData.SharedData.CreateElement("DataTransferID");
            dataTransferIDElem.InnerText = dataTransferId;
            materialElem.AppendChild(dataTransferIDElem);

            //Previous transfer ids
            dataTransferIDElem = threadData.SharedData.CreateElement("PreviousTransferIDs");
            StringBuilder transferIds = new StringBuilder(string.Empty);
            if (previousTransferIds != null)
            {
                foreach (var transferId in previousTransferIds)
                {
                    if (!String.IsNullOrEmpty(transferId))
                    {
                        transferIds.Append(transferId + ",,");
                    }
                }
            }

            dataTransferIDElem.InnerText = transferIds.ToString();
            materialElem.AppendChild(dataTransferIDElem);
        }

        private void WriteLookupIds(ThreadXmlWriteData threadData, string materialName, IEnumerable<LookUpId> lookUpIds)
        {
            // Null or empty lookup data writes nothing for this material.
            if (lookUpIds == null ||
                !lookUpIds.Any())
            {
                return;
            }

            // Each non-null LookupId becomes ContainerId, FileId and MatId children inside one
            // LookupIds element, in sequence order.
            XmlElement materialElem = threadData.SharedData.CreateElement("Material");
            threadData.MaterialLookupIdsList.Add(materialElem);

            //Material Name
            XmlElement pElem = threadData.SharedData.CreateElement("Name");
            pElem.InnerText = materialName;
            materialElem.AppendChild(pElem);

            XmlElement lookupIds = threadData.SharedData.CreateElement("LookupIds");

            foreach (var lookupId in lookUpIds)
            {
                if (lookupId != null)
                {
                    XmlElement lookupIdElem = threadData.SharedData.CreateElement("LookupId");
                    XmlElement containerId = threadData.SharedData.CreateElement("ContainerId");
                    containerId.InnerText = lookupId.ContainerId;
                    lookupIdElem.AppendChild(containerId);
                    XmlElement fileId = threadData.SharedData.CreateElement("FileId");
                    fileId.InnerText = lookupId.FileId;
                    lookupIdElem.AppendChild(fileId);
                    XmlElement matId = threadData.SharedData.CreateElement("MatId");
                    matId.InnerText = lookupId.MatId;
                    lookupIdElem.AppendChild(matId);

                    lookupIds.AppendChild(lookupIdElem);
                }
            }

            materialElem.AppendChild(lookupIds);
        }

        /// <summary>
        ///    For this function we create 
        ///      a (type,dep) unique identifier for pVariableTable
        ///      a (typename,defunits) unique identifier for pVariable
        ///    Then write the defintion of the variable table and variable 
        ///      if the unique id has already been seen then can use it to look up the tag in the map
        ///      if the unique id is new then assign a temporary id, put the id and the tag in a map, write the definition to the new tag.
        ///   For the variables we only need to go about this once per variable table, since the all look the same 
        /// </summary>
        private void WriteVariableTable(XmlElement pParentElem, ThreadXmlWriteData threadData, IVariableTable pVariableTable,  IMaterialProperty pProperty, IMaterial parentMaterial, bool sort = true)
        {
            // The sort key is every independent's TypeName followed by "::", then, except for the
            // three properties named below, the primary independent's TypeName. For example,
            // "Temperature::Strain::Temperature".
            StringBuilder sortGlossary = new StringBuilder();

            foreach (IDataVariable independent in pVariableTable.Independents)
            {
                sortGlossary.Append(independent.TypeName);
                sortGlossary.Append("::");
            }
            if (pVariableTable.PrimaryIndependent != null)
            {
                if ((pProperty.Name != "Uniaxial Plastic Strain Test Data") &&
                    (pProperty.Name != "Shear Data - Viscoelastic") &&
                    (pProperty.Name != "Bulk Data - Viscoelastic"))
                {
                    sortGlossary.Append(pVariableTable.PrimaryIndependent.TypeName);
                }
            }
            // The sorted view maps each output row to an original datum index through
            // GetOriginalIndex. Data strings and Units qualifiers follow that order, so the
            // columns of one PropertyData stay aligned; WriteVariable reads rows unsorted when
            // sort is false.
            ISortedVariableTable fullySortedTable = pVariableTable.GetSortedRowSet(sortGlossary.ToString());

            // First get the id to check whether the concrete implementation has already been printed

            string pVaraTableID;
            // Table ids key only on TypeName, so every table of one type in this call, across all
            // materials, shares one pr id and one PropertyDetails element.
            GenerateVariableTableID(pVariableTable, out pVaraTableID);

            XmlElement pPropertyNameELem = threadData.SharedData.CreateElement("PropertyData");

            string sUniqueXMLvarableTableID;
            // The contains check, the id from the current count and the add all run under one
            // lock. This gives ids "pr0", "pr1", ... (after the document's own) with no gaps or duplicates across workers.
            // Every table with the same TypeName reuses the same id.
            lock (threadData.SharedData.VariableTablesLock)
            {
                if (threadData.SharedData.VariableTablesContains(pVaraTableID) == false)
                {

                    sUniqueXMLvarableTableID = "pr" + threadData.SharedData.VariableTablesCount;
                    threadData.SharedData.AddVariableTable(pVaraTableID, sUniqueXMLvarableTableID);
                }
                else
                {
                    sUniqueXMLvarableTableID = threadData.SharedData.GetVariableTable(pVaraTableID);
                }
            }

            pPropertyNameELem.SetAttribute("property", sUniqueXMLvarableTableID);

            pParentElem.AppendChild(pPropertyNameELem);

            IDataVariable pPrimary = null;

            // When any qualifier value contains a comma, the PropertyData gets delimiter ";".
            // WriteVariable and WriteQualifiers read that attribute and join repeated values with
            // it. A value containing both separators throws.
            string sQualifierDelim = ",";
            
            // Only a table without qualifiers looks up a primary variable, the one whose type
            // equals the table's TypeName. With qualifiers, or with no such variable, the
            // PropertyData gets the string data "-".
            if (pVariableTable.QualifierColl.Count == 0)
            {
                pPrimary = pVariableTable.GetVariableByType(pVariableTable.TypeName);
            }
            else
            {
                foreach (IQualifier qual in pVariableTable.QualifierColl)
                {
                    if (qual.Qualification.Contains(","))
                    {
                        if (qual.Qualification.Contains(";"))
                            throw new Exception("Have to fix code to figure out a different delimiter.");

                        pPropertyNameELem.SetAttribute("delimiter", ";");
                        break;
                    }
                }
            }

            if (pPrimary != null)
            {
                WriteVariableTableDetails(sUniqueXMLvarableTableID, threadData, pPrimary, pVariableTable);

                DatumCollClass pDatumParamCol = pPrimary.DatumColl as DatumCollClass;

                string sdata = "";
                // Primary values are converted to the shared unit system, with scale and offset
                // applied when requested, formatted with the invariant "g" format and joined by
                // commas: values 20 and 0.5 give "20,0.5". This string always uses a comma,
                // whatever delimiter the table has.
                for (int i = 0; i < fullySortedTable.Count; ++i)
                {
                    var fValue = 0.0;
                    // ii is the original datum index of the i-th sorted row.
                    int ii = fullySortedTable.GetOriginalIndex(i);
                    {
                        fValue = pPrimary.GetConvertedDatum((uint)ii, threadData.SharedData.UnitSystem,threadData.SharedData.ApplyScaleOffset).Value;

                        if (i == 0)
                            sdata += string.Format(CultureInfo.InvariantCulture, "{0:g}", fValue);
                        else
                            sdata = sdata + sQualifierDelim + string.Format(CultureInfo.InvariantCulture, "{0:g}", fValue);
                    }
                }
                string sValue = sdata;

                XmlElement pprval = threadData.SharedData.CreateElement("Data");
                pprval.SetAttribute("format", "float");
                pprval.InnerText = sValue;
                pPropertyNameELem.AppendChild(pprval);
                //Currently we are saving the data of the primary as a string and not as 
                //either the independent or the dependent data

                // save qualifiers of primary table
                WriteQualifiers(threadData, pPrimary, pPropertyNameELem, fullySortedTable, parentMaterial);
            }
            else
            {
                WriteVariableTableDetails(sUniqueXMLvarableTableID, threadData, null, pVariableTable);
                XmlElement pprval = threadData.SharedData.CreateElement("Data");
                pprval.SetAttribute("format", "string");
                pprval.InnerText = "-";
                pPropertyNameELem.AppendChild(pprval);
            }

            // Table-level qualifiers follow the Data element. For a MaterialPropertyDataClass they
            // include its hidden qualifiers.
            WriteQualifiers(threadData, pVariableTable, pPropertyNameELem, fullySortedTable, parentMaterial);

            // ParameterValue order within a PropertyData: options variables, dependents other than
            // the primary, the primary independent, the remaining independents, and last the
            // Material Property entry.
            foreach (IDataVariable optionsVariable in ((VariableTable)pVariableTable).OptionsVariables)
            {
                WriteVariable(optionsVariable, pPropertyNameELem, threadData, null, null, false, parentMaterial,true);
            }

            var dependents = pVariableTable.Dependents;
            for (int i = 0; i < dependents.Count; ++i)
            {
                var pVariable = dependents.Get(i);
                if (pVariable != pPrimary)
                {
                    WriteVariable(pVariable, pPropertyNameELem, threadData, null, fullySortedTable, false,parentMaterial,sort);
                }
            }

            var primaryVar = pVariableTable.PrimaryIndependent;
            if (primaryVar != null)
            {
                WriteVariable(primaryVar, pPropertyNameELem, threadData, null, fullySortedTable, false, parentMaterial, sort);
            }

            var independents = pVariableTable.Independents;
            for (int i = 0; i < independents.Count; ++i)
            {
                var pVariable = independents.Get(i);

                if ((primaryVar != null)
                    && (primaryVar == pVariable))
                    continue;
                WriteVariable(pVariable, pPropertyNameELem, threadData, null, fullySortedTable, false, parentMaterial, sort);
            }

            // The Material Property entry is added only for material property data whose TypeName
            // differs from its property's, and it names the property the table belongs to.
            if (pVariableTable is IMaterialPropertyData && (pVariableTable.TypeName != pProperty.TypeName))
            {
                WriteVariable(null, pPropertyNameELem, threadData, pProperty, fullySortedTable, true, parentMaterial, sort);
            }
        }

        private void WriteVariableTableDetails(
            string XMLvartableID,
            ThreadXmlWriteData threadData,
            IDataVariable pVariable,
            IVariableTable pVariableTable)
        {
            XmlElement pUnitNameELem = null;
            XmlElement pUnitlessELem = null;
            // Each pr id owns one PropertyDetails element plus its own lock object.
            // VariableDetailsLock guards the dictionary, and the pair's lock guards edits to the
            // element.
            KeyValuePair<object, XmlElement> pair = new KeyValuePair<object, XmlElement>(null, null);

            // check if we've already added this property to the xml file
            lock (threadData.SharedData.VariableDetailsLock)
            {
                if (threadData.SharedData.VariableDetailsContains(XMLvartableID))
                {
                    pair = threadData.SharedData.GetVariableDetailLockElementPair(XMLvartableID);
                }
                else
                {
                    pUnitNameELem = threadData.SharedData.CreateElement("PropertyDetails");
                    threadData.SharedData.AddVariableDetails(XMLvartableID, pUnitNameELem);
                    // The creating thread writes Units while still holding VariableDetailsLock, so
                    // a thread that later looks up the same id finds the Units already present.
                    pair = threadData.SharedData.GetVariableDetailLockElementPair(XMLvartableID);

                    lock (pair.Key)
                    {
                        WriteUnitsElement(threadData, pVariable, pair.Value);
                    }
                }
            }

            // For an existing element first written as Unitless, a variable that now has default
            // units gets the Unitless child replaced by Units, so a later table of the same type
            // can supply units an earlier one lacked. A newly created element gets its id here and
            // the table TypeName as Name, after the Units written above.
            if ((pair.Value != null) && (pUnitNameELem == null))
            {
                lock (pair.Key)
                {
                    pUnitlessELem = pair.Value.SelectSingleNode("Unitless") as XmlElement;

                    // need to uodate the property data details since the defunits of the parent might have been updated
                    // which would cause the units to be missing.
                    if ((pVariable != null) &&
                        (!string.IsNullOrEmpty(pVariable.DefaultUnits)) &&
                        (pUnitlessELem != null))
                    {
                        pair.Value.RemoveChild(pUnitlessELem);
                        WriteUnitsElement(threadData, pVariable, pair.Value);
                    }
                }
            }
            else
            {
                lock (pair.Key)
                {
                    pair.Value.SetAttribute("id", XMLvartableID);

                    XmlElement pNameELem = threadData.SharedData.CreateElement("Name");
                    string name = pVariableTable.TypeName;
                    pNameELem.InnerText = name;
                    pair.Value.AppendChild(pNameELem);
                }
            }
        }

        private void WriteVariable(
            IDataVariable pVariable,
            XmlElement pParentElem,
            ThreadXmlWriteData threadData,
            IMaterialProperty pProperty,
            ISortedVariableTable fullySortedTable,
            bool propertyInfo,
            IMaterial parentMaterial,
            bool sort = true)
        {
            // Values are joined with the parent PropertyData's delimiter attribute when it is set,
            // otherwise with a comma.
            string strDelim = ",";
            string parentDelim = pParentElem.GetAttribute("delimiter");
            if (!string.IsNullOrEmpty(parentDelim))
            {
                strDelim = parentDelim;
            }
            // The ParameterValue and its Data child are attached before branching, so each path
            // writes exactly one ParameterValue.
            XmlElement pDataParamElem = threadData.SharedData.CreateElement("ParameterValue");
            pParentElem.AppendChild(pDataParamElem);
            XmlElement pDataElem = threadData.SharedData.CreateElement("Data");
            pDataParamElem.AppendChild(pDataElem);
            // All Material Property entries share one id kept under the key "Material Property".
            // The thread that first claims it writes the ParameterDetails, which gets Unitless, or
            // no unit element at all without a unit system, because no variable is passed.
            if (propertyInfo)
            {
                string sUniqueXMLvarableID;
                bool bInitializeVariableTagID = false;
                lock (threadData.SharedData.VariablesLock)
                {
                    if (threadData.SharedData.VariablesContains("Material Property") == false)
                    {
                        sUniqueXMLvarableID = "pa" + threadData.SharedData.VariablesCount;
                        threadData.SharedData.AddVariable("Material Property", sUniqueXMLvarableID);
                        bInitializeVariableTagID = true;
                    }
                    else
                    {
                        sUniqueXMLvarableID = threadData.SharedData.GetVariable("Material Property");
                    }
                }

                if (bInitializeVariableTagID == true)
                {
                    WriteVariableDetails(sUniqueXMLvarableID, threadData, pVariable, true);
                }

                string pProps = pProperty.TypeName;

                pDataParamElem.SetAttribute("parameter", sUniqueXMLvarableID);
                pDataParamElem.SetAttribute("format", "string");

                pDataElem.InnerText = pProps;
            }
            else
            {
                string pVaraID, pVaraName;
                string sUniqueXMLvarableID;
                bool bInitializeVariableTagID = false;

                // Options variables share one id under "Options Variable". Their Data is the
                // variable's TypeName as a string, and no datum values are written.
                if (pVariable is OptionsVariableClass)
                {
                    pVaraName = "Options Variable";
                    lock (threadData.SharedData.VariablesLock)
                    {
                        if (threadData.SharedData.VariablesContains(pVaraName) == false)
                        {
                            sUniqueXMLvarableID = "pa" + threadData.SharedData.VariablesCount;
                            threadData.SharedData.AddVariable(pVaraName, sUniqueXMLvarableID);
                            bInitializeVariableTagID = true;
                        }
                        else
                        {
                            sUniqueXMLvarableID = threadData.SharedData.GetVariable(pVaraName);
                        }
                    }

                    if (bInitializeVariableTagID == true)
                    {
                        WriteVariableDetails(sUniqueXMLvarableID, threadData, pVariable, false);
                    }

                    pVaraID = pVariable.TypeName;
                    pDataParamElem.SetAttribute("parameter", sUniqueXMLvarableID);
                    pDataParamElem.SetAttribute("format", "string");

                    pDataElem.InnerText = pVaraID;

                    WriteQualifiers(threadData, pVariable, pDataParamElem, fullySortedTable, parentMaterial);
                    return;
                }

                // Other variables key on TypeName plus default units, so one type with different
                // default units gets separate pa ids. The check and the add run under
                // VariablesLock, so only one thread sees bInitializeVariableTagID true and writes
                // the ParameterDetails.
                string XMLvarableTableID;
                GenerateVariableID(pVariable, out XMLvarableTableID);
                lock (threadData.SharedData.VariablesLock)
                {
                    if (threadData.SharedData.VariablesContains(XMLvarableTableID) == false)
                    {
                        sUniqueXMLvarableID = "pa" + threadData.SharedData.VariablesCount;
                        threadData.SharedData.AddVariable(XMLvarableTableID, sUniqueXMLvarableID);
                        bInitializeVariableTagID = true;
                    }
                    else
                    {
                        sUniqueXMLvarableID = threadData.SharedData.GetVariable(XMLvarableTableID);
                    }
                }

                if (bInitializeVariableTagID == true)
                {
                    WriteVariableDetails(sUniqueXMLvarableID, threadData, pVariable, false);
                }

                DatumCollClass pVaraDatumCol = pVariable.DatumColl as DatumCollClass;

                string sData = "";
                // Rows follow the sorted order when sort is true; with sort false row i reads
                // datum i. The row count comes from the sorted table, and each row index is passed
                // to GetConvertedDatum.
                for (int i = 0; i < fullySortedTable.Count; ++i)
                {
                    var fValue = 0.0;
                    int ii = sort ? fullySortedTable.GetOriginalIndex(i) : i;
                    {
                        fValue = pVariable.GetConvertedDatum((uint)ii, threadData.SharedData.UnitSystem, threadData.SharedData.ApplyScaleOffset).Value;

                        if (i == 0)
                            sData += string.Format(CultureInfo.InvariantCulture, "{0:g}", fValue);
                        else
                            sData = sData + strDelim + string.Format(CultureInfo.InvariantCulture, "{0:g}", fValue);
                    }
                }

                string sVar = sData;

                pDataParamElem.SetAttribute("parameter", sUniqueXMLvarableID);
                pDataParamElem.SetAttribute("format", "float");

                pDataElem.InnerText = sVar;


                WriteQualifiers(threadData, pVariable, pDataParamElem, fullySortedTable, parentMaterial);
            }
        }

        private void WriteVariableDetails(
            string XMLvariableID,
            ThreadXmlWriteData threadData,
            IDataVariable pVariable,
            bool propertyInfo)
        {
            // ParameterDetails go to this worker's MetadataElements and reach the Metadata section
            // during the merge. The name is "Material Property", "Options Variable" or the
            // variable's TypeName; the default units that GenerateVariableID puts in the key are
            // not part of it.
            XmlElement pUnitNameELem = threadData.SharedData.CreateElement("ParameterDetails");
            pUnitNameELem.SetAttribute("id", XMLvariableID);
            threadData.MetadataElements.Add(pUnitNameELem);
            XmlElement pNameELem = threadData.SharedData.CreateElement("Name");
            string name;
            if (propertyInfo)
            {
                name = "Material Property";
            }
            else
            {
                if (pVariable is OptionsVariableClass)
                {
                    name = "Options Variable";
                }
                else
                {
                    name = pVariable.TypeName;
                }
            }

            pNameELem.InnerText = name;
            pUnitNameELem.AppendChild(pNameELem);

            // write unit element
            WriteUnitsElement(threadData, pVariable, pUnitNameELem);
        }

        private void WriteQualifiers(
            ThreadXmlWriteData threadData,
            object qualifierHolder,
            XmlElement pParentElem,
            ISortedVariableTable fullySortedTable,
            IMaterial parentMaterail)
        {
            string strDelim = ",";
            XmlNode node = pParentElem;

            // Called with a PropertyData for table qualifiers or with a ParameterValue for
            // variable qualifiers; in the second case the delimiter is read from its parent
            // PropertyData.
            if (node.Name != "PropertyData")
            {
                node = pParentElem.ParentNode;
            }

            XmlAttribute delimAttr = node.Attributes["delimiter"];

            if ((delimAttr != null) && (!string.IsNullOrEmpty(delimAttr.Value)))
            {
                strDelim = delimAttr.Value;
            }

            // dataCount is how often each per-variable qualifier value repeats, so it lines up
            // with the data string; it is at least 1, even for a variable without datums.
            IQualifierColl qualColl = null;
            uint dataCount = 1;
            IDataVariable indepVar = null;

            // For a MaterialPropertyDataClass the written qualifiers are its visible ones followed
            // by its hidden ones; other tables use QualifierColl alone.
            if (qualifierHolder is IVariableTable)
            {
                IVariableTable pTable = qualifierHolder as IVariableTable;
                MaterialPropertyDataClass propData = qualifierHolder as MaterialPropertyDataClass;
                if (propData != null)
                {
                    List<IQualifier> coll = new List<IQualifier>();
                    foreach (IQualifier qHolder in ((VariableTable)propData).QualifierColl)
                    {
                        coll.Add(qHolder);
                    }

                    foreach (IQualifier qHidden in ((VariableTable)propData).HiddenQualifierColl)
                    {
                        coll.Add(qHidden);
                    }

                    qualColl = QualifierCollHelper.CreateQualifierColl(new QualiferIterAdapter(coll));
                }
                else
                {
                    qualColl = pTable.QualifierColl;
                }

                // Only a qualifier-free table takes its repeat count from its primary variable; a
                // table with qualifiers keeps dataCount 1, so each of its qualifiers is written
                // once.
                if (pTable.QualifierColl.Count == 0)
                {
                    indepVar = pTable.GetVariableByType(pTable.TypeName);
                    if (indepVar != null)
                    {
                        dataCount = System.Math.Max(indepVar.Count(), (uint) 1);
                    }
                }
            }
            else if (qualifierHolder is IDataVariable)
            {
                IDataVariable dataVar = qualifierHolder as IDataVariable;
                qualColl = dataVar.QualifierColl;
                dataCount = System.Math.Max(dataVar.Count(), (uint) 1);
                indepVar = dataVar;

                // Variables other than options variables get a Variable Type qualifier that
                // repeats Dependent or Independent once per datum, for example
                // "Dependent,Dependent,Dependent" for three values.
                if (!(qualifierHolder is OptionsVariableClass))
                {
                    {
                        string varType = dataVar.Dependent
                                             ? "Dependent"
                                             : "Independent";

                        XmlElement qualElement = threadData.SharedData.CreateElement("Qualifier");
                        pParentElem.AppendChild(qualElement);

                        string qualifications = string.Empty;

                        for (uint j = 0; j < dataCount; ++j)
                        {
                            if (j == 0)
                            {
                                qualifications += varType;
                            }
                            else
                            {
                                qualifications = qualifications + strDelim + varType;
                            }
                        }

                        qualElement.SetAttribute("name", "Variable Type");
                        qualElement.InnerText = qualifications;


                        // When requested, the Offset and Scale qualifiers repeat the variable's
                        // offset, as a Quantity string, and its scale, in invariant culture, once
                        // per datum.
                        if (threadData.SharedData.WriteScaleOffset)
                        {
                            // Deprecated elements 'scale' and 'offset' are written to the file
                            //   for backwards compatibility with the legacy unit system
                            XmlElement offsetElem = threadData.SharedData.CreateElement("Qualifier");
                            pParentElem.AppendChild(offsetElem);
                            qualifications = string.Empty;
                            var qj = new Quantity(indepVar.Offset.Value, indepVar.Offset.Unit);
                            for (uint j = 0; j < dataCount; ++j)
                            {
                                if (j == 0)
                                {
                                    qualifications += qj.ToString();
                                }
                                else
                                {
                                    qualifications = qualifications + strDelim + qj;
                                }
                            }

                            offsetElem.SetAttribute("name", "Offset");
                            offsetElem.InnerText = qualifications;

                            
                            XmlElement scaleElem = threadData.SharedData.CreateElement("Qualifier");
                            pParentElem.AppendChild(scaleElem);
                            qualifications = string.Empty;
                            for (uint j = 0; j < dataCount; ++j)
                            {
                                if (j == 0)
                                {
                                    qualifications += indepVar.Scale.ToString(CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    qualifications = qualifications + strDelim + indepVar.Scale.ToString(CultureInfo.InvariantCulture);
                                }
                            }

                            scaleElem.SetAttribute("name",
                                "Scale");
                            scaleElem.InnerText = qualifications;
                        }
                    }
                }
            }

            // get unit
            if ((qualifierHolder is IDataVariable) && (string.IsNullOrEmpty(threadData.SharedData.UnitSystem)) &&
                (indepVar != null) && (indepVar.Count() > 0))
            {
                // Without a unit system, the datum units of each row are written as a Units
                // qualifier in sorted row order, joined by the table's delimiter.
                XmlElement qualElement = threadData.SharedData.CreateElement("Qualifier");
                pParentElem.AppendChild(qualElement);

                string qualifications = string.Empty;
                for (int i = 0; i < fullySortedTable.Count; ++i)
                {
                    int ii = fullySortedTable.GetOriginalIndex(i);

                    if (i == 0)
                    {
                        qualifications += indepVar.GetDatum((uint)ii, false).Unit;
                    }
                    else
                    {
                        qualifications = qualifications + strDelim + indepVar.GetDatum((uint)ii, false).Unit;
                    }
                }

                qualElement.SetAttribute("name", "Units");
                qualElement.InnerText = qualifications;
            }

            // Localized Name qualifiers are not copied here; the first one found is kept as a
            // fallback. The eight names listed below wait for the final loop, where field
            // variables may override them, and every other non-empty qualifier is written once per
            // datum.
            string sDefaultName = string.Empty;
            List<IQualifier> specialQualifiers = new List<IQualifier>();

            // save default qualifiers
            foreach (IQualifier q in qualColl)
            {
                string qualification = q.Qualification;

                // String.Compare with ignoreCase true matches "Localized Name" in any letter case,
                // while the switch below matches names exactly.
                if (String.Compare(q.Name, "Localized Name", true) == 0)
                {
                    if (string.IsNullOrEmpty(sDefaultName))
                    {
                        sDefaultName = q.Qualification;
                    }
                    continue;
                }

                switch (q.Name)
                {
                    case "Display":
                    case "UserMat":
                    case "UserMat Constant":
                    case "Field Variable":
                    case "Field Units":
                    case "Default Data":
                    case "Upper Limit":
                    case "Lower Limit":
                        {
                            // handle qualifiers of interest
                            specialQualifiers.Add(q);
                            break;
                        }

                    default:
                        {
                            // write all other qualifiers
                            if (!string.IsNullOrEmpty(qualification))
                            {
                                XmlElement pQualElem = threadData.SharedData.CreateElement("Qualifier");
                                pParentElem.AppendChild(pQualElem);

                                string sData = "";
                                for (uint j = 0; j < dataCount; ++j)
                                {
                                    if (j == 0)
                                    {
                                        sData += qualification;
                                    }
                                    else
                                    {
                                        sData = sData + strDelim + qualification;
                                    }
                                }
                                pQualElem.SetAttribute("name", q.Name);
                                pQualElem.InnerText = sData;
                            }

                            break;
                        }
                }
            }

            string localizedName = string.Empty;
            // With localized names requested, a table's name comes from LocaleHelper unless the
            // holder's variable is dependent, and a variable's name comes from Locale. Otherwise
            // the stored Localized Name is reused. At most one Localized Name qualifier is
            // written.
            if (threadData.SharedData.WriteLocalizedNames)
            {
                if (qualifierHolder is IVariableTable)
                {
                    if ((indepVar == null) || !indepVar.Dependent)
                    {
                        localizedName = LocaleHelper.GetFullDisplayNameForVariableTable(qualifierHolder as IVariableTable);
                    }
                }
                else if (indepVar != null)
                {
                    localizedName = Locale.GetDisplayVariableName(indepVar.Name);
                }
            }
            else if (!string.IsNullOrEmpty(sDefaultName))
            {
                localizedName = sDefaultName;
            }

            if (!string.IsNullOrEmpty(localizedName))
            {
                XmlElement localizedElem = threadData.SharedData.CreateElement("Qualifier");
                pParentElem.AppendChild(localizedElem);
                localizedElem.SetAttribute("name", "Localized Name");
                localizedElem.InnerText = localizedName;
            }

            // Field Variable Table/Column Default, Min and Max get special handling
            FieldVariableClass fieldVariable = qualifierHolder as FieldVariableClass;
            // Computed values for field variables are used only when localized names are written;
            // Default Data and both limits then become numbers even when they are program
            // controlled.
            bool isExportable = threadData.SharedData.WriteLocalizedNames;
            Dictionary<string, List<FieldVariableClass>> fieldVariables = null;
            double defaultValue = 0.0;
            double minValue = 0.0;
            double maxValue = 0.0;
            if ((fieldVariable != null) && isExportable)
            {
                // A program-controlled default becomes 0 in the field unit, converted to the unit
                // system.
                if (Util.DBL_Equal(fieldVariable.DefaultDataValue, ProgramControlledValue))
                {
                    defaultValue = new DatumClass(0.0, fieldVariable.FieldUnit).GetConvertedDatum(threadData.SharedData.UnitSystem,
                                                                                   fieldVariable.QuantityType).Value;
                }
                else
                {
                    defaultValue =
                        fieldVariable.DefaultData.GetConvertedDatum(threadData.SharedData.UnitSystem, fieldVariable.QuantityType).
                            Value;
                }

                // A program-controlled limit falls back to the smallest or largest converted value
                // among same-named field variables on the material's Field Variable Compatible
                // data, and FindFieldVariables runs at most once per call. An explicit upper limit
                // below the minimum pulls the minimum down, and a derived maximum below it is
                // raised to it.
                if (Util.DBL_Equal(fieldVariable.LowerLimitValue, ProgramControlledValue))
                {
                    if (fieldVariables == null)
                    {
                        fieldVariables = FindFieldVariables(parentMaterail);
                    }

                    minValue = FindMinMax(fieldVariables, fieldVariable.Name, true,threadData.SharedData.UnitSystem);
                }
                else
                {
                    minValue =
                        fieldVariable.LowerLimit.GetConvertedDatum(threadData.SharedData.UnitSystem,
                                                              fieldVariable.QuantityType).Value;
                }

                if (Util.DBL_Equal(fieldVariable.UpperLimitValue, ProgramControlledValue))
                {
                    if (fieldVariables == null)
                    {
                        fieldVariables = FindFieldVariables(parentMaterail);
                    }

                    maxValue = FindMinMax(fieldVariables, fieldVariable.Name, false, threadData.SharedData.UnitSystem);
                    if (maxValue < minValue)
                    {
                        maxValue = minValue;
                    }
                }
                else
                {
                    maxValue =
                        fieldVariable.UpperLimit.GetConvertedDatum(threadData.SharedData.UnitSystem,
                                                                   fieldVariable.QuantityType).Value;
                    if (maxValue < minValue)
                    {
                        minValue = maxValue;
                    }
                }

                // A zero-width range is widened by half its magnitude each way, so min = max = 10
                // gives 5 to 15. For 0 both ends stay 0, so the fixed range -0.5 to 0.5 is used.
                if (Util.DBL_Equal(maxValue, minValue))
                {
                    maxValue = minValue + (0.5*System.Math.Abs(minValue));
                    minValue = minValue - (0.5*System.Math.Abs(minValue));
                    if (Util.DBL_Equal(maxValue, minValue))
                    {
                        maxValue = 0.5;
                        minValue = -0.5;
                    }
                }
            }

            // Deferred qualifiers are written last, in their original order. For field variables,
            // Default Data and the limits become converted numbers or "Program Controlled", and
            // Field Units is skipped when localized names are written. Other special qualifiers
            // keep their stored text.
            foreach (var qual in specialQualifiers)
            {
                string qualification = qual.Qualification;

                // Override field variables with values from Field desing tab as needed
                if (fieldVariable != null)
                {
                    switch (qual.Name)
                    {                           
                        case "Default Data":
                            if (isExportable)
                            {
                                qualification = defaultValue.ToString(CultureInfo.InvariantCulture);
                                break;
                            }

                            double dbl;
                            // Without localized names, explicit values are converted and written
                            // as numbers, and program-controlled ones as the text "Program
                            // Controlled".
                            if (!Util.DBL_Equal(fieldVariable.DefaultDataValue, ProgramControlledValue))
                            {
                                dbl =
                             fieldVariable.DefaultData.GetConvertedDatum(threadData.SharedData.UnitSystem,
                                                                         fieldVariable.QuantityType).Value;
                                qualification = dbl.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // The original string passed by user has many representations
                                // all representing Program Controlled.
                               qualification = "Program Controlled";                            
                            }
                            break;

                        case "Lower Limit":
                            if (isExportable)
                            {
                                qualification = minValue.ToString(CultureInfo.InvariantCulture);
                                break;
                            }
                            if (!Util.DBL_Equal(fieldVariable.LowerLimitValue, ProgramControlledValue))
                            {
                                dbl =
                             fieldVariable.LowerLimit.GetConvertedDatum(threadData.SharedData.UnitSystem,
                                                                        fieldVariable.QuantityType).Value;
                                qualification = dbl.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // The original string passed by user has many representations
                                // all representing Program Controlled.
                                qualification = "Program Controlled";
                                
                            }
                            break;

                        case "Upper Limit":
                            if (isExportable)
                            {
                                qualification = maxValue.ToString(CultureInfo.InvariantCulture);
                                break;
                            }
                            if (!Util.DBL_Equal(fieldVariable.UpperLimitValue, ProgramControlledValue))
                            {
                                dbl =
                             fieldVariable.UpperLimit.GetConvertedDatum(threadData.SharedData.UnitSystem,
                                                                        fieldVariable.QuantityType).Value;
                                qualification = dbl.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // The original string passed by user has many representations
                                // all representing Program Controlled.
                                qualification = "Program Controlled";
                            }
                            break;

                        case "Field Units":
                            if (isExportable)
                            {
                                // continue skips the append below, so no Field Units qualifier is
                                // written in this mode.
                                continue;
                            }
                            break;
                    }
                }

                XmlElement qualElem = threadData.SharedData.CreateElement("Qualifier");
                pParentElem.AppendChild(qualElem);
                qualElem.SetAttribute("name", qual.Name);
                qualElem.InnerText = qualification;
            }
        }

        /// <summary>
        /// Groups every FieldVariableClass of the material's data that carries a Field Variable
        /// Compatible qualifier by variable Name, keeping every occurrence across properties, for
        /// FindMinMax to scan.
        /// </summary>
        Dictionary<string, List<FieldVariableClass>> FindFieldVariables(IMaterial material)
        {
            Dictionary<string, List<FieldVariableClass>> fieldVariables = new Dictionary<string, List<FieldVariableClass>>();

            foreach (IMaterialProperty property in material.MaterialProperties)
            {
                foreach (IMaterialPropertyData pData in property.MaterialPropertyDatas)
                {
                    if (pData.GetQualifierByName("Field Variable Compatible") != null)
                    {
                        foreach (IDataVariable var in pData.Variables)
                        {
                            FieldVariableClass fieldVariable = var as FieldVariableClass;
                            if (fieldVariable != null)
                            {
                                List<FieldVariableClass> fieldVarList;
                                if (!fieldVariables.TryGetValue(fieldVariable.Name, out fieldVarList))
                                {
                                    fieldVarList = new List<FieldVariableClass>();
                                    fieldVariables.Add(fieldVariable.Name,fieldVarList);
                                }

                                fieldVarList.Add(fieldVariable);
                            }
                        }
                    }
                }
            }

            return fieldVariables;
        }

        /// <summary>
        /// Scans every datum of every field variable with the given name, converted to the unit
        /// system, and returns the smallest or the largest. The seed is double.MaxValue for min and
        /// double.MinValue for max, returned unchanged when there are no datums. A name absent from
        /// the dictionary throws KeyNotFoundException.
        /// </summary>
        double FindMinMax(Dictionary<string, List<FieldVariableClass>> fieldVariables, string name, bool min,
                          string unitSystem)
        {
            double foundValue = min ? double.MaxValue : double.MinValue;
            foreach (FieldVariableClass fieldVariable in fieldVariables[name])
            {
                foreach (IDatum fieldVar in fieldVariable.DatumColl)
                {
                    double val =
                        fieldVar.GetConvertedDatum(unitSystem,
                                                   fieldVariable.QuantityType).Value;
                    if (min ? foundValue > val : foundValue < val)
                    {
                        foundValue = val;
                    }
                }
            }

            return foundValue;
        }

        /// <summary>
        /// Without a unit system it writes a Units element named after the quantity type, or
        /// nothing when there is no variable or type. With one, it writes Unitless when no system
        /// unit is found; otherwise a Units element named after the quantity type, with one Unit
        /// child per CUnitInfo token. A quantity type containing [undefval] skips the lookup and
        /// gives one [undefval] unit with power 1.
        /// </summary>
        private void WriteUnitsElement(ThreadXmlWriteData threadData, IDataVariable pVariable, XmlElement pParentElem)
        {
            string _strDefaultUnits = string.Empty;
            string strSystemUnits = "";
            if (string.IsNullOrEmpty(threadData.SharedData.UnitSystem) && pVariable == null)
                return;

            if (string.IsNullOrEmpty(threadData.SharedData.UnitSystem))
            {
                _strDefaultUnits = pVariable.QuantityType;

                if (!String.IsNullOrEmpty(_strDefaultUnits))
                {
                    var pUnitsElem = threadData.SharedData.CreateElement("Units");
                    pUnitsElem.SetAttribute("name", _strDefaultUnits);
                    pParentElem.AppendChild(pUnitsElem);
                }
                return;
            }

            if (pVariable != null)
            {
                _strDefaultUnits = pVariable.QuantityType;

                if (!string.IsNullOrEmpty(_strDefaultUnits) && !_strDefaultUnits.Contains("[undefval]"))
                {
                    strSystemUnits = Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(threadData.SharedData.UnitSystem, _strDefaultUnits);
                }
                else if (pVariable.QuantityType.Contains("[undefval]"))
                {
                    strSystemUnits = "[undefval]";
                }
            }

            // An empty lookup result, a missing variable or an empty quantity type all end as
            // Unitless.
            if (strSystemUnits == string.Empty)
            {
                XmlElement unitlessEle = threadData.SharedData.CreateElement("Unitless");
                pParentElem.AppendChild(unitlessEle);
            }
            else
            {
                XmlElement pUnitsElem = threadData.SharedData.CreateElement("Units");
                pUnitsElem.SetAttribute("name", _strDefaultUnits);
                pParentElem.AppendChild(pUnitsElem);

                List<CUnitInfo> output;
                CUnitInfo.Tokenize(strSystemUnits, out output);

                // Power is written only when the token had a caret, so "m^-1" gives a Unit named m
                // with power "-1" and "kg" gives none.
                for (int i = 0; i < output.Count; ++i)
                {
                    XmlElement child = threadData.SharedData.CreateElement("Unit");
                    pUnitsElem.AppendChild(child);

                    XmlElement unit = threadData.SharedData.CreateElement("Name");
                    child.AppendChild(unit);
                    unit.InnerText = output[i].unit;
                    if (output[i].power != string.Empty)
                    {
                        child.SetAttribute("power", output[i].power);    
                    }
                }
            }
        }

        /// <summary>
        /// The table id is just its TypeName, and WriteVariableTable uses it as the dictionary key
        /// for pr ids.
        /// </summary>
        private void GenerateVariableTableID(IVariableTable pVariableTable, out string ID)
        {
            if (pVariableTable == null)
            {
                throw new Exception("Null material property data pointer");
            }
            ID = pVariableTable.TypeName;
        }

        /// <summary>
        /// Concatenates TypeName and DefaultUnits without a separator. If reading DefaultUnits
        /// throws, the id is the TypeName alone and matches a same-typed variable whose default
        /// units are empty.
        /// </summary>
        private void GenerateVariableID(IDataVariable pVariable, out string ID)
        {
            if (pVariable == null)
            {
                throw new Exception("Null material variable pointer");
            }
            ID = "";
            string strUnAlt = pVariable.TypeName;
            string strUnDef = string.Empty;
            try
            {
                strUnDef = pVariable.DefaultUnits;
            }
            catch (Exception)
            {
            }

            ID = strUnAlt + strUnDef;
        }

        /// <summary>
        /// Interface required method. Calls WBEDFileReader to read a WBED file from a given source (file name). 
        /// This function gets the data from WBED file and copies it into the target. 
        /// </summary>
        /// <param name="source"> File name of the WBED file</param>
        /// <param name="target">The structure to be updated with values read from file</param>
        /// <param name="name">Passed on to the reader</param>
        /// <param name="ignoreErrors">Passed on to the reader</param>
        /// <param name="metaContainer">Passed on to the reader</param>
        public void Load(string source, object target, string name, bool ignoreErrors, object metaContainer)
        {
            // A new reader is created on each call.
            IReaderWriterItf wbedRdr = new WBEDFileReader();
            wbedRdr.Load(source, target, name, ignoreErrors, metaContainer);
        }

        /// <summary>
        /// Calls WBEDFileReader to read a Xml Stream from a given source (xml string). 
        /// This function gets the data from xml string and copies it into the target. 
        /// </summary>
        /// <param name="source"> Xml string</param>
        /// <param name="target">The structure to be updated with values read from file</param>
        /// <param name="type"> Used to determine which type of xml string we have gotten</param>
        /// <param name="name">Passed on to the reader</param>
        /// <param name="metaContainer">Passed on to the reader</param>
        public void LoadXml(string source, object target, string type, string name, object metaContainer)
        {
            IReaderWriterItf wbedRdr = new WBEDFileReader();
            wbedRdr.LoadXml(source, target, type, name, metaContainer);
        }

        private enum EElementName
        {
            VARTABLE = 0,
            VAR,
            VARTABLE_DETAILS,
            VAR_DETAILS,
            VARTABLE_ID_NAME,
            VARTABLE_ID,
            VAR_ID_NAME,
            VAR_ID
        }

        #region nested types

        /// <summary>
        /// Per-worker state: the slice to write, lists that receive the detached Material,
        /// ParameterDetails, transfer-data and lookup-id elements, and the failure flag and
        /// exception set by WriteMaterialsStarter. Only the worker fills the lists; the main thread
        /// reads them after the join.
        /// </summary>
        internal class ThreadXmlWriteData
        {
            private readonly SharedXmlWriteData _SharedData;
            private readonly int _ThreadIndex;
            private readonly int _MatStartIndex;
            private readonly int _MatCount;
            private ThreadWrapper _Thread;
            private List<XmlElement> _MaterialList = new List<XmlElement>();
            private List<XmlElement> _MetadataList = new List<XmlElement>();
            private List<XmlElement> _MaterialTransferDataList = new List<XmlElement>();
            private List<XmlElement> _MaterialLookUpList = new List<XmlElement>();
            private bool _threadFailed;
            private Exception _failedException;

            internal ThreadXmlWriteData(
                SharedXmlWriteData sharedData,
                ThreadWrapper thread,
                int threadIndex,
                int matStartIndex,
                int matCount)
            {
                _SharedData = sharedData;
                _ThreadIndex = threadIndex;
                _MatStartIndex = matStartIndex;
                _MatCount = matCount;
                _Thread = thread;
            }

            internal int ThreadIndex { get { return _ThreadIndex; } }
            internal int MaterialStartIndex { get { return _MatStartIndex; } }
            internal int MaterialCount { get { return _MatCount; } }
            /// <summary>
            /// Exclusive end of the slice: start 3 and count 3 give 6.
            /// </summary>
            internal int MaterialEndIndex { get { return this.MaterialStartIndex + MaterialCount; } }
            internal SharedXmlWriteData SharedData { get { return _SharedData; } }
            internal List<XmlElement> MaterialList { get { return _MaterialList; } }
            internal List<XmlElement> MaterialLookupIdsList { get { return _MaterialLookUpList; } }
            internal List<XmlElement> MaterialTransferDataList { get { return _MaterialTransferDataList; } }
            internal ThreadWrapper Thread { get { return _Thread; } }
            internal List<XmlElement> MetadataElements { get { return _MetadataList; } }
            internal bool ThreadFailed { get { return _threadFailed; } set { _threadFailed = value; } }
            internal Exception FailedException { get { return _failedException; } set { _failedException = value; } }
        }

        /// <summary>
        /// State shared by all workers of one DelegateWriteMaterials call: settings, default
        /// materials, the pr and pa id dictionaries and the PropertyDetails elements. Each accessor
        /// locks its dictionary privately, and callers that need check-then-add to be atomic also
        /// hold the matching public lock around the whole sequence.
        /// </summary>
        internal class SharedXmlWriteData
        {
            private readonly IMaterialColl m_MaterialColl;
            private MatMLReaderWriterClass m_Writer;
            private string _UnitSystem;
           
            private bool _ApplyScaleOffset;
            private bool _WriteScaleOffset;
            private bool _writeLocalizedNames;

            /// <summary>
            /// Resolved once in the constructor; WriteMaterials compares each material against them
            /// by reference.
            /// </summary>
            private IMaterial _pDefaultSolidMaterial;
            private IMaterial _pDefaultFluidMaterial;

            /// <summary>
            /// Maps table TypeName to its pr id.
            /// </summary>
            private Dictionary<string, string> m_VariableTables = new Dictionary<string, string>();
            /// <summary>
            /// Maps a variable key, TypeName plus default units or one of the fixed names, to its
            /// pa id.
            /// </summary>
            private Dictionary<string, string> m_Variables = new Dictionary<string, string>();
            /// <summary>
            /// Maps a pr id to a private lock object and its PropertyDetails element.
            /// </summary>
            private Dictionary<string, KeyValuePair<object, XmlElement>> m_VariableDetailsElements = new Dictionary<string, KeyValuePair<object, XmlElement>>();
            /// <summary>
            /// Private locks taken inside each accessor; they differ from the public locks below,
            /// which callers hold around multi-step sequences.
            /// </summary>
            private readonly object m_VariableTablesLock = new object();
            private readonly object m_VariablesLock = new object(); 
            private readonly object m_VariableDetailsLock = new object(); 
            private List<string> m_VecElementNames = new List<string>();

            private XmlDocument m_WriterDocument;
            /// <summary>
            /// Held by callers across contains, count and add, so each new id is numbered from a
            /// count that no other thread can change meanwhile.
            /// </summary>
            internal readonly object VariableTablesLock = new object();
            internal readonly object VariablesLock = new object();
            internal readonly object VariableDetailsLock = new object();
            /// <summary>
            /// Guards CreateElement, through which the workers create all their elements.
            /// </summary>
            private readonly object _writerDocLock = new object(); 

            internal SharedXmlWriteData(IMaterialColl materialColl,
                MatMLReaderWriterClass writer,
                        XmlDocument xmlDoc,
                        string unitSystem,
                        bool applyScaleOffset,
                        bool writeScaleOffset,
                        bool writeLocalizedNames)
            {
                m_MaterialColl = materialColl;
                m_Writer = writer;
                m_WriterDocument = xmlDoc;
                _UnitSystem = unitSystem;
                // An empty name skips the initialization, and WriteUnitsElement and
                // WriteQualifiers then take their no-unit-system paths.
                if (!string.IsNullOrEmpty(unitSystem))
                {
                    Util.InitUserUnitSystem(_UnitSystem);
                }

                _ApplyScaleOffset = applyScaleOffset;

                _WriteScaleOffset = writeScaleOffset;
                _writeLocalizedNames = writeLocalizedNames;

                if (m_MaterialColl != null)
                {
                    _pDefaultSolidMaterial = m_MaterialColl.GetDefault("DefaultSolidMaterial");
                    _pDefaultFluidMaterial = m_MaterialColl.GetDefault("DefaultFluidMaterial");
                }
            }
            internal bool WriteLocalizedNames
            {
                get { return _writeLocalizedNames; }
            }

            internal bool ApplyScaleOffset
            {
                get { return _ApplyScaleOffset; }
            }

            internal bool WriteScaleOffset
            {
                get { return _WriteScaleOffset; }
            }

            internal string UnitSystem
            {
                get { return _UnitSystem; }
            }

            /// <summary>The numbers the ids of this write start from: past those the document already holds.</summary>
            internal int FirstVariableTableNumber;
            /// <summary>
            /// Set by DelegateWriteMaterials through NextIdNumber before any thread starts.
            /// </summary>
            internal int FirstVariableNumber;

            /// <summary>
            /// Next table number: with FirstVariableTableNumber 5 and two types registered, the
            /// next table id is "pr7".
            /// </summary>
            internal int VariableTablesCount
            {
                get { return FirstVariableTableNumber + m_VariableTables.Count; }
            }

            internal int VariablesCount
            {
                get { return FirstVariableNumber + m_Variables.Count; }
            }

            internal IMaterialColl MaterialColl { get { return m_MaterialColl; } }

            internal MatMLReaderWriterClass Writer { get { return m_Writer; } }

            internal IMaterial DefaultSolidMaterial { get { return _pDefaultSolidMaterial; } }

            internal IMaterial DefaultFluidMaterial { get { return _pDefaultFluidMaterial; } }

            /// <summary>
            /// Yields the PropertyDetails elements lazily and reads the dictionary without a lock;
            /// DelegateWriteMaterials enumerates it only after every worker has been joined.
            /// </summary>
            internal IEnumerable<XmlElement> VariableDetailsElements
            {
                get
                {
                    foreach (var variableEle in m_VariableDetailsElements.Values)
                    {
                        yield return variableEle.Value;
                    }
                }
            }

            /// <summary>
            /// The 'm_WriterDocument.CreateElement()' method is not thread safe.
            /// Therefore a lock is taken on the document whenever a new element is created due to a spawned thread.
            /// The element in question is returned.
            /// </summary>
            internal XmlElement CreateElement(string name)
            {
                XmlElement ele;
                bool acquired = false;
                try
                {
                    // Monitor.Enter with ref acquired lets the finally block release the lock only
                    // if it was actually taken.
                    Monitor.Enter(_writerDocLock, ref acquired);
                    ele = m_WriterDocument.CreateElement(name);
                }
                finally
                {
                    if (acquired) Monitor.Exit(_writerDocLock);

                }

                return ele;
            }
            

            internal void AddVariableTable(string key, string value)
            {
                bool acquired = false;
                try
                {
                    Monitor.Enter(m_VariableTablesLock, ref acquired);
                    // A key that is already present keeps its first value.
                    if (!m_VariableTables.ContainsKey(key))
                    {
                        m_VariableTables.Add(key, value);
                    }
                } finally
                {
                    if (acquired) Monitor.Exit(m_VariableTablesLock);
                }
            }

            internal void AddVariable(string key, string value)
            {
                bool acquired=false;
                try
                {
                    Monitor.Enter(m_VariablesLock, ref acquired);
                    if (!m_Variables.ContainsKey(key))
                    {
                        m_Variables.Add(key, value);
                    }
                }
                finally
                {
                    if (acquired) Monitor.Exit(m_VariablesLock);
                }

            }

            internal void AddVariableDetails(string key, XmlElement elem)
            {
                bool acquired=false;
                try
                {
                    Monitor.Enter(m_VariableDetailsLock, ref acquired);
                    if (!m_VariableDetailsElements.ContainsKey(key))
                    {
                        // Each PropertyDetails gets its own fresh lock object, so edits to
                        // different elements do not wait on each other.
                        m_VariableDetailsElements.Add(key, new KeyValuePair<object, XmlElement>(new object(), elem));
                    }
                } finally
                {
                    if (acquired) Monitor.Exit(m_VariableDetailsLock);
                }
            }

            internal string GetVariableTable(string key)
            {
                string value = string.Empty;
                bool acquired=false;
                try
                {
                    Monitor.Enter(m_VariableTablesLock, ref acquired);
                    // When the key is missing, TryGetValue leaves value null, not the initial
                    // empty string.
                    m_VariableTables.TryGetValue(key, out value);
                }
                finally
                {
                    if (acquired) Monitor.Exit(m_VariableTablesLock);
                }
                return value;
            }


            internal string GetVariable(string key)
            {
                string value = string.Empty;
                bool acquired=false;
                try
                {
                    Monitor.Enter(m_VariablesLock, ref acquired);
                    m_Variables.TryGetValue(key, out value);
                }
                finally
                {
                    if (acquired) Monitor.Exit(m_VariablesLock);
                }

                return value;
            }

            

            internal KeyValuePair<object, XmlElement> GetVariableDetailLockElementPair(string key)
            {
                KeyValuePair<object, XmlElement> value= new KeyValuePair<object, XmlElement>(null,null);
                bool acquired=false;
                try
                {
                    Monitor.Enter(m_VariableDetailsLock, ref acquired);
                    // A missing key yields a pair of nulls.
                    m_VariableDetailsElements.TryGetValue(key, out value);
                } finally
                {
                    if (acquired) Monitor.Exit(m_VariableDetailsLock);
                }
                return value;
            }


            internal bool VariableTablesContains(string key)
            {
                bool value;
                bool acquired = false;
                try
                {
                    Monitor.Enter(m_VariableTablesLock, ref acquired);
                    value = m_VariableTables.ContainsKey(key);
                } finally
                {
                    if (acquired) Monitor.Exit(m_VariableTablesLock);
                }

                return value;
            }


            internal bool VariablesContains(string key)
            {
                bool value;
                bool acquired=false;
                try
                {
                    Monitor.Enter(m_VariablesLock, ref acquired);
                    value = m_Variables.ContainsKey(key);
                }
                finally
                {
                    if (acquired) Monitor.Exit(m_VariablesLock);
                }

                return value;
            }

            internal bool VariableDetailsContains(string key)
            {
                bool value;
                bool acquired = false;
                try
                {
                    Monitor.Enter(m_VariableDetailsLock, ref acquired);
                    value = m_VariableDetailsElements.ContainsKey(key);
                }
                finally
                {
                    if (acquired) Monitor.Exit(m_VariableDetailsLock);
                }

                return value;
            }
        }
        #endregion
    }
}
